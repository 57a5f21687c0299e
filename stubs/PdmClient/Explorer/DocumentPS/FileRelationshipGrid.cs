// Stand-in for the PDM desktop client's document commands: a tree of files with what they depend on (and what uses them), with check boxes.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Services.Document;
using DevExpress.Utils;

namespace Connectivity.Explorer.DocumentPS
{
    public class FileRelationshipGrid : UserControl
    {
        private readonly TreeView m_tree = new TreeView();
        private readonly Label m_status = new Label();
        private RelationshipConfiguration m_configuration = new RelationshipConfiguration(RelationshipOptions.DependencyAllLevelsTreeView);
        private FileRelationshipGatherer m_gatherer;
        private RelationshipGridColumns m_columns;
        private IEntityLookAndFeelCustomizer m_customizer;
        private bool m_filling;

        public FileRelationshipGrid()
        {
            m_tree.Dock = DockStyle.Fill;
            m_tree.CheckBoxes = true;
            m_tree.ShowNodeToolTips = true;
            m_tree.BeforeCheck += (sender, e) => { if (!m_filling && m_customizer != null && m_customizer.IsCheckStateLocked((FileVersion)e.Node.Tag)) e.Cancel = true; };
            m_status.Dock = DockStyle.Bottom;
            Controls.Add(m_tree);
            Controls.Add(m_status);
        }

        public string Context { get; set; }

        public bool IsIncludeDependentsButtonVisible { get; set; }

        public bool IsIncludeParentsButtonVisible { get; set; }

        public bool IsSettingsButtonVisible { get; set; }

        public bool IsStatusInfoVisible
        {
            get { return m_status.Visible; }
            set { m_status.Visible = value; }
        }

        public string StatusInfo
        {
            get { return m_status.Text; }
            set { m_status.Text = value; }
        }

        public object ViewControl { get; set; }

        /// <summary>The checked file versions, each once.</summary>
        public List<FileVersion> CheckedEntities
        {
            get { return Nodes(m_tree.Nodes).Where(n => n.Checked).Select(n => (FileVersion)n.Tag).Distinct().ToList(); }
        }

        public void SetDefaultSettings(RelationshipConfiguration configuration)
        {
            m_configuration = configuration;
        }

        /// <summary>Fills the tree from the gatherer: each initial file with what it depends on (all levels when configured so) and what uses it.</summary>
        public void StartUp(FileRelationshipGatherer gatherer, RelationshipGridColumns columns, IEntityLookAndFeelCustomizer customizer)
        {
            // Mono leaves the dock of a control added under a suspended layout undone until its parent resizes.
            if (Parent != null)
            {
                Parent.PerformLayout();
            }
            m_gatherer = gatherer;
            m_columns = columns;
            m_customizer = customizer;
            m_filling = true;
            m_tree.Nodes.Clear();
            bool allLevels = m_configuration.Options == RelationshipOptions.DependencyAllLevelsTreeView;
            foreach (FileVersion fileVersion in gatherer.InitialFileVersions)
            {
                TreeNode node = AddNode(m_tree.Nodes, fileVersion);
                if (m_configuration.IncludeDependents)
                {
                    AddRelated(node, fileVersion, gatherer.GetDependents, allLevels, new List<long> { fileVersion.MasterId });
                }
                if (m_configuration.IncludeParents)
                {
                    AddRelated(node, fileVersion, gatherer.GetParents, false, new List<long> { fileVersion.MasterId });
                }
            }
            m_tree.ExpandAll();
            m_filling = false;
            StatusInfo = CheckedEntities.Count + " of " + Nodes(m_tree.Nodes).Select(n => ((FileVersion)n.Tag).VersionId).Distinct().Count() + " files selected";
        }

        private void AddRelated(TreeNode node, FileVersion fileVersion, System.Func<FileVersion, List<FileVersion>> related, bool allLevels, List<long> path)
        {
            foreach (FileVersion relatedVersion in related(fileVersion))
            {
                TreeNode child = AddNode(node.Nodes, relatedVersion);
                if (allLevels && !path.Contains(relatedVersion.MasterId))
                {
                    path.Add(relatedVersion.MasterId);
                    AddRelated(child, relatedVersion, related, true, path);
                    path.Remove(relatedVersion.MasterId);
                }
            }
        }

        private TreeNode AddNode(TreeNodeCollection nodes, FileVersion fileVersion)
        {
            string text = fileVersion.Name;
            foreach (RelationshipGridColumn column in m_columns == null ? new List<RelationshipGridColumn>() : m_columns.ListViewColumns)
            {
                text += "  " + column.Caption + ": " + column.GetValue(fileVersion);
            }
            TreeNode node = nodes.Add(text);
            node.Tag = fileVersion;
            if (m_customizer != null)
            {
                node.Checked = m_customizer.GetInitialCheckState(fileVersion);
                node.ToolTipText = m_customizer.GetToolTip(fileVersion);
                AppearanceObject appearance = new AppearanceObject();
                appearance.Font = m_tree.Font;
                appearance.ForeColor = m_tree.ForeColor;
                m_customizer.CustomizeAppearance(fileVersion, false, appearance, null);
                node.NodeFont = appearance.Font;
                node.ForeColor = appearance.ForeColor;
            }
            return node;
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }
    }
}
