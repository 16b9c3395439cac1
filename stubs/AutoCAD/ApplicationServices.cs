// Stand-in for AutoCAD, a host CAD program that can't be had here: one document with an in-memory
// drawing and a command-line editor.
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        private static readonly DocumentCollection documentManager = new DocumentCollection();

        public static DocumentCollection DocumentManager
        {
            get { return documentManager; }
        }
    }

    public class DocumentCollection
    {
        public DocumentCollection()
        {
            MdiActiveDocument = new Document();
        }

        public Document MdiActiveDocument { get; set; }
    }

    public class Document
    {
        public Document()
        {
            Database = new Database();
            Editor = new Editor(Database);
        }

        public Database Database { get; private set; }
        public Editor Editor { get; private set; }

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        /// <summary>
        /// Echoes the command string on the command line, as the host would before running it
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Console.Out.WriteLine(command);
        }
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }
}
