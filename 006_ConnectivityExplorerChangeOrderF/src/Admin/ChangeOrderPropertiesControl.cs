/*
 * Lists the display names of the change-order item property definitions, read through COServices
 * on the current connection when the control loads. A failure goes to Library.ShowError rather
 * than being thrown, and the list keeps whatever names were added before it. Nothing here edits or
 * saves the list.
 */
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// The properties part of the change-order settings tab: the properties a change order
    /// keeps for each of its items, which the records tab shows as columns.
    /// </summary>
    public class ChangeOrderPropertiesControl : UserControl
    {
        private ListBox m_propertyList;

        public ChangeOrderPropertiesControl()
        {
            GroupBox propertiesGroup = new GroupBox { Text = Resource.ItemProperties, Dock = DockStyle.Fill };
            m_propertyList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            propertiesGroup.Controls.Add(m_propertyList);
            Controls.Add(propertiesGroup);
            Height = 110;
            Load += ChangeOrderPropertiesControl_Load;
        }

        private void ChangeOrderPropertiesControl_Load(object sender, EventArgs e)
        {
            // In the designer the server is not queried and the list stays empty.
            if (DesignMode)
            {
                return;
            }
            // Cleared first, so a repeated Load doesn't add the names twice.
            m_propertyList.Items.Clear();
            try
            {
                foreach (PropertyDefinition propDef in COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection))
                {
                    m_propertyList.Items.Add(propDef.DisplayName);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }
    }
}
