// Stand-in for the 3D CAD program: the application object with its documents, commands, events and export add-ins.
using System.IO;
using System.Linq;

namespace Inventor
{
    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
            CommandManager = new CommandManager(this);
            FileLocations = new FileLocations(DesignProjectManager);
            // Only these three file commands are defined here; the program itself defines many
            // more control definitions.
            CommandManager.ControlDefinitions.AddButtonDefinition("Save", "AppFileSaveCmd", CommandTypesEnum.kFileOperationsCmdType)
                .OnExecute += context => { if (ActiveDocument != null) SaveDocument(ActiveDocument); };
            CommandManager.ControlDefinitions.AddButtonDefinition("Save As", "AppFileSaveAsCmd", CommandTypesEnum.kFileOperationsCmdType)
                .OnExecute += context => { if (ActiveDocument != null) SaveDocumentAs(ActiveDocument, false); };
            CommandManager.ControlDefinitions.AddButtonDefinition("Save Copy As", "AppFileSaveCopyAsCmd", CommandTypesEnum.kFileOperationsCmdType)
                .OnExecute += context => { if (ActiveDocument != null) SaveDocumentAs(ActiveDocument, true); };
            var models = new[] { ".ipt", ".iam" };
            var drawings = new[] { ".idw", ".dwg" };
            ApplicationAddIns.Add(new TranslatorAddIn("{7999AF72-94B3-449B-8C09-12A856D28DAD}", "PDF", ".pdf", drawings, "AllColorsBlack"));
            ApplicationAddIns.Add(new TranslatorAddIn("{7F380A12-F228-4058-8945-A0AAEFAE9E62}", "DWG", ".dwg", drawings, "Version"));
            ApplicationAddIns.Add(new TranslatorAddIn("{3901E774-90FA-4AE4-A126-B2E76E76989C}", "DXF", ".dxf", drawings, "Version"));
            ApplicationAddIns.Add(new TranslatorAddIn("{5DA63FBF-0FF5-4334-AB3E-340E243DD0B8}", "STEP", ".stp;*.ste;*.step;*.stpz", models, "ApplicationProtocolType"));
            // Just these five translator add-ins are registered here; the program itself has many
            // more.
            ApplicationAddIns.Add(new TranslatorAddIn("{D34819D5-C09D-4F2B-B5B5-A3C1A24F88F4}", "JT", ".jt", models));
        }

        public Document ActiveDocument { get; internal set; }

        /// <summary>
        /// No in-place editing here, so the edited document is the active one.
        /// </summary>
        public Document ActiveEditDocument => ActiveDocument;

        public Documents Documents { get; }

        public TransientObjects TransientObjects { get; } = new TransientObjects();

        public ApplicationAddIns ApplicationAddIns { get; } = new ApplicationAddIns();

        public CommandManager CommandManager { get; }

        public DesignProjectManager DesignProjectManager { get; } = new DesignProjectManager();

        public FileLocations FileLocations { get; }

        public ApplicationEvents ApplicationEvents { get; } = new ApplicationEvents();

        public FileUIEvents FileUIEvents { get; } = new FileUIEvents();

        public UserInterfaceManager UserInterfaceManager { get; } = new UserInterfaceManager();

        /// <summary>
        /// A design command (frame, tube and pipe, harness, design accelerator) made these new
        /// documents: the add-ins are asked for their names and properties, then they are saved.
        /// </summary>
        public HandlingCodeEnum RunDesignCommand(string commandName, params Document[] createdDocuments)
        {
            var documents = TransientObjects.CreateObjectCollection();
            foreach (var document in createdDocuments) documents.Add(document);
            var context = TransientObjects.CreateNameValueMap();
            context.Add("InternalCommandName", commandName);
            var code = FileUIEvents.FireOnPopulateFileMetadata(documents, context);
            if (code != HandlingCodeEnum.kEventCanceled)
                foreach (var document in createdDocuments) SaveDocument(document);
            return code;
        }

        /// <summary>
        /// Saves the document after its new or changed referenced documents; each save asks the
        /// add-ins before and tells them after. A new document is saved under its name in the
        /// workspace unless a handler gave it a file name.
        /// </summary>
        internal void SaveDocument(Document document)
        {
            foreach (var referenced in document.ReferencedDocuments.Where(d => d.FileSaveCounter == 0 || d.FilePropertySets.Dirty).ToList())
                SaveOne(referenced, document, ProposedFileName(referenced));
            SaveOne(document, document, ProposedFileName(document));
        }

        private void SaveDocumentAs(Document document, bool saveCopyAs)
        {
            var context = TransientObjects.CreateNameValueMap();
            context.Add("InitialDirectory", Path.GetDirectoryName(ProposedFileName(document)));
            context.Add("TopLevelDocument", document);
            var code = FileUIEvents.FireOnFileSaveAsDialog(saveCopyAs, context, out var fileName);
            if (code == HandlingCodeEnum.kEventCanceled || code == HandlingCodeEnum.kEventHandled && string.IsNullOrEmpty(fileName))
                return;
            // With no handler the proposed name is used at once, where the program would show its
            // Save As dialog.
            if (code == HandlingCodeEnum.kEventNotHandled)
                fileName = ProposedFileName(document);
            if (saveCopyAs) document.SaveAs(fileName, true);
            else SaveOne(document, document, fileName);
        }

        private void SaveOne(Document document, Document topLevel, string saveFileName)
        {
            var context = TransientObjects.CreateNameValueMap();
            context.Add("SaveFileName", saveFileName);
            context.Add("TopLevelSaveFileName", topLevel == document ? saveFileName : ProposedFileName(topLevel));
            if (ApplicationEvents.FireOnSaveDocument(document, EventTimingEnum.kBefore, context) == HandlingCodeEnum.kEventCanceled)
            {
                ApplicationEvents.FireOnSaveDocument(document, EventTimingEnum.kAbort, context);
                return;
            }
            var fileName = document.FileSaveCounter == 0 && !string.IsNullOrEmpty(document.FullFileName) ? document.FullFileName : saveFileName;
            document.SaveAs(fileName, false);
            ApplicationEvents.FireOnSaveDocument(document, EventTimingEnum.kAfter, context);
        }

        /// <summary>
        /// A new document goes to the workspace, or to the temp folder when none is set, with no
        /// dialog such as the program shows for an unsaved file.
        /// </summary>
        private string ProposedFileName(Document document) =>
            !string.IsNullOrEmpty(document.FullFileName)
                ? document.FullFileName
                : Path.Combine(FileLocations.Workspace ?? Path.GetTempPath(), document.DisplayName + document.DefaultExtension);
    }
}
