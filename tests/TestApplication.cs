/*
 * Subclasses the application and swaps in two nested doubles, one for the shunt service and one
 * for the connection module, and captures ShowMessage text. Each double holds the owning
 * TestApplication, so every call it receives is added to one shared Calls list in the order the
 * command made it. Answers come from public fields a test sets beforehand: queued Selections,
 * PressureReq, Reply and Replies.
 */
using System.Collections.Generic;

using BelviLix.Plugins.AutoCAD.ELMEVIK;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.Products;
using BelviLix.Plugins.UI;

namespace BelviLix.Tests
{
    /// <summary>
    /// The customer's plug-in with the steps that need WPF replaced: the service and the
    /// connection module give what a test sets and note what they are asked
    /// </summary>
    internal class TestApplication : ELMEVIKShuntApplication
    {
        public readonly List<string> Calls = new List<string>();
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<Shunt> Selections = new Queue<Shunt>();
        /// <summary>
        /// The default 8000 is the value seen as "at 8000" in the update calls.
        /// </summary>
        public double? PressureReq = 8000;
        /// <summary>
        /// Returned by both the insert and the update calculation.
        /// </summary>
        public Shunt Reply;
        /// <summary>
        /// Returned by the recalculation; it stays null unless a test sets it.
        /// </summary>
        public List<Shunt> Replies;

        /// <summary>
        /// The double that the constructor sets; a test sets null to have a command create the service
        /// </summary>
        public ShuntService ShuntService { get { return shuntService; } set { shuntService = value; } }

        public TestApplication()
        {
            // These assignments run after the base constructor, so the commands use these doubles.
            shuntService = new Service(this);
            shuntConnModule = new ConnectionModule(this);
        }

        protected override void ShowMessage(string message_)
        {
            // Messages are collected for assertions instead of being shown.
            Messages.Add(message_);
        }

        private class Service : ShuntService
        {
            private readonly TestApplication app;

            public Service(TestApplication app_)
            {
                app = app_;
            }

            public override bool InsertShunt(Shunt shunt)
            {
                app.Calls.Add("Insert " + shunt.ProductID);
                return true;
            }

            public override PrimaryCircuit ReadPrimaryCircuitDataFromSystem(List<BelviLixProjectSystem> heatSystems, int systemID)
            {
                // Records the system ID and the count of project systems it was given.
                app.Calls.Add("Primary " + systemID + " of " + heatSystems.Count);
                return new PrimaryCircuit { SystemID = systemID };
            }

            public override SecondaryCircuit ReadSecCircuitPipeData(List<BelviLixProjectSystem> heatSystems_, PrimaryCircuit primCircuit_)
            {
                // Gives an empty secondary circuit and records nothing.
                return new SecondaryCircuit();
            }

            public override double? ReadPrimCircuitPressureRequirement(List<BelviLixProjectSystem> heatSystems_)
            {
                app.Calls.Add("Requirement");
                return app.PressureReq;
            }

            public override Shunt ShuntSelection(string prompt_)
            {
                // Returns null once the queue is empty, which ends a command's selection.
                return app.Selections.Count > 0 ? app.Selections.Dequeue() : null;
            }

            public override void UpdateShuntData(ref Shunt shunt_, double? pressureReq_, List<BelviLixProjectSystem> heatSystems_)
            {
                // Copies the requirement into the primary circuit, where the update calculation
                // records it; .Value needs a non-null requirement.
                shunt_.PrimCircuit.PressureReq_Pa = pressureReq_.Value;
            }

            public override bool UpdateShuntUnit(Shunt belviLixShunt, Shunt updatedShunt)
            {
                app.Calls.Add("Update " + belviLixShunt.Handle + " " + updatedShunt.ProductID);
                return true;
            }

            public override bool ReplaceShuntUnit(Shunt belviLixshunt, Shunt updatedShunt)
            {
                app.Calls.Add("Replace " + belviLixshunt.Handle + " " + updatedShunt.ProductID);
                return true;
            }
        }

        private class ConnectionModule : ShuntDIMSwConnectionModule
        {
            private readonly TestApplication app;

            public ConnectionModule(TestApplication app_)
            {
                app = app_;
            }

            public override Shunt StartInsertOperation(string pluginVersion_, string applicationName_, PrimaryCircuit primCircuit_, SecondaryCircuit secCircuit_)
            {
                // Records the version text and primary system ID the command passed.
                app.Calls.Add("Calculate " + pluginVersion_ + " " + primCircuit_.SystemID);
                return app.Reply;
            }

            public override Shunt StartUpdateOperation(string applicationName_, Shunt belviLixshunt)
            {
                // The recorded requirement shows UpdateShuntData ran before this call.
                app.Calls.Add("Calculate " + belviLixshunt.Handle + " at " + belviLixshunt.PrimCircuit.PressureReq_Pa);
                return app.Reply;
            }

            public override List<Shunt> StartRecalculateOperation(string applicationName_, List<Shunt> belviLixShuntList)
            {
                // Only the count of shunts in the batch is recorded.
                app.Calls.Add("Calculate " + belviLixShuntList.Count);
                return app.Replies;
            }
        }
    }
}
