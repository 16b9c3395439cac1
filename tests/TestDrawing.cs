using System;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelviLix.Tests
{
    /// <summary>
    /// Gives a test the user's answers on standard input, and new entities in the one drawing that
    /// the tests share with the design program's stand-in
    /// </summary>
    public abstract class TestDrawing : IDisposable
    {
        private readonly TextReader consoleIn = Console.In;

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
