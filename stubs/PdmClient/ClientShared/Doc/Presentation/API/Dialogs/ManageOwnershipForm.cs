// Stand-in for the PDM desktop client's ownership dialogs: pick the entities, the workgroup to own them and for how long.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class ManageOwnershipForm : Form
    {
        private readonly CheckedListBox m_entities = new CheckedListBox();
        private readonly ComboBox m_workgroups = new ComboBox();
        private readonly NumericUpDown m_minutes = new NumericUpDown();
        private readonly CheckBox m_pairItemsAndFiles = new CheckBox();
        private readonly CheckBox m_includeDocumentation = new CheckBox();
        private readonly List<EntityOwnershipDataModel> m_models;
        private readonly HelpProvider m_helpProvider = new HelpProvider();

        /// <summary>The entities; the item and file options show when items or files are among them.</summary>
        public ManageOwnershipForm(Connection connection, List<EntityOwnershipDataModel> entities, bool hasItems, bool hasFiles)
        {
            m_models = entities;
            Text = "Manage Ownership";
            m_entities.Dock = DockStyle.Fill;
            m_entities.CheckOnClick = true;
            foreach (EntityOwnershipDataModel model in entities)
            {
                m_entities.Items.Add(model.Name + " (" + model.CurrentOwner + ", " + model.LeasedUntil + ")", model.CanAssignOwnership);
            }
            m_entities.ItemCheck += (sender, e) => { if (!m_models[e.Index].CanAssignOwnership) e.NewValue = CheckState.Unchecked; };
            m_workgroups.DropDownStyle = ComboBoxStyle.DropDownList;
            m_workgroups.Dock = DockStyle.Bottom;
            foreach (Wkgrp workgroup in ReplicationServiceMethods.GetAllWorkgroups(connection))
            {
                m_workgroups.Items.Add(new WorkgroupObject(workgroup));
            }
            if (m_workgroups.Items.Count > 0)
            {
                m_workgroups.SelectedIndex = 0;
            }
            m_minutes.Dock = DockStyle.Bottom;
            m_minutes.Maximum = 100000;
            m_minutes.Value = 60;
            m_pairItemsAndFiles.Text = "Pair items and files";
            m_pairItemsAndFiles.Dock = DockStyle.Bottom;
            m_pairItemsAndFiles.Visible = hasItems && hasFiles;
            m_includeDocumentation.Text = "Include documentation";
            m_includeDocumentation.Dock = DockStyle.Bottom;
            m_includeDocumentation.Visible = hasFiles;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_entities);
            Controls.Add(m_workgroups);
            Controls.Add(m_minutes);
            Controls.Add(m_pairItemsAndFiles);
            Controls.Add(m_includeDocumentation);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void SetHelpKeyword(string helpKeyword)
        {
            m_helpProvider.SetHelpKeyword(this, helpKeyword);
        }

        /// <summary>The checked entities that may be given away.</summary>
        public List<long> SelectedEntityIds
        {
            get { return m_entities.CheckedIndices.Cast<int>().Where(i => m_models[i].CanAssignOwnership).Select(i => m_models[i].EntityId).ToList(); }
        }

        public Wkgrp AssignedWorkgroup
        {
            get { return m_workgroups.SelectedItem == null ? null : ((WorkgroupObject)m_workgroups.SelectedItem).Workgroup; }
            set { m_workgroups.SelectedItem = m_workgroups.Items.Cast<WorkgroupObject>().FirstOrDefault(w => w.Workgroup.Id == value.Id); }
        }

        public int Minutes
        {
            get { return (int)m_minutes.Value; }
            set { m_minutes.Value = value; }
        }

        public bool PairItemsAndFiles
        {
            get { return m_pairItemsAndFiles.Checked; }
            set { m_pairItemsAndFiles.Checked = value; }
        }

        public bool IncludeDocumentation
        {
            get { return m_includeDocumentation.Checked; }
            set { m_includeDocumentation.Checked = value; }
        }
    }
}
