/*
 * Points each related drawing at a duplicated component and runs the copy dialog on it, as a
 * post-operation. Operation opens each drawing path in turn and records the document for Rollback.
 * It then replaces references from the original file to the copy, shows the dialog, resets the
 * PowerShell runspace and closes the drawing without saving. A failure on one drawing is logged
 * and the loop moves to the next. Afterwards the folder holding the first drawing is deleted. This
 * step ends the operation chain, and Rollback closes every document it opened.
 */
using dataStandard.InvAddIn.EventHandlers;
using dataStandard.InvAddIn.InventorButtons.Operations.PreOperations;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.Powershell;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace dataStandard.InvAddIn.InventorButtons.Operations.PostOperations
{
    public class CopyRelatedDrawings : OperationBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly MyViewEnvironment _environment;
        private readonly DuplicatedDoc _doc;
        private readonly IEnumerable<string> _relatedDrawings;
        /// <summary>
        /// Entries stay in the list after a normal close; CleanUp catches and logs any error if
        /// Rollback closes one again.
        /// </summary>
        private readonly List<Inventor._Document> _openedDocs = new List<Inventor._Document>();

        public CopyRelatedDrawings(MyViewEnvironment environment, DuplicatedDoc doc, IEnumerable<string> relatedDrawings)
        {
            _environment = environment;
            _doc = doc;
            _relatedDrawings = relatedDrawings;
        }

        public override void Rollback()
        {
            foreach (var openedDoc in _openedDocs)
            {
                CleanUp(openedDoc);
            }
        }

        public override bool Operation()
        {
            foreach (string relatedDrawing in _relatedDrawings)
            {
                DuplicateDrawing(relatedDrawing);
            }

            CleanUpFolder();
            // Returns true even when some drawings failed, because DuplicateDrawing logs and
            // swallows its exceptions.
            return true;
        }

        private void CleanUpFolder()
        {
            if (_relatedDrawings == null)
            {
                return;
            }

            // Only the directory of the first drawing is removed; related drawings in other
            // folders are left in place.
            var firstDrawing = _relatedDrawings.FirstOrDefault();
            if (string.IsNullOrEmpty(firstDrawing))
            {
                return;
            }

            var directory = Path.GetDirectoryName(firstDrawing);
            if (!Directory.Exists(directory))
            {
                return;
            }
            // remove readonly attribute if neccessary
            try
            {
                // GetFiles is not recursive, so only top-level files lose their read-only flag
                // before the recursive delete; a failure is logged and the folder stays.
                var files = Directory.GetFiles(directory);
                foreach (var file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                Directory.Delete(directory, true);
            }
            catch(Exception ex)
            {
                log.ErrorFormat("Error occurred cleaning up folder {0} : {1}", directory, ex);
            }
        }

        public override bool HasNextOperation()
        {
            return false;
        }

        public override OperationBase GetNextOperation()
        {
            return null;
        }

        private void DuplicateDrawing(string tempDwgName)
        {
            try
            {
                // Opened invisibly and recorded immediately, so Rollback can still close it if a
                // later step throws.
                var doc = _environment.Application.Documents.Open(tempDwgName, false);
                _openedDocs.Add(doc);
                ReplaceReferences(doc, _doc.Original, _doc.Copy);
                OpenMyViewDialog(_environment.Application, doc, tempDwgName);

                VaultPowerShell.Instance().CleanRunspace();

                CleanUp(doc);
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error in DuplicateDrawing() for '{0}': {1}", tempDwgName, e.Message);
            }
        }

        private void ReplaceReferences(Inventor._Document doc, string originalFullName, string fullFileName)
        {
            foreach (Inventor.DocumentDescriptor referencedDocumentDescriptor in doc.ReferencedDocumentDescriptors)
            {
                var fileDescriptor = referencedDocumentDescriptor.ReferencedFileDescriptor;
                // The match ignores case, so a reference stored as c:\work\bracket.ipt is replaced
                // when the original is C:\Work\Bracket.ipt. Update afterwards refreshes the
                // drawing with its new references.
                if (string.Equals(fileDescriptor.FullFileName, originalFullName, StringComparison.InvariantCultureIgnoreCase))
                {
                    fileDescriptor.ReplaceReference(fullFileName);
                }
            }

            doc.Update();
        }

        private void OpenMyViewDialog(Inventor.Application application, Inventor._Document copiedDocument, string origDwgName)
        {
            // A new settings object, configuration manager and dialog are built for each drawing,
            // and origDwgName goes to the copy caller along with the opened document.
            var myViewSettings = new MyViewSettings();
            var vdsConfigurationManager = new VdsConfigurationManager(myViewSettings, new FileImpl());
            var myViewDialog = new MyViewDialog(vdsConfigurationManager);

            var caller = new MyViewCallerCopy(application, _environment.AddInServer.CheckInCaller, myViewDialog, UILocalizationBuilder.Instance.UIlocalization, origDwgName);
            caller.Execute(copiedDocument, _environment);
        }

        private void CleanUp(Inventor._Document doc)
        {
            if (doc == null)
                return;

            try
            {
                // SkipSave closes the document without saving changes still pending in Inventor.
                doc.Close(SkipSave: true);
            }
            catch (Exception e)
            {
                // Close failures are only logged, so cleanup of the remaining drawings continues.
                log.ErrorFormat("DuplicateDrawing: Failed to cleanup '{0}': {1}", doc.FullFileName, e.Message);
            }
        }
    }
}
