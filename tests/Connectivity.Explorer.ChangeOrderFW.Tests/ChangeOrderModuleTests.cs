using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    public class ChangeOrderModuleTests
    {
        [Fact]
        public void Load_GivesTheHostTheCommandsThePreviewAndTheSettingsPages()
        {
            TestServer server = new TestServer();
            ChangeOrder co = server.ChangeOrders.AddChangeOrder("ECO-7", "Thicker plate", "tester");
            ExplorerApplication application = new ExplorerApplication();
            ExplorerApp.Application = application;

            new ChangeOrderModule().Load(application);
            VaultExplorerAppBase.Instance.SignIn(server.Connection);

            Assert.Equal(12, application.CommandConfiguration.Commands.Count);
            Assert.Equal(2, application.AdminTabs.Count);
            Assert.True(application.ShowPreview(new ChangeOrderExplorerObject(ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true))));
            COPreviewTabControl preview = Assert.IsType<COPreviewTabControl>(application.ExplorerForm.PreviewControl);
            Assert.Equal("ECO-7", preview.ChangeOrder.Number);
            Assert.Equal(ComponentMode.PREVIEW_MODE, preview.Mode);
        }
    }
}
