/*
 * Starts the chain by obtaining one component occurrence: it reuses the current selection when a
 * single valid component is selected, and otherwise asks the user to pick one. It then runs checks
 * in a fixed order that stop at the first failure. The file must have been saved, its Vault state
 * accepted, and it must be neither an iPart or iAssembly factory nor a standard member, nor a
 * functional document. Each check shows its own message, and on an exception it logs and returns
 * false. Documents that pass may still get non-blocking warnings about derived or OLE references,
 * and the occurrence then goes to DuplicateComponent.
 */
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.Properties;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using Inventor;
using System;

namespace dataStandard.InvAddIn.InventorButtons.Operations.PreOperations
{
    public class EntitySelection(MyViewEnvironment environment) : OperationBase
    {
        private readonly MyViewEnvironment _environment = environment;
        /// <summary>
        /// Created in Operation; Rollback clears the selection through it, so Rollback needs
        /// Operation to have run.
        /// </summary>
        private SelectionManager _selectionManager;
        private ComponentOccurrence _selectedComp;

        public override void Rollback()
        {
            _selectionManager.Clear();
        }

        public override bool Operation()
        {
            _selectionManager = new SelectionManager(_environment.Application);

            // An existing single valid selection is used as is; otherwise Select asks the user for
            // a component.
            _selectedComp = _selectionManager.IsSingleValidComponentSelected()
                ? _selectionManager.GetSelectedComponent()
                : _selectionManager.Select();

            return IsValidComponent();
        }

        public override bool HasNextOperation()
        {
            return true;
        }

        public override OperationBase GetNextOperation()
        {
            return new DuplicateComponent(_environment, _selectedComp);
        }

        private bool IsValidComponent()
        {
            // All checks work on the document behind the occurrence's definition, not on the
            // occurrence itself.
            var selectedDoc = _selectedComp.Definition.Document as _Document;

            // Checks short-circuit, so a never-saved file is rejected before any Vault lookup or
            // prompt.
            if (!CheckFileIsSaved(selectedDoc)) return false;
            if (!CheckVaultFileStatus(selectedDoc)) return false;
            if (!CheckIFactoryComp(selectedDoc)) return false;
            if (!CheckFunctionalPart(selectedDoc)) return false;

            ShowWarningsForSpecialDocuments(selectedDoc);

            return true;
        }

        private bool CheckFileIsSaved(_Document selectedDoc)
        {
            try
            {
                // A FileSaveCounter of zero means the document has never been saved, so the user
                // is warned and the selection is rejected.
                if (selectedDoc.FileSaveCounter == 0)
                {
                    string message = string.Format(Resources.SaveMessage2, selectedDoc.DisplayName);
                    MessageBoxService.Instance.ShowWarning(message, Resources.RibbonLabel);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in CheckFileSavedOk(): {0}", e.Message);
                return false;
            }
        }

        private bool CheckVaultFileStatus(_Document selectedDoc)
        {
            try
            {
                // Without a Vault connection the file state cannot be checked, so the selection is
                // rejected without prompting.
                if (VaultUtils == null)
                {
                    Log.Error("CheckVaultFileStatus: Not connected to Vault. Cannot determine file status");
                    return false;
                }

                string path = _environment.Application.GenerateVaultPathFromFilename(selectedDoc.FullFileName);
                // A checkout by another user does not block by itself; the user continues only by
                // answering Yes.
                if (VaultUtils.IsFileCheckedOutToOtherUser(path))
                {
                    if (PromptManager.Instance().ShowPrompt(PromptEnum.FileIsCheckedOutToOtherUser) != System.Windows.MessageBoxResult.Yes)
                    {
                        return false;
                    }
                }

                // Compares the local file's checksum with the latest Vault version; a mismatch
                // gets the same Yes-to-continue prompt.
                if (!VaultUtils.IsLatestVersionOfFile(path, selectedDoc.GetChecksum()))
                {
                    if (PromptManager.Instance().ShowPrompt(PromptEnum.NewerVersionAvailable) != System.Windows.MessageBoxResult.Yes)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in CheckVaultFileStatus(): {0}", e.Message);
                return false;
            }
        }

        private bool CheckIFactoryComp(_Document selectedDoc)
        {
            try
            {
                bool isIFactory = false;

                if (selectedDoc is PartDocument partDoc)
                {
                    // A custom iPart member is allowed, but a factory or a standard member is
                    // rejected.
                    if (partDoc.ComponentDefinition.IsiPartFactory ||
                        (partDoc.ComponentDefinition.IsiPartMember && !partDoc.ComponentDefinition.iPartMember.CustomMember))
                    {
                        isIFactory = true;
                    }
                }

                // Assemblies are checked only if the part test did not already match; every
                // iAssembly factory or member is rejected, with no custom exception.
                if (!isIFactory && selectedDoc is AssemblyDocument assemblyDoc)
                {
                    if (assemblyDoc.ComponentDefinition.IsiAssemblyFactory || assemblyDoc.ComponentDefinition.IsiAssemblyMember)
                    {
                        isIFactory = true;
                    }
                }

                if (isIFactory)
                {
                    MessageBoxService.Instance.ShowError(
                        Resources.RWCiFactoryNotAllowedMsg,
                        Resources.RibbonLabel);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in CheckIFactoryComp(): {0}", e.Message);
                return false;
            }
        }

        private bool CheckFunctionalPart(_Document selectedDoc)
        {
            try
            {
                // Functional documents are rejected with an error message.
                if (InventorDocumentExtension.IsFunctionalDoc(selectedDoc))
                {
                    MessageBoxService.Instance.ShowError(
                        Resources.RWCFunctionalDocNotAllowedMsg,
                        Resources.RibbonLabel);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in CheckFunctionalPart(): {0}", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Warnings only: exceptions are logged and swallowed, so this step never blocks the
        /// selection.
        /// </summary>
        private void ShowWarningsForSpecialDocuments(_Document selectedDoc)
        {
            try
            {
                // A part that references other files, as derived parts do, gets a warning.
                if (selectedDoc is PartDocument partDoc &&
                    partDoc.ReferencedFileDescriptors != null &&
                    partDoc.ReferencedFileDescriptors.Count != 0)
                {
                    MessageBoxService.Instance.ShowWarning(Resources.RWCDerivedMsg, Resources.RibbonLabel);
                }

                // OLE references are checked for every document type, so a derived part with OLE
                // links gets both warnings.
                if (selectedDoc.ReferencedOLEFileDescriptors != null &&
                    selectedDoc.ReferencedOLEFileDescriptors.Count != 0)
                {
                    MessageBoxService.Instance.ShowWarning(Resources.RWCOleMsg, Resources.RibbonLabel);
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error in ShowWarningsForSpecialDocuments(): {0}", e.Message);
            }
        }
    }
}
