/*
 * Shows two check boxes for item and change-order enablement, filled from the client's enablement
 * cache on Load. After that, each user change sends both current states through COServices in one
 * call and then asks the cache to refresh. m_ignoreCheck keeps the two paths apart. A failed write
 * goes to Library.ShowError and reloads the boxes from the cache.
 */
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// The enablement part of the change-order settings tab: whether items and change orders are
    /// switched on. Each change is written at once and the client's cache is read again.
    /// </summary>
    public class COEnablementControl : UserControl
    {
        private CheckBox m_itemsCheckBox;
        private CheckBox m_changeOrdersCheckBox;

        /// <summary>While true, setting the boxes in code writes nothing.</summary>
        private bool m_ignoreCheck;

        public COEnablementControl()
        {
            GroupBox enablementGroup = new GroupBox { Text = "Enablement", Dock = DockStyle.Fill };
            FlowLayoutPanel boxes = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            m_itemsCheckBox = new CheckBox { Text = Resource.Item, AutoSize = true };
            m_changeOrdersCheckBox = new CheckBox { Text = Resource.ChangeOrder, AutoSize = true };
            // One handler serves both boxes, so each change writes both flags together from the
            // boxes' current states.
            m_itemsCheckBox.CheckedChanged += EnablementChanged;
            m_changeOrdersCheckBox.CheckedChanged += EnablementChanged;
            boxes.Controls.Add(m_itemsCheckBox);
            boxes.Controls.Add(m_changeOrdersCheckBox);
            enablementGroup.Controls.Add(boxes);
            Controls.Add(enablementGroup);
            Height = 80;
            Load += COEnablementControl_Load;
        }

        private void COEnablementControl_Load(object sender, EventArgs e)
        {
            // In the designer the boxes stay unchecked and the cache is not read.
            if (DesignMode)
            {
                return;
            }
            // Setting Checked raises CheckedChanged. Without the flag, loading the items box would
            // write while the change-order box still holds its old state, e.g. items true with
            // change orders false.
            m_ignoreCheck = true;
            m_itemsCheckBox.Checked = ItemCOUIEnablementCache.Instance.ItemEnabled;
            m_changeOrdersCheckBox.Checked = ItemCOUIEnablementCache.Instance.COEnabled;
            m_ignoreCheck = false;
        }

        private void EnablementChanged(object sender, EventArgs e)
        {
            if (m_ignoreCheck)
            {
                return;
            }
            try
            {
                COServices.Instance.SetItemCOUIEnablement(ConnectionManager.Instance.Connection, m_itemsCheckBox.Checked, m_changeOrdersCheckBox.Checked);
                // RefreshCache is a delegate that may be unset; the write has already been made
                // either way.
                if (ItemCOUIEnablementCache.Instance.RefreshCache != null)
                {
                    ItemCOUIEnablementCache.Instance.RefreshCache(true);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
                // Reloading sets the flag again, so restoring the boxes doesn't trigger another
                // write.
                COEnablementControl_Load(this, EventArgs.Empty);
            }
        }
    }
}
