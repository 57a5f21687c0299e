using System;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Common;
using Common.Vault;
using PdmServer.Store;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CreateObject.Tests
{
    /// <summary>
    /// A server with a folder and a custom object, each with a category that assigns one property,
    /// made the facade's instance; the configuration folder is a new temporary one.
    /// </summary>
    internal class TestServer
    {
        public TestServer()
        {
            Connection = new Connection("server-" + Guid.NewGuid(), "Vault", 7, "tester");
            VaultServices.Instance = new VaultServices(Connection.WebServiceManager);
            var configurationDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(configurationDirectory);
            var config = Path.Combine(configurationDirectory, "CreateObject.dll.config");
            System.IO.File.WriteAllText(config, "<configuration><configSections><sectionGroup name=\"applicationSettings\" type=\"System.Configuration.ApplicationSettingsGroup, System\">"
                + "<section name=\"CreateObject.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System\"/></sectionGroup></configSections>"
                + "<applicationSettings><CreateObject.Properties.Settings><setting name=\"ViewsDirectory\" serializeAs=\"String\"><value>" + configurationDirectory + "</value></setting>"
                + "</CreateObject.Properties.Settings></applicationSettings></configuration>");
            ServiceLocator.Instance.Register<IVdsConfigurationPath>(new VdsConfigurationManager(new DsSettings(config), FsUtils.Instance));

            var description = Store.AddPropertyDefinition("Description", "Description", DataType.String, "none", "FLDR", "CUSTENT");
            Project = Store.AddCategory("Project", "FLDR");
            Store.AddBehavior(Project.Id, "UserDefinedProperty", description.Id, "Description");
            Folder = VaultServices.Instance.AddFolder("Projects", Store.Root.Id, false);

            TaskDefinition = Store.AddCustomEntityDefinition("Task", "Task", "Tasks");
            TaskCategory = Store.AddCategory("Task", "CUSTENT");
            Store.AddBehavior(TaskCategory.Id, "UserDefinedProperty", description.Id, "Description");
            Task = VaultServices.Instance.AddCustomEntity(TaskDefinition.Id, "T-1");
        }

        public Connection Connection { get; }
        public PdmStore Store => Connection.WebServiceManager.Store;
        public Cat Project { get; }
        public Folder Folder { get; }
        public CustEntDef TaskDefinition { get; }
        public Cat TaskCategory { get; }
        public CustEnt Task { get; }

        /// <summary>
        /// Runs a dialog step that ends by making its view model, which holds a WPF collection view
        /// and a PowerShell runspace; neither runs here, so the step stops there.
        /// </summary>
        public static void UpToViewModel(Action step)
        {
            try
            {
                step();
            }
            catch (Exception ex) when (ex is TypeLoadException || ex is ArgumentNullException || ex is NullReferenceException)
            {
            }
        }
    }
}
