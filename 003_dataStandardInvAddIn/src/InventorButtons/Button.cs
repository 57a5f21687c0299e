/*
 * Defines Inventor commands that each first check the Vault connection and then act on the
 * document being worked on. The edit and save-copy-as buttons build a settings-backed dialog and
 * pass the active edit document to a caller object. The save button forwards to the application's
 * save call. The copy and replace-with-copy buttons add a CopyDrawings flag to Inventor's context
 * map and hand a first operation to OperationsRunner. Every subclass overrides
 * ButtonDefinition_OnExecute and uses the add-in server and application held by the shared Button
 * base.
 */
using dataStandard.InvAddIn.InventorButtons.Operations;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.Properties;
using dataStandard.UI;
using dataStandard.UI.Powershell;
using log4net;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using stdole;

namespace dataStandard.InvAddIn.InventorButtons
{
    internal abstract partial class Button
    {
        /// <summary>
        /// Add-in server shared with every subclass; handlers read CheckInCaller and
        /// InventorApplication from it.
        /// </summary>
        protected readonly IMyViewAddInServer _myViewAddInServer;
        protected readonly Inventor.Application _application;
        private readonly Inventor.ButtonDefinition _buttonDefinition;
        private readonly Inventor.ButtonDefinitionSink_OnExecuteEventHandler _buttonDefinitionOnExecuteEventDelegate;

        /// <summary>
        /// Runs when the user starts the command; context is the map Inventor passes in, which the
        /// copy buttons extend before handing it on.
        /// </summary>
        internal abstract void ButtonDefinition_OnExecute(Inventor.NameValueMap context);

        public Inventor.ButtonDefinition ButtonDefinition
        {
            get { return _buttonDefinition; }
        }

        /// <summary>
        /// Looks resourcename up in the add-in's resources and converts it to an IPictureDisp; it
        /// returns null when the name is missing or the resource is not an Icon, such as a bitmap.
        /// </summary>
        private IPictureDisp GetPictureDisp(string resourcename)
        {
            log.Debug(resourcename);
            var icon = Resources.ResourceManager.GetObject(resourcename) as Icon;
            if (icon == null) return null;
            return PictureDispConverter.ToIPictureDisp(icon);
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }

    /// <summary>
    /// Edit command: shows MyViewDialog for the active edit document through
    /// MyViewCallerEditButton.
    /// </summary>
    internal class myViewEditButton : Button
    {
        public myViewEditButton(
            IMyViewAddInServer myViewAddInServer,
            string displayName,
            string internalName,
            Inventor.CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(
                myViewAddInServer,
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                buttonDisplayType,
                true)
        {
        }

        internal override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            // When Vault is not connected, a message is shown and nothing else runs, so no dialog
            // or configuration is built.
            if (! InventorExtensions.CheckVaultConnection(_application, showMsg: true)) return;
            try
            {
                // A new settings object and configuration manager are built on each click; nothing
                // carries over between runs.
                Interfaces.Interfaces.IAppSettings appSettings = new MyViewSettings();
                VdsConfigurationManager manager = new VdsConfigurationManager(appSettings, new FileImpl());

                Interfaces.Interfaces.IMyViewDialog myViewDialog = new MyViewDialog(manager);

                // Gets the add-in server's CheckInCaller, the dialog and the current UI
                // localization; the second argument is null.
                EventHandlers.MyViewCallerEditButton myViewCallerEditButton = new EventHandlers.MyViewCallerEditButton(
                    _application,
                    null,
                    _myViewAddInServer.CheckInCaller,
                    myViewDialog,
                    UI.Localization.UILocalizationBuilder.Instance.UIlocalization
                );
                // ActiveEditDocument rather than ActiveDocument, so during in-place editing the
                // component being edited is the target.
                Inventor._Document document = _myViewAddInServer.InventorApplication.ActiveEditDocument;
                myViewCallerEditButton.Execute(document, context);

                // Clears the shared PowerShell runspace after Execute returns; when Execute throws
                // this is skipped, because the catch only logs.
                VaultPowerShell.Instance().CleanRunspace();
            }
            catch (Exception e)
            {
                // Only the message is logged, without the stack trace, and the exception goes no
                // further.
                log.ErrorFormat("Exception in ButtonDefinition_OnExecute: {0}", e.Message);
            }
        }

