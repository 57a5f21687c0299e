/*
 * Saves a copy of a component's document to the temp folder under a Copy_Of_ name and hands the
 * copy to the dialog step, as a pre-operation. The source is either the selected occurrence's
 * definition document or a document passed in directly. The MyView save hook is switched off while
 * the copy is written. Rollback switches the hook back on and deletes the copy.
 */
using log4net;
using System.IO;
using System.Reflection;

namespace dataStandard.InvAddIn.InventorButtons.Operations.PreOperations
{
    public class DuplicateComponent : OperationBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly MyViewEnvironment _environment;
        private readonly Inventor.ComponentOccurrence _selectedComponent;
        private readonly Inventor._Document _sourceDocument;

        private DuplicatedDoc _duplicatedDoc;

        public DuplicateComponent(MyViewEnvironment environment, Inventor.ComponentOccurrence selectedComponent)
        {
            _environment = environment;
            _selectedComponent = selectedComponent;
            _sourceDocument = _selectedComponent.Definition.Document as Inventor._Document;
        }

        /// <summary>
        /// Used when no occurrence is selected; _selectedComponent stays null and is passed on that
        /// way to CallMyViewDialog.
        /// </summary>
        public DuplicateComponent(MyViewEnvironment environment, 
            Inventor._Document sourceDocument)
        {
            _environment = environment;
            _sourceDocument = sourceDocument;
        }

        public override void Rollback()
        {
            // Reactivates saving here as well, because an exception from SaveAsCopy would skip the
            // reactivation in Operation.
            _environment.AddInServer.ReactivateMyViewSave();

            if (File.Exists(_duplicatedDoc.Copy))
            {
                File.Delete(_duplicatedDoc.Copy);
            }
        }

        public override bool Operation()
        {
            _environment.AddInServer.DeactivateMyViewSave();

            var duplicatedFileName = GenerateFileName();

            InventorHelpers.InventorDocumentExtension.SaveAsCopy(_sourceDocument, duplicatedFileName);

            _environment.AddInServer.ReactivateMyViewSave();

            // Records both full paths so the next operations can find the copy and know which
            // references to replace.
            _duplicatedDoc = new DuplicatedDoc
            {
                Original = _sourceDocument.FullFileName,
                Copy = duplicatedFileName
            };
            return true;
        }

        public override bool HasNextOperation()
        {
            return true;
        }

        public override OperationBase GetNextOperation()
        {
            return new CallMyViewDialog(_environment, _duplicatedDoc, _selectedComponent);
        }

        private string GenerateFileName()
        {
            var tempPath = Path.GetTempPath();
            // Example: C:\Work\Bracket.ipt becomes Copy_Of_Bracket.ipt in the user's temp folder,
            // so the same source name always maps to the same path.
            string duplicatedName = "Copy_Of_" + Path.GetFileName(_sourceDocument.FullFileName);
            return Path.Combine(tempPath, duplicatedName);
        }

    }
}
