using System.Collections.Generic;

using BelviLix.Plugins.Models.Shunt;

namespace BelviLix.Plugins.UI
{
    /// <summary>
    /// Connection to the shunt dimensioning program of a customer. Each operation returns the
    /// shunt data that the program gives back, or null when there is none.
    /// </summary>
    public abstract class ShuntDIMSwConnectionModule
    {
        public abstract Models.Shunt.Shunt StartInsertOperation(string pluginVersion_,
                                                                string applicationName_,
                                                                PrimaryCircuit primCircuit_,
                                                                SecondaryCircuit secCircuit_);

        public abstract Models.Shunt.Shunt StartUpdateOperation(string applicationName_, Models.Shunt.Shunt belviLixshunt);

        public abstract List<Models.Shunt.Shunt> StartRecalculateOperation(string applicationName_,
                                                                           List<Models.Shunt.Shunt> belviLixShuntList);
    }
}
