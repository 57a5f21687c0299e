// Stand-in for the 2D CAD program's document: its name, its database in memory and its command line.
using System;
using System.Collections;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        internal Document(Database database, string name, bool isNamedDrawing, bool isReadOnly)
        {
            Database = database;
            Name = name;
            IsNamedDrawing = isNamedDrawing;
            IsReadOnly = isReadOnly;
            Editor = new Editor(this);
            AcadDocument = new ComObjectProxy(this).GetTransparentProxy();
        }

        public event CommandEventHandler CommandWillStart;

        public event ModelessOperationEventHandler ModelessOperationWillStart;

        public string Name { get; private set; }

        public bool IsNamedDrawing { get; private set; }

        public bool IsReadOnly { get; }

        public Database Database { get; }

        public Hashtable UserData { get; } = new Hashtable();

        public Editor Editor { get; }

        internal object AcadDocument { get; }

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        /// <summary>
        /// Runs each line of the text as a command with its answers, separated by spaces.
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            foreach (var line in command.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                Editor.Command(line.Split(' '));
        }

        internal void OnCommandWillStart(string globalCommandName)
        {
            CommandWillStart?.Invoke(this, new CommandEventArgs(globalCommandName));
        }

        /// <summary>
        /// Writes the drawing under the given name, which becomes the document's name.
        /// </summary>
        internal void SaveAs(string fileName)
        {
            Database.SaveAs(fileName);
            Name = fileName;
            IsNamedDrawing = true;
        }
    }
}
