using Autodesk.Connectivity.Explorer.Extensibility;
using Xunit;

namespace CreateObject.Tests
{
    public class ExtensionTests
    {
        /// <summary>
        /// Each command opens its dialog on the selected object: the dialog reads the object and
        /// builds its properties, up to the view model, where WPF and PowerShell stop it here.
        /// The extension's log-on is not run (its facade shows a WPF message box on failure), so
        /// the facade is the test server's.
        /// </summary>
        [Theory]
        [InlineData("CreateObject.EditFolder", "FLDR", "EditFolderDialog")]
        [InlineData("CreateObject.CreateCustomObject", "CUSTENT", "CreateCustomObjectDialog")]
        [InlineData("CreateObject.EditCustomObject", "CUSTENT", "EditCustomObjectDialog")]
        public void CommandReachesItsDialogWithTheSelection(string commandId, string typeId, string dialog)
        {
            var server = new TestServer();
            var host = new ExplorerHost();
            Record.Exception(() => host.Load(new CreateObjectExtension()));
            var id = typeId == "FLDR" ? server.Folder.Id : server.Task.Id;

            var stopped = Record.Exception(() => host.RunCommand(commandId, new SelectionTypeId(typeId), id));
            var wrongObject = Record.Exception(() => host.RunCommand(commandId, new SelectionTypeId(typeId), 999999));

            Assert.Contains(dialog + ".InitializeProperties", stopped.StackTrace);
            Assert.IsType<System.Web.Services.Protocols.SoapException>(wrongObject);
        }
    }
}
