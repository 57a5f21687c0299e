using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace ChangeOrderHost
{
    /// <summary>
    /// The main view of the explorer window: the change orders and the latest files of the server.
    /// Selecting one shows it in the preview registered for its type.
    /// </summary>
    public class ExplorerView : UserControl, IExplorerControl, ISelectionProvider
    {
        private readonly PdmStore m_store;
        private readonly ListView m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly ExplorerSelectionSet m_selection = new ExplorerSelectionSet();

        public ExplorerView(PdmStore store)
        {
            m_store = store;
            m_list.Columns.Add("Name", 160);
            m_list.Columns.Add("Title", 260);
            m_list.Columns.Add("State", 160);
            m_list.SelectedIndexChanged += delegate { OnSelectionChanged(); };
            Controls.Add(m_list);
        }

        public Control Control
        {
            get { return this; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selection; }
        }

        public ExplorerSelectionSet Selection
        {
            get { return m_selection; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return this; }
        }

        public ICustomizer Customizer
        {
            get { return null; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return null; }
        }

        /// <summary>Lists the change orders as the server has them now, then the latest files.</summary>
        public void Fill()
        {
            m_list.Items.Clear();
            foreach (ChangeOrder stored in ChangeOrderStore.For(m_store).ChangeOrders)
            {
                ChangeOrder changeOrder = ChangeOrderMgr.Instance.GetChangeOrderById(stored.Id, true);
                Add(new ChangeOrderExplorerObject(changeOrder), changeOrder.Title, changeOrder.StateDisplayName);
            }
            foreach (Autodesk.Connectivity.WebServices.File file in m_store.LatestFiles())
            {
                FileVersion version = new FileVersion(m_store, file);
                Add(new FileVersionExplorerObject(version), file.Comm, version.File.ControlledByChangeOrder ? "in a change order" : string.Empty);
            }
            OnSelectionChanged();
        }

        /// <summary>
        /// Lists the server's objects again, as the client does after a data change, and selects the
        /// object that was selected before, or else the first changed object that is listed (a
        /// change order saved under a new number).
        /// </summary>
        public void Refill(IEnumerable<IExplorerObject> changed)
        {
            IExplorerObject before = m_selection.GetSingleSelection();
            Fill();
            foreach (IExplorerObject obj in new[] { before }.Concat(changed))
            {
                SetSelection(obj, null);
                if (m_list.SelectedItems.Count > 0)
                {
                    return;
                }
            }
        }

        private void Add(IExplorerObject obj, string title, string state)
        {
            m_list.Items.Add(new ListViewItem(new[] { obj.Name, title ?? string.Empty, state ?? string.Empty }) { Tag = obj });
        }

        private void OnSelectionChanged()
        {
            m_selection.Clear();
            foreach (ListViewItem item in m_list.SelectedItems)
            {
                m_selection.Objects.Add(item.Tag);
            }
            ExplorerApp.Application.ShowPreview(m_selection.GetSingleSelection());
        }

        public void Activate(IExplorerObject activatedObject)
        {
        }

        public void Deactivate()
        {
        }

        void IExplorerControl.Refresh()
        {
            Fill();
        }

        /// <summary>Selects the row of the object with the same name, as navigation does.</summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            m_list.SelectedItems.Clear();
            foreach (ListViewItem item in m_list.Items)
            {
                item.Selected = selection != null && item.Tag.GetType() == selection.GetType() && ((IExplorerObject)item.Tag).Name == selection.Name;
            }
            if (callback != null)
            {
                callback(m_list.SelectedItems.Count > 0);
            }
        }
    }
}
