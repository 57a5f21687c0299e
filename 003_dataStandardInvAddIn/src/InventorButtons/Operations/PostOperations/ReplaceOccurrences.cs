/*
 * Replaces the selected occurrence in the active assembly with the copied file. If more than one
 * top-level occurrence references the original file, the user is asked whether to replace all of
 * them. When copyDrawings is true the chain continues with DownloadRelatedDrawings. Rollback does
 * nothing.
 */
using dataStandard.InvAddIn.InventorButtons.Operations.PreOperations;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.Interfaces.Interfaces;
using Inventor;
using System.Linq;
using System.Windows;
using System;

namespace dataStandard.InvAddIn.InventorButtons.Operations.PostOperations
{
    public class ReplaceOccurrences : OperationBase
    {
        private readonly MyViewEnvironment _environment;
        private readonly DuplicatedDoc _doc;
        private readonly ComponentOccurrence _selectedComponent;
        /// <summary>
        /// Decides whether the related drawings are downloaded after the replacement.
        /// </summary>
        private readonly bool _copyDrawings;

        public ReplaceOccurrences(MyViewEnvironment environment, DuplicatedDoc doc, ComponentOccurrence selectedComponent, bool copyDrawings)
        {
            _environment = environment;
            _doc = doc;
            _selectedComponent = selectedComponent;
            _copyDrawings = copyDrawings;
        }
        public override void Rollback()
        {
        }

        public override bool Operation()
        {
            var replaceAll = false;
            var assembly = _environment.Application.ActiveDocument as AssemblyDocument;

            //determine the number of occurrences of the part
            var occurrences = assembly.ComponentDefinition.Occurrences.Cast<ComponentOccurrence>();
            // Occurrences with no document descriptor are skipped, and the paths are compared
            // ignoring case.
            var identicalOccurrences = occurrences.Where(o => o.ReferencedDocumentDescriptor != null
                && string.Equals(o.ReferencedDocumentDescriptor.FullDocumentName, _doc.Original, StringComparison.InvariantCultureIgnoreCase));

            // For example, two occurrences referencing the original trigger the prompt, while a
            // single one replaces only the selected occurrence without asking.
            if (identicalOccurrences.Count() > 1)
            {
                replaceAll = ShouldReplaceAll();
            }

            // The second argument makes Inventor replace every occurrence of the same file instead
            // of only the selected one.
            _selectedComponent.Replace(_doc.Copy, replaceAll);

            return true;
        }

        private bool ShouldReplaceAll()
        {
            // Only a Yes answer counts; any other result replaces just the selected occurrence.
            return PromptManager.Instance().ShowPrompt(PromptEnum.ReplaceAll) == MessageBoxResult.Yes;
        }

        public override bool HasNextOperation()
        {
            return _copyDrawings;
        }

        public override OperationBase GetNextOperation()
        {
            return new DownloadRelatedDrawings(_environment, _doc);
        }
    }
}
