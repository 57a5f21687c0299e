/*
 * Edits the change-order notification email: the subject, the body and, for change orders, items
 * and files, which property definitions are included. The form reads and writes every value
 * through a view model created in the constructor. The Load handler copies the stored subject and
 * body into the template control. It then builds three checkable group nodes tagged with their
 * entity class, whose children are tagged with PropertyDefinition objects. Check changes, the
 * filter combo and Reset update the view model or the template control. Apply's Enabled state acts
 * as the unsaved-changes flag that both Apply and Done consult before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Foundation.Admin;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    public partial class ChangeOrderEmailCustomizationDialog : Connectivity.Explorer.Framework.ExplorerDialog
    {
        private ChangeOrderEmailCustomizationDialogViewModel m_viewModel;
        /// <summary>
        /// Group nodes are kept in fields so the filter handler can detach and re-add them without
        /// rebuilding their children.
        /// </summary>
        private TreeNode m_coPropsNode;
        private TreeNode m_itemPropsNode;
        private TreeNode m_filePropsNode;

        public ChangeOrderEmailCustomizationDialog()
        {
            InitializeComponent();
            this.HelpKeyword = "ID_CO_SET_EMAIL_TEMPLATE";
            m_helpProviderDialog.SetHelpKeyword(this, this.HelpKeyword);
            // Creating the view model fetches the stored template from the change order service
            // during construction.
            m_viewModel = new ChangeOrderEmailCustomizationDialogViewModel();
        }

        private void ChangeOrderEmailCustomizationDialog_Load(object sender, EventArgs e)
        {
            m_emailTemplateControl.Subject = m_viewModel.Subject;
            m_emailTemplateControl.Body = m_viewModel.Body;
            // Subscribed only after Subject and Body are assigned, so loading the stored template
            // cannot reach the handler that enables Apply.
            m_emailTemplateControl.OnEmailDataChanged += m_emailTemplateControl_OnEmailDataChanged;
            //
            // Property Definitions
            //
            string edgeText = "-{0}-";
            // Tag holds the entity class string that the check handler reads back. The group
            // starts checked when the stored list has at least one ID; a null list counts as none.
            // With edgeText "-{0}-", a resource text T is shown as "-T-".
            m_coPropsNode = new TreeNode { Text = String.Format(edgeText, Resource.ChangeOrderProperties), Tag = "CO", Checked = m_viewModel.CoPropDefIds?.Any() == true };
            InitPropertyDefinitionNodes(m_coPropsNode, m_viewModel.CoPropDefs, m_viewModel.CoPropDefIds);
            m_propDefComboBox.Nodes.Add(m_coPropsNode);

            m_itemPropsNode = new TreeNode { Text = String.Format(edgeText, Resource.ItemProperties), Tag = "ITEM", Checked = m_viewModel.ItemPropDefIds?.Any() == true };
            InitPropertyDefinitionNodes(m_itemPropsNode, m_viewModel.ItemPropDefs, m_viewModel.ItemPropDefIds);
            m_propDefComboBox.Nodes.Add(m_itemPropsNode);

            m_filePropsNode = new TreeNode { Text = String.Format(edgeText, Resource.FileProperties), Tag = "FILE", Checked = m_viewModel.FilePropDefIds?.Any() == true };
            InitPropertyDefinitionNodes(m_filePropsNode, m_viewModel.FilePropDefs, m_viewModel.FilePropDefIds);
            m_propDefComboBox.Nodes.Add(m_filePropsNode);

            m_propDefComboBox.ExpandAll();

            // The filter handler compares the selected item against these same resource strings,
            // so the texts must stay identical.
            m_filterComboBox.Items.Add(Resource.Any);
            m_filterComboBox.Items.Add(Resource.ChangeOrder);
            m_filterComboBox.Items.Add(Resource.Item);
            m_filterComboBox.Items.Add(Resource.File);
            m_filterComboBox.SelectedIndex = 0;
            // Subscribed after SelectedIndex is set to 0, so the initial selection does not
            // rebuild the node list.
            m_filterComboBox.SelectedIndexChanged += m_filterComboBox_SelectedIndexChanged;
            m_selectedPropDefsTextBox.Text = m_viewModel.GetSelectedPropertyDefinitionNames();
            // Cleared last so the dialog opens with nothing pending to save.
            m_applyButton.Enabled = false;
        }

        private void m_filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing only detaches the stored group nodes. Re-adding the same objects keeps
                // their children and check states.
                m_propDefComboBox.Nodes.Clear();

                bool any = (m_filterComboBox.SelectedItem as string) == Resource.Any;
                // Example: selecting Item makes any false, skips the change-order branch, adds
                // only the item node and returns. The finally block still expands it.
                if (any || (m_filterComboBox.SelectedItem as string) == Resource.ChangeOrder)
                {
                    m_propDefComboBox.Nodes.Add(m_coPropsNode);
                    if (!any)
                        return;
                }

                if (any || (m_filterComboBox.SelectedItem as string) == Resource.Item)
                {
                    m_propDefComboBox.Nodes.Add(m_itemPropsNode);
                    if (!any)
                        return;
                }

                if (any || (m_filterComboBox.SelectedItem as string) == Resource.File)
                {
                    m_propDefComboBox.Nodes.Add(m_filePropsNode);
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
            finally
            {
                m_propDefComboBox.ExpandAll();
            }
        }

        private void m_emailTemplateControl_OnEmailDataChanged(object sender, EventArgs e)
        {
            m_applyButton.Enabled = true;
        }

        private void m_helpBtn_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
        private void m_doneBtn_Click(object sender, EventArgs e)
        {
            // The Done button carries DialogResult OK, so the form closes unless this sets None.
            // Saving happens only while Apply is enabled, meaning edits are unsaved. A failed save
            // keeps the dialog open with Apply still enabled.
            if (m_applyButton.Enabled && !SaveEmailTemplate())
            {
                this.DialogResult = DialogResult.None;
                m_applyButton.Enabled = true;
            }
        }
        private void m_resetButton_Click(object sender, EventArgs e)
        {
            try
            {
                string subject;
                string body;
                // Replaces the editor text with the service's default template but saves nothing.
                // Enabling Apply marks the result as unsaved.
                m_viewModel.GetDefaultEmailSubjectAndBodyTemplates(out subject, out body);
                m_emailTemplateControl.Subject = subject;
                m_emailTemplateControl.Body = body;

                m_applyButton.Enabled = true;
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }
        private void m_applyButton_Click(object sender, EventArgs e)
        {
            // Apply stays enabled when saving fails, so the edits can be retried.
            m_applyButton.Enabled = !SaveEmailTemplate();
        }
        private void m_coPropComboBox_CheckStateChanged(object sender, TreeViewEventArgs e)
        {
            try
            {
                //
                // Automatically set the entity properties macro
                //
                bool utilizeDetailed = m_viewModel.CoPropDefIds?.Any() == true;
                // utilizeDetailed is read before this change reaches the view model, so it records
                // whether any change-order property was already selected.
                string entityClass = null;
                // Group nodes carry a string tag, and every child is synced from its current
                // Checked state, which covers a whole group being toggled. Child nodes carry a
                // PropertyDefinition and take their entity class from the parent's tag.
                if (e.Node.Tag is string)
                {
                    entityClass = e.Node.Tag as string;
                    foreach (TreeNode childNode in e.Node.Nodes)
                    {
                        m_viewModel.AddRemovePropertyDefinition(childNode.Tag, entityClass, childNode.Checked);
                    }
                }
                else if (e.Node.Tag is PropertyDefinition)
                {
                    entityClass = e.Node.Parent.Tag as string;
                    m_viewModel.AddRemovePropertyDefinition(e.Node.Tag, entityClass, e.Node.Checked);
                }

                // The macros are appended only on the transition from no change-order properties
                // to at least one, and only when not already present. Example: subject "X" becomes
                // "X - {ShortEntityProperties}", and the body gains {DetailedEntityProperties} on
                // a new line.
                if (entityClass == "CO" && !utilizeDetailed && m_viewModel.CoPropDefIds.Any())
                {
                    if (!m_emailTemplateControl.Subject.Contains("{ShortEntityProperties}"))
                        m_emailTemplateControl.Subject += " - {ShortEntityProperties}";
                    if (!m_emailTemplateControl.Body.Contains("{DetailedEntityProperties}"))
                        m_emailTemplateControl.Body += (Environment.NewLine + "{DetailedEntityProperties}");
                }

                m_selectedPropDefsTextBox.Text = m_viewModel.GetSelectedPropertyDefinitionNames();
                m_applyButton.Enabled = true;
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }
        //------------------------------------------------------------------------------
        // Saves the email template into change order's service.
        //------------------------------------------------------------------------------
        private bool SaveEmailTemplate()
        {
            try
            {
                // The editor text is copied into the view model first, because the view model's
                // save sends its own Subject and Body together with the three ID lists.
                m_viewModel.Subject = m_emailTemplateControl.Subject;
                m_viewModel.Body = m_emailTemplateControl.Body;

                m_viewModel.SaveEmailTemplate();
                return true;
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                // Returning false after showing the error lets Apply and Done keep the edits
                // marked unsaved.
                return false;
            }
        }
        private void InitPropertyDefinitionNodes(TreeNode treeNode, PropertyDefinitionDictionary propDefDic, List<long> selectedPropDefIds)
        {
            // Each child is checked when its definition ID is in the stored list; a null list
            // leaves every child unchecked. Children are sorted by display text before being
            // added.
            List<TreeNode> childrenNodes = propDefDic.Values.Select(x => new TreeNode { Text = x.DisplayName, Tag = x, Checked = selectedPropDefIds?.Contains(x.Id) == true }).ToList();
            childrenNodes.Sort(new TreeNodeSorter());
            treeNode.Nodes.AddRange(childrenNodes.ToArray());
        }

        internal class TreeNodeSorter : IComparer<TreeNode>
        {
            public int Compare(TreeNode x, TreeNode y)
            {
                // String.CompareTo compares the displayed names using the current culture.
                return x.Text.CompareTo(y.Text);
            }
        }
    }
}
