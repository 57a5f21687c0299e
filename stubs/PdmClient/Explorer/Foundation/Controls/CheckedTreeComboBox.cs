// Stand-in for the PDM desktop client's foundation controls: a drop-down tree with check boxes; the text shows what is checked.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Foundation.Controls
{
    public class CheckedTreeComboBox : UserControl
    {
        public enum EParentClickAction
        {
            None,
            CheckChildren
        }

        public enum ESummaryText
        {
            Parent,
            Children
        }

        private readonly RepositoryItemPopupBase m_properties = new RepositoryItemPopupBase();
        private readonly TextBox m_text = new TextBox();
        private readonly Button m_dropDown = new Button();
        private readonly TreeView m_tree = new TreeView();
        private readonly ToolStripDropDown m_popup = new ToolStripDropDown();
        private bool m_checking;

        public CheckedTreeComboBox()
        {
            m_text.ReadOnly = true;
            m_text.Dock = DockStyle.Fill;
            m_dropDown.Text = "v";
            m_dropDown.Width = 22;
            m_dropDown.Dock = DockStyle.Right;
            m_tree.CheckBoxes = true;
            m_tree.Size = new System.Drawing.Size(260, 220);
            m_tree.AfterCheck += OnAfterCheck;
            m_popup.Items.Add(new ToolStripControlHost(m_tree));
            m_dropDown.Click += delegate { m_popup.Show(this, 0, Height); };
            Controls.Add(m_text);
            Controls.Add(m_dropDown);
            Height = 22;
        }

        public event EventHandler<TreeViewEventArgs> CheckStateChanged;

        public RepositoryItemPopupBase Properties
        {
            get { return m_properties; }
        }

        public TreeNodeCollection Nodes
        {
            get { return m_tree.Nodes; }
        }

        /// <summary>Whether checking a child checks its parent too.</summary>
        public bool ChildRequiresParent { get; set; }

        public bool FilterDuplicates { get; set; }

        public EParentClickAction ParentClickAction { get; set; }

        public ESummaryText SummaryTextStyle { get; set; }

        public void ExpandAll()
        {
            m_tree.ExpandAll();
        }

        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_checking)
            {
                return;
            }
            m_checking = true;
            try
            {
                if (e.Node.Checked && ChildRequiresParent && e.Node.Parent != null)
                {
                    e.Node.Parent.Checked = true;
                }
                if (ParentClickAction == EParentClickAction.CheckChildren)
                {
                    foreach (TreeNode child in e.Node.Nodes)
                    {
                        child.Checked = e.Node.Checked;
                    }
                }
            }
            finally
            {
                m_checking = false;
            }
            UpdateText();
            EventHandler<TreeViewEventArgs> handler = CheckStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Lists the checked parents, or the checked children, as the summary style says.</summary>
        private void UpdateText()
        {
            List<string> names = new List<string>();
            foreach (TreeNode node in m_tree.Nodes)
            {
                if (SummaryTextStyle == ESummaryText.Parent)
                {
                    if (node.Checked)
                    {
                        names.Add(node.Text);
                    }
                }
                else
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (child.Checked)
                        {
                            names.Add(child.Text);
                        }
                    }
                }
            }
            m_text.Text = names.Count == 0 ? Resource.NoneSelected : string.Join(Resource.CheckedComboBox_ItemSeparator, names.ToArray());
        }
    }
}
