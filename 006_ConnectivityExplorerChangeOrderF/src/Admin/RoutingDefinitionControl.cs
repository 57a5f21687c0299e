using System;
using System.Windows.Forms;
using Connectivity.Explorer.Admin;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// The routing part of the global change-order tab: a button that opens the routing
    /// definitions, where routings are added, edited, activated, made default and deleted.
    /// </summary>
    public class RoutingDefinitionControl : UserControl, IAdminInitializer
    {
        private Button m_routingsButton;

        public RoutingDefinitionControl()
        {
            GroupBox routingGroup = new GroupBox { Text = "Routing", Dock = DockStyle.Fill };
            m_routingsButton = new Button { Text = "Routings...", AutoSize = true, Location = new System.Drawing.Point(12, 24) };
            m_routingsButton.Click += RoutingsButton_Click;
            routingGroup.Controls.Add(m_routingsButton);
            Controls.Add(routingGroup);
            Height = 70;
        }

        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            m_routingsButton.Enabled = rightsType == AdminToolRightsTypeEnum.ADMINTOOL;
            return true;
        }

        private void RoutingsButton_Click(object sender, EventArgs e)
        {
            using (RoutingForm dlg = new RoutingForm())
            {
                dlg.ShowDialog(FindForm());
            }
        }
    }
}
