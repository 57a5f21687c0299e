/*
 * Runs the Data Standard add-in against the 3D CAD program from start to finish. It first sets up
 * console logging and a fresh temp workspace with a vault-mode project, points the data standard
 * settings at the configuration folder and signs in to the PDM server, all before the add-in is
 * activated. It then lists the add-in's controls and ribbon tabs, found by matching their client
 * id. Next it creates and saves a part, an assembly and a drawing, and runs each add-in command
 * through Step, which reports the document's state after each one. Finally it deactivates the
 * add-in and lists the files left in the workspace.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DataType = Autodesk.Connectivity.WebServices.DataType;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using dataStandard.InvAddIn;
using Inventor;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using PdmServer.Store;
using IOPath = System.IO.Path;

namespace InvAddInExample
{
    /// <summary>
    /// Does the 3D CAD program's part for the Data Standard add-in: installs its settings, loads
    /// it, makes a part, an assembly and a drawing, saves them, opens Save As and presses each of
    /// the add-in's buttons. The property dialog is WPF: where it would open, the log says why it
    /// did not.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var layout = new PatternLayout("    log %-5level %logger{1}: %message%newline") { IgnoresException = true };
            // With the threshold at Warn, only warnings and errors from the add-in reach the
            // console, so its informational logging does not crowd the step output.
            var appender = new ConsoleAppender { Layout = layout, Threshold = Level.Warn };
            log4net.Config.BasicConfigurator.Configure(LogManager.GetRepository(typeof(Program).Assembly), appender);

            var root = IOPath.Combine(IOPath.GetTempPath(), "InvAddInExample");
            // Removing the previous run's folder makes each run start empty, so the closing file
            // listing shows only what this run wrote.
            if (Directory.Exists(root)) Directory.Delete(root, true);
            var application = new Application();
            var project = application.DesignProjectManager.ActiveDesignProject;
            project.FullFileName = IOPath.Combine(root, "Designs.ipj");
            project.WorkspacePath = IOPath.Combine(root, "Designs");
            project.VaultVirtualPath = "$/Designs";
            project.ProjectType = MultiUserModeEnum.kVaultMode;
            PointSettingsAt(IOPath.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataStandard", "CAD", "Configuration"));
            SignInToThePdmServer(root);

            var addIn = new myViewAddInServer();
            addIn.Activate(new ApplicationAddInSite(application), true);
            // The id is an upper-case GUID in braces and is compared with exact string equality in
            // every filter below, so a different casing or missing braces would match no control
            // at all.
            var clientId = "{" + typeof(myViewAddInServer).GUID.ToString().ToUpperInvariant() + "}";
            Console.WriteLine("Buttons of the add-in:");
            foreach (var control in application.CommandManager.ControlDefinitions.Where(c => c.ClientId == clientId))
                Console.WriteLine("  {0,-45} {1,-32} {2}", control.InternalName, control.DisplayName, control.Enabled ? "enabled" : "disabled");
            foreach (var ribbon in new[] { "Part", "Assembly", "Drawing" })
                foreach (var tab in application.UserInterfaceManager.Ribbons[ribbon].RibbonTabs.Where(t => t.ClientId == clientId))
                    Console.WriteLine("Ribbon {0}: tab \"{1}\" with {2} buttons", ribbon, tab.DisplayName, tab.RibbonPanels.Sum(p => p.CommandControls.Count));

            var part = (PartDocument)application.Documents.Add(DocumentTypeEnum.kPartDocumentObject);
            // Title and Part Number are set before the first save, so Step's report shows whether
            // the save kept them.
            part.FilePropertySets["Summary Information"]["Title"].Value = "Bracket";
            part.FilePropertySets["Design Tracking Properties"]["Part Number"].Value = "BR-100";
            Step("Save the new part (save event)", part.Save, part);
            var assembly = (AssemblyDocument)application.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject);
            // The part is placed by its file name, so this comes after the part has been saved.
            assembly.ComponentDefinition.Occurrences.Add(part.FullFileName);
            Step("Save the new assembly (save event)", assembly.Save, assembly);
            var drawing = (DrawingDocument)application.Documents.Add(DocumentTypeEnum.kDrawingDocumentObject);
            drawing.DrawingViews.AddBaseView(part);
            Step("Save the new drawing (save event)", drawing.Save, drawing);
            // The third argument creates the part invisibly; the frame command below is run on it
            // once it carries the FrameMemberDoc interest.
            var frame = application.Documents.Add(DocumentTypeEnum.kPartDocumentObject, "", false);
            frame.DocumentInterests.Add("{75D2E11D-FFE7-414C-BD09-1AC3370E270E}", "FrameMemberDoc", DocumentInterestTypeEnum.kFunctionalDocumentInterest);
            Step("A frame command creates a member (populate-metadata event)", () => application.RunDesignCommand("AFG_CMD_InsertFrame", frame), frame);

            // Opening the part again brings it forward before the part commands below run against
            // it.
            application.Documents.Open(part.FullFileName);
            Step("Save As of the part (save-as dialog event)", () => Press(application, "AppFileSaveAsCmd"), part);
            foreach (var button in new[] { "BtnEdit", "BtnSave", "BtnSaveCopyAs", "BtnCopy", "BtnCopyWithDrawings" })
                Step("Press " + button + " on the part", () => Press(application, "AD:dataStandardAddIn:" + button), part);

            application.Documents.Open(assembly.FullFileName);
            foreach (var button in new[] { "BtnReplace", "BtnReplaceWithDrawings" })
            {
                // The bracket is selected again before each press, so each replace command starts
                // with it selected even if the previous command changed the selection (Inventor
                // collections start at 1).
                assembly.SelectSet.Select(assembly.ComponentDefinition.Occurrences[1]);
                Step("Press " + button + " with the bracket selected in the assembly", () => Press(application, "AD:dataStandardAddIn:" + button), assembly);
            }

            Step("Press BtnTurnOff", () => Press(application, "AD:dataStandardAddIn:BtnTurnOff"), part);
            // Listing the enabled controls after each toggle shows which buttons the command
            // switched off or on.
            Console.WriteLine("  enabled now: " + string.Join(", ", application.CommandManager.ControlDefinitions.Where(c => c.ClientId == clientId && c.Enabled).Select(c => c.InternalName)));
            Step("Press BtnTurnOn", () => Press(application, "AD:dataStandardAddIn:BtnTurnOn"), part);
            Console.WriteLine("  enabled now: " + string.Join(", ", application.CommandManager.ControlDefinitions.Where(c => c.ClientId == clientId && c.Enabled).Select(c => c.InternalName)));

            addIn.Deactivate();
            // The count after Deactivate shows whether the add-in removed its control definitions.
            Console.WriteLine("Add-in deactivated; its buttons left: " + application.CommandManager.ControlDefinitions.Count(c => c.ClientId == clientId));
            Console.WriteLine("Files in the workspace:");
            foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                Console.WriteLine("  " + file.Substring(root.Length));
        }

        /// <summary>
        /// Sets the configuration folder (settings file and dialog layouts) in the settings of the
        /// data standard library, as an installation does.
        /// </summary>
        private static void PointSettingsAt(string configurationDirectory)
        {
            // The settings file is expected beside the program and is rewritten in place.
            var settingsFile = IOPath.Combine(AppDomain.CurrentDomain.BaseDirectory, "dataStandard.UI.dll.config");
            var settings = XDocument.Load(settingsFile);
            // Single throws unless exactly one setting is named ViewsDirectory, and a setting
            // without a value element fails here too, so a malformed settings file stops the run
            // before the add-in loads.
            settings.Descendants("setting").Single(s => (string)s.Attribute("name") == "ViewsDirectory").Element("value").Value = configurationDirectory;
            settings.Save(settingsFile);
        }

        /// <summary>
        /// What the user does in the PDM add-in: signs in to a server that has a folder for the
        /// project and a category for files.
        /// </summary>
        private static void SignInToThePdmServer(string root)
        {
            var connection = new Connection("pdm-server", "Vault", 1, "designer");
            var store = connection.WebServiceManager.Store;
            store.AddPropertyDefinition("ClientFileName", "File Name", DataType.String, null, "FILE");
            store.AddCategory("Engineering", "FILE");
            // The Designs folder under the store root matches the project's vault path $/Designs.
            connection.WebServiceManager.DocumentService.AddFolder("Designs", store.Root.Id, false);
            VaultExplorerAppBase.Instance.SignIn(connection);
            // Mapping $ to the workspace root puts $/Designs at root\Designs, which is the
            // project's WorkspacePath.
            VaultExplorerAppBase.Instance.CurrentWorkingFolder.Map("$", root);
        }

        private static void Press(Application application, string internalName)
        {
            application.CommandManager.ControlDefinitions[internalName].Execute();
        }

        /// <summary>
        /// Every exception from the action is caught and only its message is printed, so one
        /// failing command does not stop the remaining steps.
        /// </summary>
        private static void Step(string title, Action action, Document document)
        {
            Console.WriteLine(title);
            try
            {
                action();
            }
            catch (Exception e)
            {
                // The program reports an add-in command that fails; here WPF is what is missing.
                Console.WriteLine("  stopped: " + e.Message);
            }
            // The report is printed whether or not the action failed, showing the file name, save
            // count, Title and Part Number as they stand afterwards.
            Console.WriteLine("  -> {0} ({1} saves), Title \"{2}\", Part Number \"{3}\"", document.FullFileName, document.FileSaveCounter,
                document.FilePropertySets["Summary Information"]["Title"].Value, document.FilePropertySets["Design Tracking Properties"]["Part Number"].Value);
        }
    }
}
