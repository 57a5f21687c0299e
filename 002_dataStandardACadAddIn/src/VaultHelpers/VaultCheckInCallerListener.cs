/*
 * Records whether a Vault check-in was started while the drawing was still unnamed. The
 * constructor stores the listener in the document's UserData under a shared key so other code can
 * look it up. It also subscribes to the command-start and modeless-operation-start events, and
 * both events feed the same check.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using log4net;
using System;
using System.Reflection;

namespace dataStandard.ACadAddIn.VaultHelpers
{
    public class VaultCheckInCallerListener
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Document _document;
        private bool _checkInCalledBeforeSave;

        public VaultCheckInCallerListener(Document document)
        {
            _document = document;
            // UserData is a Hashtable, so Add throws if the key is already present; a second
            // listener for the same document fails here.
            _document.UserData.Add(CSPerDocConsts.CheckInCalledVarName,this);
            _document.CommandWillStart +=
                Document_CommandWillStart;
            _document.ModelessOperationWillStart +=
                Document_ModelessOperationWillStart;

        }

        public bool CheckInCalledBeforeSave
        {
            get { return _checkInCalledBeforeSave; }
        }

        private void Document_CommandWillStart(object sender, CommandEventArgs e)
        {
            NoteCheckInCalledBeforeSave(e.GlobalCommandName);
        }

        private void Document_ModelessOperationWillStart(
            object sender, ModelessOperationEventArgs e)
        {
            NoteCheckInCalledBeforeSave(e.Context);
        }

        private void NoteCheckInCalledBeforeSave(string command)
        {
            // Any command or context containing VLTCHECKIN counts. Once set, the flag is never
            // cleared by this class.
            if(command.Contains("VLTCHECKIN") && !_document.IsNamedDrawing)
                _checkInCalledBeforeSave = true;
        }
    }
}