        /// <summary>
        /// Resolves the first selected item (Inventor collections start at index 1) to a document.
        /// A drawing view yields its referenced model document. An occurrence yields its
        /// definition's document only for part or assembly definitions. A component definition
        /// yields its own document. Any other item yields null.
        /// </summary>
        internal static Inventor._Document GetSelectedDocument(Inventor.SelectSet ss)
        {
            Inventor._Document doc = null;
            if (ss[1] is Inventor.DrawingView)
            {
                var dv = ss[1] as Inventor.DrawingView;
                if (dv != null) doc = dv.ReferencedDocumentDescriptor.ReferencedDocument as Inventor._Document;
            }
            else if (ss[1] is Inventor.ComponentOccurrence)
            {
                var occ = ss[1] as Inventor.ComponentOccurrence;
                // An occurrence whose definition is any other type leaves doc null.
                if (occ != null &&
                    (occ.Definition.Type == Inventor.ObjectTypeEnum.kAssemblyComponentDefinitionObject ||
                     occ.Definition.Type == Inventor.ObjectTypeEnum.kPartComponentDefinitionObject))
                    doc = occ.Definition.Document as Inventor._Document;
            }
            else
            if (ss[1] is Inventor.ComponentDefinition)
            {
                var def = ss[1] as Inventor.ComponentDefinition;
                if (def != null) doc = def.Document as Inventor._Document;
            }
            return doc;
        }


        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Save command: after the Vault check it calls the add-in application's CallInventorSave.
    /// </summary>
    internal class MyViewSaveButton : Button
    {
        public MyViewSaveButton(
            IMyViewAddInServer myViewAddInServer,
            string displayName,
            string internalName,
            Inventor.CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(
                myViewAddInServer,
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                buttonDisplayType,
                true)
        {
        }

        internal override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            if (!InventorExtensions.CheckVaultConnection(_application, showMsg: true)) return;
            try
            {
                _myViewAddInServer.InventorApplication.CallInventorSave();
            }
            catch (Exception e)
            {
                log.ErrorFormat("Exception in ButtonDefinition_OnExecute: {0}", e.Message);
            }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Save-copy-as command: builds MyViewSaveCopyAsDialog on a fresh configuration manager and
    /// runs MyViewCallerSaveCopyAs on the active edit document.
    /// </summary>
    internal class SaveCopyAsButton : Button
    {
        public SaveCopyAsButton(
            IMyViewAddInServer myViewAddInServer,
            string displayName,
            string internalName,
            Inventor.CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(
                myViewAddInServer,
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                buttonDisplayType,
                true)
        {
        }

        internal override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            if (!InventorExtensions.CheckVaultConnection(_application, showMsg: true)) return;
            try
            {

                Interfaces.Interfaces.IAppSettings appSettings = new MyViewSettings();
                VdsConfigurationManager manager = new VdsConfigurationManager(appSettings, new FileImpl());
                MyViewSaveCopyAsDialog myViewSaveCopyAsDialog = new MyViewSaveCopyAsDialog(manager);

                EventHandlers.MyViewCallerSaveCopyAs myViewCallerSaveCopyAs = new EventHandlers.MyViewCallerSaveCopyAs(
                    _application,
                    _myViewAddInServer.CheckInCaller,
                    myViewSaveCopyAsDialog,
                    UI.Localization.UILocalizationBuilder.Instance.UIlocalization
                );
                Inventor._Document document = _myViewAddInServer.InventorApplication.ActiveEditDocument;

                ((MyViewDialog)myViewSaveCopyAsDialog).PromptManager = VaultHelpers.PromptManager.Instance();
                // The caller's options-dialog flag and ShowOptionsDialog are copied onto the
                // dialog before Execute, so the dialog has them while it is open.
                myViewSaveCopyAsDialog.HasSaveCopyAsOptionsDialog = myViewCallerSaveCopyAs.HasSaveCopyAsOptionsDialog;
                myViewSaveCopyAsDialog.ShowOptionsDialog = myViewCallerSaveCopyAs.ShowOptionsDialog;

                myViewCallerSaveCopyAs.Execute(document, context);
                // Skipped when Execute throws, as in the edit button.
                VaultPowerShell.Instance().CleanRunspace();
            }
            catch (Exception e)
            {
                log.ErrorFormat("Exception in ButtonDefinition_OnExecute: {0}", e.Message);
            }
        }
        /// <summary>
        /// Same resolution as myViewEditButton.GetSelectedDocument: drawing view, then part or
        /// assembly occurrence, then component definition, else null.
        /// </summary>
        internal static Inventor._Document GetSelectedDocument(Inventor.SelectSet ss)
        {
            Inventor._Document doc = null;
            if (ss[1] is Inventor.DrawingView)
            {
                var dv = ss[1] as Inventor.DrawingView;
                if (dv != null) doc = dv.ReferencedDocumentDescriptor.ReferencedDocument as Inventor._Document;
            }
            else if (ss[1] is Inventor.ComponentOccurrence)
            {
                var occ = ss[1] as Inventor.ComponentOccurrence;
                if (occ != null &&
                    (occ.Definition.Type == Inventor.ObjectTypeEnum.kAssemblyComponentDefinitionObject ||
                     occ.Definition.Type == Inventor.ObjectTypeEnum.kPartComponentDefinitionObject))
                    doc = occ.Definition.Document as Inventor._Document;
            }
            else
            if (ss[1] is Inventor.ComponentDefinition)
            {
                var def = ss[1] as Inventor.ComponentDefinition;
                if (def != null) doc = def.Document as Inventor._Document;
            }
            return doc;
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Copy command: checks the active document's Vault status, then starts the operation chain
    /// with DuplicateComponent.
    /// </summary>
    internal class MyViewCopyButton : Button
    {
        private readonly bool _copyDrawings;

        /// <summary>
        /// Fixed once in the constructor, so every run of this button instance uses the same
        /// folder.
        /// </summary>
        internal string TemporaryLocation { get; private set; }

        /// <summary>
        /// TemporaryFileName must be set before this is read, since Path.Combine throws on a null
        /// part.
        /// </summary>
        public string FullFileName { get { return Path.Combine(TemporaryLocation, TemporaryFileName); } }
        internal string TemporaryFileName { get; set; }

        public MyViewCopyButton(
            IMyViewAddInServer myViewAddInServer,
            string displayName,
            string internalName,
            Inventor.CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Inventor.ButtonDisplayEnum buttonDisplayType,
            bool copyDrawings)
            : base(myViewAddInServer,
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                buttonDisplayType,
                true)
        {
            // A subfolder of the user's temp path named after the current tick count; it is only a
            // path here and no directory is created.
            TemporaryLocation = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks.ToString());
            _copyDrawings = copyDrawings;
        }

        internal override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            if (!InventorExtensions.CheckVaultConnection(_application, showMsg: true)) return;
            // Stops when the user declines a Vault prompt or when the status check fails.
            if (!CheckVaultFileStatus(_application.ActiveDocument)) return;
            context.Add("CopyDrawings", _copyDrawings);
            MyViewEnvironment myViewEnv = new MyViewEnvironment
            {
                AddInServer = _myViewAddInServer,
                Application = _application,
                Context = context
            };
            // Only the first operation is built here; OperationBase provides HasNextOperation and
            // GetNextOperation for the steps that follow.
            OperationBase firstOperation = new InventorButtons.Operations.PreOperations.DuplicateComponent(myViewEnv, _application.ActiveDocument);
            OperationsRunner runner = new OperationsRunner();
            runner.Run(firstOperation);
        }

        /// <summary>
        /// The second argument, false, opens the file without showing it in a window.
        /// </summary>
        internal Inventor._Document OpenTemporaryDocumentQueitly(string path)
        {
            return _myViewAddInServer.InventorApplication.Documents.Open(path, false);
        }

        /// <summary>
        /// path and filename are joined by plain concatenation, so path must end with a separator;
        /// the whole path directory is then removed recursively with anything left in it.
        /// </summary>
        internal void DeleteTemporaryFile(string path, string filename)
        {
            File.Delete(path + filename);
            Directory.Delete(path, true);
        }

        internal void CloseTemporaryDocument(Inventor._Document tempDocument)
        {
            tempDocument.Close(false);
        }

        /// <summary>
        /// Returns true when the file is free and current, or when the user answers Yes to each
        /// warning shown; it returns false on any other answer or on an exception.
        /// </summary>
        private bool CheckVaultFileStatus(Inventor._Document selectedDoc)
        {
            try
            {
                VaultHelpers.EDMSecurityProxy edmSecurityProxy = new VaultHelpers.EDMSecurityProxy();
                UI.NumberingScheme.VaultServices vaultServices = new UI.NumberingScheme.VaultServices(edmSecurityProxy.SecurityInfo);
                VaultUtils vu = new VaultUtils(vaultServices, new FileImpl());
                // Maps the local file path to its Vault path for both lookups below.
                string vaultFullFileName = InventorExtensions.GenerateVaultPathFromFilename(_application, selectedDoc.FullFileName);
                if (vu.IsFileCheckedOutToOtherUser(vaultFullFileName))
                {
                    if (VaultHelpers.PromptManager.Instance()
                            .ShowPrompt(Interfaces.Interfaces.PromptEnum.FileIsCheckedOutToOtherUser) !=
                        MessageBoxResult.Yes)
                    {
                        return false;
                    }
                }
                // The local document's checksum is passed with the Vault path for the
                // latest-version test.
                if (!vu.IsLatestVersionOfFile(vaultFullFileName, selectedDoc.GetChecksum()))
                {
                    if (VaultHelpers.PromptManager.Instance()
                            .ShowPrompt(Interfaces.Interfaces.PromptEnum.NewerVersionAvailable) != MessageBoxResult.Yes)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any error, including a failed Vault lookup, is logged and blocks the copy.
                log.ErrorFormat("Error in CheckVaultFileStatus(): {0}", ex.Message);
                return false;
            }
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// Replace-with-copy command: starts the operation chain with EntitySelection instead of the
    /// active document and does no file status check first.
    /// </summary>
    internal class MyViewReplaceWithCopyButton : Button
    {
        private readonly bool _copyDrawings;

        public MyViewReplaceWithCopyButton(
            IMyViewAddInServer myViewAddInServer,
            string displayName,
            string internalName,
            Inventor.CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Inventor.ButtonDisplayEnum buttonDisplayType,
            bool copyDrawings)
            : base(
                myViewAddInServer,
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                buttonDisplayType,
                true)
        {
            _copyDrawings = copyDrawings;
        }

        internal override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            try
            {
                // Unlike the copy button, the Vault check sits inside the try, so its exceptions
                // are logged too.
                if (!InventorExtensions.CheckVaultConnection(_application, showMsg: true)) return;
                context.Add("CopyDrawings", _copyDrawings);
                MyViewEnvironment myViewEnv = new MyViewEnvironment
                {
                    AddInServer = _myViewAddInServer,
                    Application = _application,
                    Context = context
                };
                OperationBase firstOperation = new InventorButtons.Operations.PreOperations.EntitySelection(myViewEnv);
                OperationsRunner runner = new OperationsRunner();
                runner.Run(firstOperation);
            }
            catch (Exception e)
            {
                log.ErrorFormat("Exception in ButtonDefinition_OnExecute: {0}", e.Message);
            }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
