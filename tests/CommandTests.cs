/*
 * Tests each shunt command of the plug-in application through TestApplication, whose doubles write
 * every call they receive as a line in Calls and answer with the shunts a test has queued or
 * preset. Each test prepares project and part attributes through MagiComUtils, console answers and
 * entities through TestDrawing, and selections or replies on the application. It then runs one
 * command and compares the recorded call sequence or the Messages the command showed. The commands
 * read the same MagiComUtils attributes the tests write, so these values steer which system and
 * circuit a command uses.
 */
using System.Collections.Generic;

using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.Products.AutoCAD.Shunt;
using BelviLix.Plugins.QPD.MagiComponents;
using Xunit;

namespace BelviLix.Tests
{
    public class CommandTests : TestDrawing
    {
        private readonly TestApplication app = new TestApplication();

        /// <summary>
        /// Status defaults to Success, so only the tests about status filtering have to pass one.
        /// </summary>
        private static Shunt NewShunt(string handle_, string productID_, Shunt.CalcStatusValue status_ = Shunt.CalcStatusValue.Success)
        {
            return new Shunt { Handle = handle_, ProductID = productID_, CalcStatus = status_ };
        }

        [Fact]
        public void InsertCalculatesForThePickedPipesSystem()
        {
            // Declares two project heating systems with IDs "11" and "12"; the command reads this
            // list, which is why the call records "of 2".
            MagiComUtils magiCom = MagiComUtils.GetMagiComUtilsInstance();
            magiCom.SetPartAttribute(null, "/project/heating/system/count", 2);
            magiCom.SetPartAttribute(null, "/project/heating/system[0]/id", "11");
            magiCom.SetPartAttribute(null, "/project/heating/system[1]/id", "12");
            string pipe = AddEntity();
            // The picked pipe's system ID 12 selects the second system, recorded as "Primary 12".
            magiCom.SetPartAttribute(pipe, "/part/system/id", 12);
            app.Reply = NewShunt(null, "S-1");
            // The handle and a newline answer the pick prompt read from standard input.
            Answer(pipe + "\n");

            app.CommandInsertShunt();

            // The expected order shows the primary circuit is read first, then calculation gets
            // the plug-in version and primary system 12, and finally the reply's product S-1 is
            // inserted.
            Assert.Equal(new[] { "Primary 12 of 2", "Calculate 20170601 12", "Insert S-1" }, app.Calls);
        }

        [Fact]
        public void CopyInsertsTheSelectedShuntAsItIs()
        {
            // Copy neither asks for a requirement nor calculates, so only the insert of the
            // selected product is recorded.
            app.Selections.Enqueue(NewShunt("2A", "S-1"));

            app.CommandCopyShunt();

            Assert.Equal(new[] { "Insert S-1" }, app.Calls);
        }

        [Theory]
        [InlineData("S-1", "Update 2A S-1")]
        [InlineData("S-2", "Replace 2A S-2")]
        public void UpdateReplacesTheUnitOnlyForAnotherProduct(string replyProduct_, string expected_)
        {
            app.Selections.Enqueue(NewShunt("2A", "S-1"));
            // The reply keeps handle 2A; product S-1 matches the selected unit and yields Update,
            // while S-2 differs and yields Replace.
            app.Reply = NewShunt("2A", replyProduct_);

            app.CommandUpdateShunt();

            // "at 8000" shows the default PressureReq was written into the shunt by
            // UpdateShuntData before the update calculation.
            Assert.Equal(new[] { "Requirement", "Calculate 2A at 8000", expected_ }, app.Calls);
        }

        [Fact]
        public void RecalculateSavesOnlyTheRepliesThatSucceeded()
        {
            app.Selections.Enqueue(NewShunt("A1", "S-1"));
            app.Selections.Enqueue(NewShunt("A2", "S-1"));
            app.Selections.Enqueue(NewShunt("A3", "S-1"));
            // A1 succeeds, A2 fails and A3 warns with a changed product. A1 is updated, A2 is
            // skipped and A3 is replaced, so a Warning counts as a saved result.
            app.Replies = new List<Shunt>
            {
                NewShunt("A1", "S-1"), NewShunt("A2", "S-1", Shunt.CalcStatusValue.Error), NewShunt("A3", "S-3", Shunt.CalcStatusValue.Warning)
            };

            app.CommandRecalculateShunt();

            // "Calculate 3" shows all three queued shunts went to the calculator in a single call.
            Assert.Equal(new[] { "Requirement", "Calculate 3", "Update A1 S-1", "Replace A3 S-3" }, app.Calls);
        }

        [Fact]
        public void ViewShowsTheTechnicalData()
        {
            Shunt shunt = NewShunt("2A", "S-1", Shunt.CalcStatusValue.Warning);
            shunt.SecCircuit.PressureDrop_pa = 2500;
            app.Selections.Enqueue(shunt);

            app.CommandViewShunt();

            Assert.Contains("Product: S-1", app.Messages[0]);
            Assert.Contains("Secondary pressure drop: 2500 Pa", app.Messages[0]);
            // The status line ends the message.
            Assert.EndsWith("Calculation status: Warning", app.Messages[0]);
        }

        [Fact]
        public void StepWithoutResultEndsTheCommandQuietly()
        {
            app.Selections.Enqueue(NewShunt("2A", "S-1"));
            // A null requirement is the step that yields no result.
            app.PressureReq = null;

            app.CommandUpdateShunt();
            app.CommandRecalculateShunt();

            // Only one Requirement is recorded across both commands, and no message is shown, so a
            // step without a result ends a command silently.
            Assert.Equal(new[] { "Requirement" }, app.Calls);
            Assert.Empty(app.Messages);
        }

        [Fact]
        public void FailedStepShowsItsMessage()
        {
            string pipe = AddEntity();
            // This pipe has no system attribute set in this test, so the command shows the step's
            // message and makes no call.
            Answer(pipe + "\n");

            app.CommandInsertShunt();

            Assert.Empty(app.Calls);
            Assert.Equal(new[] { "Object system definition is missing." }, app.Messages);
        }

        [Fact]
        public void CommandOnAnInstanceNeverInitializedCreatesTheService()
        {
            // With the service cleared and empty input, any prompt in the command reads end of
            // input.
            app.ShuntService = null;
            Answer(string.Empty);

            app.CommandCopyShunt();

            Assert.IsType<ShuntACADService>(app.ShuntService);
        }
    }
}
