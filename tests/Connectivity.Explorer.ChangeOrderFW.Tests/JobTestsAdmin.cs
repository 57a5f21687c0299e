using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderFW.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>The settings pages the module registered, shown as the settings dialog shows them.</summary>
    [Collection("Jobs")]
    public class JobTestsAdmin
    {
        private static T ShowPage<T>(Form host) where T : AdminTab, IAdminInitializer
        {
            JobHost.Store.ToString();
            T page = ExplorerApp.Application.AdminTabs.OfType<T>().Single();
            Assert.True(page.Initialize(page.AdminTabType));
            host.Controls.Add(page);
            host.Show();
            return page;
        }

        [Fact]
        public void PdmSettingsPage_SavesEachSettingOnTheServer()
        {
            using (Form host = new Form())
            {
                ChangeOrderAdminPage page = ShowPage<ChangeOrderAdminPage>(host);
                var connection = ConnectionManager.Instance.Connection;

                ChangeOrderMarkupFolderControl markup = JobHost.Field<ChangeOrderMarkupFolderControl>(page, "m_changeOrderMarkupFolderControl");
                JobHost.Field<RadioButton>(markup, "m_userSelectedMarkupFolder").Checked = true;
                Assert.Equal(ChangeOrderMarkupFolderConfig.UserSelectedFolder, COServices.Instance.GetChangeOrderMarkupFolderConfiguration(connection));
                JobHost.Field<RadioButton>(markup, "m_sourceFileMarkupFolder").Checked = true;
                Assert.True(page.Initialize(page.AdminTabType));
                Assert.True(JobHost.Field<RadioButton>(markup, "m_sourceFileMarkupFolder").Checked);

                ChangeOrderOptionsControl options = JobHost.Field<ChangeOrderOptionsControl>(page, "m_changeOrderOptionsControl");
                using (new DialogScript(new System.Action<Form>[] { f => JobHost.Field<CheckBox>(f, "m_checkBoxControlFileLifecycle").Checked = true }))
                {
                    JobHost.Field<Button>(options, "m_restrictLifecycleButton").PerformClick();
                }
                Assert.NotEqual(RestrictLifecycleChange.Unrestricted, connection.WebServiceManager.DocumentServiceExtensions.GetRestrictFileLifeCycleStateChangeToChangeOrder());
                using (new DialogScript(new System.Action<Form>[] { f => JobHost.Field<CheckBox>(f, "m_checkBoxControlFileLifecycle").Checked = false }))
                {
                    JobHost.Field<Button>(options, "m_restrictLifecycleButton").PerformClick();
                }

                using (new DialogScript(new System.Action<Form>[] { f =>
                {
                    JobHost.Field<Foundation.Admin.EmailTemplateControl>(f, "m_emailTemplateControl").Subject = "Change order {Number} needs you";
                    JobHost.Field<Button>(f, "m_applyButton").PerformClick();
                } }))
                {
                    JobHost.Field<Button>(options, "m_emailButton").PerformClick();
                }
                Assert.Equal("Change order {Number} needs you", connection.WebServiceManager.ChangeOrderService.GetEmailTemplate().Subject);

                CheckBox items = JobHost.Field<CheckBox>(JobHost.Field<COEnablementControl>(page, "m_coEnablementControl"), "m_itemsCheckBox");
                items.Checked = false;
                Assert.False(ItemCOUIEnablementCache.Instance.ItemEnabled);
                items.Checked = true;
                Assert.True(ItemCOUIEnablementCache.Instance.ItemEnabled);
            }
        }
    }
}
