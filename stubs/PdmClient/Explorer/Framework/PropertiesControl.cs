// Stand-in for the PDM desktop client's explorer framework: the editor of an entity's user-defined properties, one row per definition.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.MVC.Models;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    public class PropertiesControl : UserControl
    {
        private readonly DataGridView m_grid = new DataGridView();
        private readonly BindingList<PropertyValueModel> m_rows = new BindingList<PropertyValueModel>();
        private List<PropertyDefinition> m_propertyDefinitions;
        private List<PropertyItem> m_propertyItems;
        private bool m_filling;

        public PropertiesControl()
        {
            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_grid.AutoGenerateColumns = false;
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", HeaderText = "Name", DataPropertyName = "Name", ReadOnly = true });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", HeaderText = "Value", DataPropertyName = "Value" });
            m_grid.DataSource = m_rows;
            m_grid.CellValueChanged += OnCellValueChanged;
            Controls.Add(m_grid);
        }

        public EntityCategory Category { get; set; }

        public object CommandMenu { get; set; }

        public bool EnableContextMenu { get; set; }

        public bool ValidatePolicies { get; set; }

        /// <summary>Whether a value was edited since the items were set.</summary>
        public bool IsDirty { get; set; }

        public bool ReadOnly
        {
            get { return m_grid.ReadOnly; }
            set { m_grid.ReadOnly = value; }
        }

        public List<PropertyDefinition> PropertyDefinitions
        {
            get { return m_propertyDefinitions; }
            set { m_propertyDefinitions = value; Fill(); }
        }

        /// <summary>The values, kept in a list of the control's own; an edit changes the item of its definition, or adds one.</summary>
        public List<PropertyItem> PropertyItems
        {
            get { return m_propertyItems; }
            set { m_propertyItems = value != null ? new List<PropertyItem>(value) : null; IsDirty = false; Fill(); }
        }

        private void Fill()
        {
            m_filling = true;
            m_rows.Clear();
            foreach (PropertyDefinition definition in m_propertyDefinitions ?? new List<PropertyDefinition>())
            {
                PropertyItem item = ItemOf(definition.Id);
                m_rows.Add(new PropertyValueModel(definition.Id, definition.DisplayName ?? definition.SystemName, item != null ? item.Value : null));
            }
            m_filling = false;
        }

        private PropertyItem ItemOf(long propertyDefinitionId)
        {
            return m_propertyItems == null ? null : m_propertyItems.Find(item => item.Id == propertyDefinitionId);
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_filling || e.RowIndex < 0)
            {
                return;
            }
            PropertyValueModel row = m_rows[e.RowIndex];
            if (m_propertyItems == null)
            {
                m_propertyItems = new List<PropertyItem>();
            }
            PropertyItem item = ItemOf(row.PropertyDefinitionId);
            if (item == null)
            {
                m_propertyItems.Add(new PropertyItem(0, m_propertyDefinitions.Find(d => d.Id == row.PropertyDefinitionId), row.Value));
            }
            else
            {
                item.Value = row.Value;
            }
            IsDirty = true;
        }
    }
}
