// Stand-in for the 2D CAD program's command line of a document: the add-ins' commands and the built-in saves.
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        private readonly Document _document;

        internal Editor(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// Runs a command with its answers. A leading "_" asks for the English name, a "." for the
        /// built-in command even where an add-in defines one of the same name.
        /// </summary>
        public void Command(params object[] parameter)
        {
            var name = parameter[0].ToString();
            var answers = parameter.Skip(1).Select(a => a?.ToString()).ToArray();
            var globalName = name.TrimStart('_', '.').ToUpperInvariant();
            WriteMessage("Command: " + string.Join(" ", parameter));
            _document.OnCommandWillStart(globalName);
            if (!name.TrimStart('_').StartsWith(".") && ExtensionLoader.RunCommand(globalName, _document))
                return;
            switch (globalName)
            {
                case "SAVE":
                case "QSAVE":
                    _document.SaveAs(_document.IsNamedDrawing || answers.Length == 0 ? _document.Name : answers.Last());
                    break;
                case "SAVEAS":
                    // The first answer is the file format, the last the file name.
                    _document.SaveAs(answers.Last());
                    break;
                default:
                    WriteMessage("Unknown command \"" + globalName + "\".");
                    break;
            }
        }

        public void WriteMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
