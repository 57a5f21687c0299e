// Stand-in for the PDM desktop client's explorer framework: the search dialog; finds files or items of the server whose name holds the text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Item;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Framework
{
    public class AdvancedSearchForm : ExplorerDialog
    {
        public delegate void SearchResultDblClickedHandler(object sender, IExplorerObject explorerObject);

        private readonly TextBox m_searchText = new TextBox();
        private readonly ListView m_results = new ListView();
        private readonly ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

        public AdvancedSearchForm(bool allowMultiSelect, bool showSavedSearches)
        {
            Text = "Find";
            SearchObjectType = typeof(FileVersionExplorerObject);
            m_searchText.Dock = DockStyle.Top;
            m_results.Dock = DockStyle.Fill;
            m_results.View = View.List;
            m_results.MultiSelect = allowMultiSelect;
            m_results.SelectedIndexChanged += delegate { UpdateSelection(); };
            m_results.DoubleClick += delegate { OnResultDoubleClicked(); };
            Button find = new Button { Text = "Find", Dock = DockStyle.Top };
            find.Click += delegate { Search(m_searchText.Text); };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_results);
            Controls.Add(find);
            Controls.Add(m_searchText);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public event SearchResultDblClickedHandler SearchResultDblClicked;

        /// <summary>What the dialog searches: FileVersionExplorerObject or ItemRevisionExplorerObject.</summary>
        public Type SearchObjectType { get; set; }

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
        }

        /// <summary>Lists the latest files, or items, whose name holds the text.</summary>
        public void Search(string text)
        {
            var connection = ConnectionManager.Instance.Connection;
            var store = connection.WebServiceManager.Store;
            List<IExplorerObject> found;
            if (SearchObjectType == typeof(ItemRevisionExplorerObject))
            {
                found = store.Items.GroupBy(i => i.MasterId).Select(g => g.OrderBy(i => i.Id).Last())
                             .Where(i => Holds(i.ItemNum, text) || Holds(i.Title, text))
                             .Select(i => (IExplorerObject)new ItemRevisionExplorerObject(new ItemRevision(store, i))).ToList();
            }
            else
            {
                found = store.LatestFiles().Where(f => Holds(f.Name, text))
                             .Select(f => (IExplorerObject)new FileVersionExplorerObject(new FileVersion(store, f))).ToList();
            }
            m_results.Items.Clear();
            foreach (IExplorerObject obj in found)
            {
                m_results.Items.Add(new ListViewItem(obj.Name) { Tag = obj });
            }
            UpdateSelection();
        }

        private static bool Holds(string value, string text)
        {
            return value != null && value.IndexOf(text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void UpdateSelection()
        {
            m_selectionSet.Clear();
            foreach (ListViewItem item in m_results.SelectedItems)
            {
                m_selectionSet.Objects.Add(item.Tag);
            }
        }

        private void OnResultDoubleClicked()
        {
            SearchResultDblClickedHandler handler = SearchResultDblClicked;
            if (handler != null && m_results.SelectedItems.Count > 0)
            {
                handler(this, (IExplorerObject)m_results.SelectedItems[0].Tag);
            }
        }
    }
}
