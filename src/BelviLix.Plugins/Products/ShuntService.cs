/*
 * Declares, with no implementation, the shunt unit operations a subclass supplies: inserting a
 * shunt, reading primary and secondary circuit data and the primary circuit pressure requirement
 * from a list of heat systems, selecting a shunt from a prompt, and updating or replacing one.
 */
using System.Collections.Generic;

using BelviLix.Plugins.Models.Shunt;

namespace BelviLix.Plugins.Products
{
    /// <summary>
    /// Shunt unit operations in a design program's project
    /// </summary>
    public abstract class ShuntService
    {
        #region Shunt insertion operations
        public abstract bool InsertShunt(Models.Shunt.Shunt shunt);
        #endregion

        #region Shunt selection operations
        public abstract PrimaryCircuit ReadPrimaryCircuitDataFromSystem(List<BelviLixProjectSystem> heatSystems, int systemID);
        public abstract SecondaryCircuit ReadSecCircuitPipeData(List<BelviLixProjectSystem> heatSystems_, PrimaryCircuit primCircuit_);
        /// <summary>
        /// The nullable result lets an implementation return null where it has no pressure
        /// requirement to give.
        /// </summary>
        public abstract double? ReadPrimCircuitPressureRequirement(List<BelviLixProjectSystem> heatSystems_);
        public abstract Models.Shunt.Shunt ShuntSelection(string prompt_);
        #endregion

        #region Shunt update operations
        /// <summary>
        /// The shunt is passed by ref, so an implementation may assign another Shunt object, and
        /// the caller then holds that object.
        /// </summary>
        public abstract void UpdateShuntData(ref Models.Shunt.Shunt shunt_, double? pressureReq_, List<BelviLixProjectSystem> heatSystems_);
        public abstract bool UpdateShuntUnit(Models.Shunt.Shunt belviLixShunt, Models.Shunt.Shunt updatedShunt);
        public abstract bool ReplaceShuntUnit(Models.Shunt.Shunt belviLixshunt, Models.Shunt.Shunt updatedShunt);
        #endregion
    }
}
