using System;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelviLix.Tests
{
    /// <summary>
    /// Gives each test a new drawing and the user's answers on standard input
    /// </summary>
    public abstract class TestDrawing : IDisposable
    {
        private readonly TextReader consoleIn = Console.In;

        protected TestDrawing()
        {
            Application.DocumentManager.MdiActiveDocument = new Document();
        }

        protected static void Answer(string answers_)
        {
            Console.SetIn(new StringReader(answers_));
        }

        protected static string AddEntity()
        {
            return Application.DocumentManager.MdiActiveDocument.Database.AddDBObject(new Entity()).Handle.ToString();
        }

        public void Dispose()
        {
            Console.SetIn(consoleIn);
        }
    }
}
