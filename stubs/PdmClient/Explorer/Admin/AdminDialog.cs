// Stand-in for the PDM desktop client's settings dialogs: shows the registered pages of one settings dialog, each set up with the user's rights.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Explorer.Admin
{
    public class AdminDialog : Form
    {
        private readonly TabControl m_tabs = new TabControl();
        private readonly List<AdminTab> m_pages = new List<AdminTab>();

        public AdminDialog(IEnumerable<AdminTab> adminTabs, AdminToolRightsTypeEnum rights)
        {
            Text = rights == AdminToolRightsTypeEnum.ADMINTOOL ? "Global Settings" : "Vault Settings";
            m_tabs.Dock = DockStyle.Fill;
            Controls.Add(m_tabs);
            Button close = new Button { Text = "Close", Dock = DockStyle.Bottom };
            close.Click += delegate { Close(); };
            Controls.Add(close);
            Width = 700;
            Height = 600;
            foreach (AdminTab adminTab in adminTabs)
            {
                IAdminInitializer initializer = adminTab as IAdminInitializer;
                if (adminTab.AdminTabType != rights || (initializer != null && !initializer.Initialize(rights)))
                {
                    continue;
                }
                TabPage page = new TabPage(adminTab.Label);
                adminTab.Dock = DockStyle.Fill;
                page.Controls.Add(adminTab);
                m_tabs.TabPages.Add(page);
                m_pages.Add(adminTab);
            }
        }

        /// <summary>The pages shown, those of the dialog's rights that set up.</summary>
        public IList<AdminTab> Pages
        {
            get { return m_pages; }
        }

        /// <summary>Closes only when every page holds valid settings.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (AdminTab page in m_pages)
            {
                if (!page.Valid(true))
                {
                    e.Cancel = true;
                    break;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
