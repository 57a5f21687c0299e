/*
 * Shows, as an explorer tab page, the item revisions associated with a viewed file version, either
 * linked to the file or holding it as an attachment, in a grid. ViewFile finds the file version in
 * an explorer object and calls Populate, which asks the item service for both lists and merges
 * them by item master id into m_masterIdToItemRevs and the grid. While active, the control listens
 * to application data changes and reloads when a change touches the shown file or any listed item.
 * Double-click runs the default command of the "CO.FileAssociatedItemsContextMenu" menu and
 * right-click opens that menu; in both cases the control is registered with the active control
 * manager while the command or menu is in use. The IViewFileHandler.Visible check decides whether
 * the tab is offered for a given object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using ADMFrame = Autodesk.DataManagement.Client.Framework;
using DevExpress.XtraGrid;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class FileAssociatedItemsControl : Connectivity.Explorer.Document.TabPageControl,
        ActiveControlObject, Connectivity.Explorer.Document.IViewFileHandler,
        Connectivity.Explorer.Document.INavigateObjectHandler
    {
        /// <summary>
        /// Name passed to the GridDriver for this grid.
        /// </summary>
        public const string SERVICE_NAME = "File Associated Items Grid";

        private GridDriver m_gridDriver;
        private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
        /// <summary>
        /// Item master id to the revision shown for it; used to merge the two lists without
        /// duplicates and to match data-change updates against the grid's items.
        /// </summary>
        private Dictionary<long, ItemRevision> m_masterIdToItemRevs = new Dictionary<long, ItemRevision>();
        private ComponentMode m_mode;
        /// <summary>
        /// Guards Activate so the DataChange handler is subscribed only once.
        /// </summary>
        private bool m_isActived;
        /// <summary>
        /// Last answer of the Visible check; it starts as true and is returned unchanged for
        /// objects with no file version.
        /// </summary>
        private bool m_visible = true;
        /// <summary>
        /// File version last given to Populate; DataChange compares updates against its master id
        /// and reloads it.
        /// </summary>
        private FileVersion m_currentFileVersion;

        public FileAssociatedItemsControl()
        {
            InitializeComponent();

            m_gridDriver = new GridDriver(m_gridControl, SERVICE_NAME);
            // Selection set entries default to item revisions, matching the rows the grid holds.
            m_selectionSet.DefaultType = typeof(ItemRevisionExplorerObject);

            m_gridControl.Tag = m_gridDriver;
            m_gridDriver.SelectionSet = m_selectionSet;
            // Explorer object menus and the double-click default command are turned off in the
            // grid driver because this control shows its own context menu and runs its own
            // double-click command.
            m_gridDriver.EnableExplorerObjectMenus = false;
            m_gridDriver.ExecuteDefaultCommandOnDblClk = false;
            m_gridDriver.EmptyGridMessage = Resource.fileAssocItemsEmptyGridMessage;

            // The message bar is shown only when Populate meets the handled service error.
            m_messageBar.Hide();

            m_gridView.MouseUp += new MouseEventHandler(m_gridView_MouseUp);
            m_gridView.DoubleClick += new EventHandler(m_gridView_DoubleClick);
        }

        public ComponentMode Mode
        {
            get
            {
                return m_mode;
            }

            // The docked properties grid follows the grid selection only in preview mode and never
            // in the designer.
            set
            {
                m_mode = value;
                m_gridDriver.UpdateDockedPropertiesGrid = !DesignMode && 
                    m_mode == ComponentMode.PREVIEW_MODE;
            }
        }

        override public string Label
        {
            get
            {
                return Resource.fileAssociatedItemsTabTitle;
            }
        }

        override public string HelpContext
        {
            get
            {
                return string.Empty;
            }
        }

        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                return m_selectionSet;
            }
        }

        public ICustomizer Customizer
        {
            get
            {
                if (m_gridDriver != null)
                    return m_gridDriver.Customizer;

                return null;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                if (m_gridDriver != null)
                    return m_gridDriver.DefaultProviderSet;

                return null;
            }
        }

        /// <summary>
        /// Rebuilds the grid for a file version: linked revisions come first, then attachment
        /// revisions whose master id is not already present. Example: linked masters 5 and 7 plus
        /// attachment masters 7 and 9 give rows 5, 7, 9, with the second 7 dropped. A null version
        /// empties the grid.
        /// </summary>
        private void Populate(FileVersion fileVersion)
        {
            try
            {
                // The map is cleared first so masters from the previously shown file do not block
                // this file's attachments or trigger reloads.
                m_masterIdToItemRevs.Clear();

                List<ItemRevisionExplorerObject> items;

                if (fileVersion != null)
                {
                    m_currentFileVersion = fileVersion;
                    List<ItemRevision> itemRevs = new List<ItemRevision>();

                    List<ItemRevision> fileLinkedItemRevs = ItemServices.Instance.GetItemRevisionsByFileId(
                        ConnectionManager.Instance.Connection, fileVersion.VersionId);

                    foreach (ItemRevision itemRev in fileLinkedItemRevs)
                    {
                        m_masterIdToItemRevs[itemRev.MasterId] = itemRev;
                        itemRevs.Add(itemRev);
                    }

                    List<ItemRevision> attachmentItemRevs = ItemServices.Instance.GetItemRevisionsByAttachmentId(
                        ConnectionManager.Instance.Connection, fileVersion.VersionId);

                    foreach (ItemRevision itemRev in attachmentItemRevs)
                    {
                        if (!m_masterIdToItemRevs.ContainsKey(itemRev.MasterId))
                        {
                            m_masterIdToItemRevs[itemRev.MasterId] = itemRev;
                            itemRevs.Add(itemRev);
                        }
                    }

                    items = ItemRevisionExplorerObject.ToExplorer(itemRevs);
                }
                else
                {
                    items = new List<ItemRevisionExplorerObject>();
                }

                // The grid context is set to the cached property provider for item revisions
                // before rows are added and Apply is called.
                PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));
                m_gridDriver.SetContext(provider, null, true);
                m_gridDriver.AddObjects(items);
                m_gridDriver.Apply();
            }
            catch (Exception e)
            {
                // The error whose parsed code is "303" is shown inline in the message bar; every
                // other error opens an error dialog, and the grid keeps whatever was already
                // applied.
                if (ADMFrame.Library.ExceptionParser.GetErrorCode(e) == "303")
                {
                    m_messageBar.Message = ADMFrame.Library.ExceptionParser.GetMessage(e);
                    m_messageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.FILE_NEW_VERSION_16X);
                    m_messageBar.Show();
                }
                else
                {
                    ADMFrame.Forms.Library.ShowError(e);
                }
            }
        }

        /// <summary>
        /// Reloads the current file when any update is a file or file version with the same master
        /// id as the shown file, or an item revision or item object whose master id is listed. The
        /// loop stops at the first match.
        /// </summary>
        private void Application_DataChange(object sender, DataChangeEventArgs e)
        {
            bool show = false;

            foreach (ExplorerChangeList.UpdateContext update in e.ChangeList.Updates)
            {
                FileVersion currentFileVersion = null;
                if (update.Object is Explorer.Document.FileExplorerObject)
                {
                    currentFileVersion = ((Explorer.Document.FileExplorerObject)update.Object).File.FileVersion;
                }
                else if (update.Object is Explorer.Document.FileVersionExplorerObject)
                {
                    currentFileVersion = ((Explorer.Document.FileVersionExplorerObject)update.Object).FileVersion;
                }

                if (currentFileVersion != null && m_currentFileVersion != null 
                    && currentFileVersion.MasterId == m_currentFileVersion.MasterId)
                {
                    show = true;
                    break;
                }

                ItemRevision itemRev = null;
                if (update.Object is ItemRevisionExplorerObject)
                {
                    itemRev = ((ItemRevisionExplorerObject)update.Object).ItemRevision;
                }
                else if (update.Object is ItemUIObject)
                {
                    // An item object may carry no revision; it is then only checked against the
                    // file rule.
                    var itemRevEO = ((ItemUIObject)update.Object).ItemRevision;

                    if (itemRevEO != null)
                        itemRev = itemRevEO.ItemRevision;
                }

                if (itemRev != null && m_masterIdToItemRevs.ContainsKey(itemRev.MasterId))
                {
                    show = true;
                    break;
                }
            }

            if (show && m_currentFileVersion != null)
            {
                // The file is wrapped in a new FileExplorerObject, so ViewFile takes its version
                // from the file object and hides the message bar before Populate.
                ViewFile(new Connectivity.Explorer.Document.FileExplorerObject(m_currentFileVersion.File));
            }
        }

        /// <summary>
        /// Runs the menu's default command for a left double-click on a data row. The event args
        /// are only used when they are mouse args with a position.
        /// </summary>
        private void m_gridView_DoubleClick(object sender, EventArgs e)
        {
            System.Windows.Forms.MouseEventArgs mouseEvtArgs = e as System.Windows.Forms.MouseEventArgs;
            if (mouseEvtArgs == null)
            {
                return;
            }

            if (mouseEvtArgs.Button != MouseButtons.Left)
            {
                return;
            }

            Point clientPoint = new Point(mouseEvtArgs.X, mouseEvtArgs.Y);
            GridHitInfo hitInfo = m_gridView.CalcHitInfo(clientPoint);

            // Negative row handles, including int.MinValue, are not data rows, so clicks on them
            // do nothing.
            if (!hitInfo.InRow || hitInfo.RowHandle < 0 || hitInfo.RowHandle == int.MinValue)
            {
                return;
            }
            
            using (ExplorerContextMenu contentMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "CO.FileAssociatedItemsContextMenu"))
            {
                try 
                {
                    // The control is registered only while the command runs; finally removes it
                    // even when the command throws.
                    ExplorerApp.Application.ActiveControlManager.AddControl(this);

                    ExplorerCommand cmd = contentMenu.GetDefaultCommand();
                    if (cmd != null)
                    {
                        cmd.Execute();
                    }
                }
                finally
                {
                    ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
                }
            }
        }

        /// <summary>
        /// On a right-click over a row the grid gets focus and the clicked row is selected before
        /// the menu opens, so the selection set reflects the clicked row.
        /// </summary>
        private void m_gridView_MouseUp(object sender, MouseEventArgs e)
        {
            Point clientPoint = new Point(e.X, e.Y);
            GridHitInfo hitInfo = m_gridView.CalcHitInfo(clientPoint);
            if (e.Button == MouseButtons.Right && hitInfo.InRow)
            {
                m_gridControl.Focus();

                m_gridView.SelectRow(hitInfo.RowHandle);

                ItemRevisionExplorerObject eo = m_gridDriver.GetRowExplorerObject(hitInfo.RowHandle) as ItemRevisionExplorerObject;

                if (eo != null)
                {
                    using (ExplorerContextMenu contentMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "CO.FileAssociatedItemsContextMenu"))
                    {
                        // Registration is undone in OnContextMenuCloseUp, which runs when the menu
                        // closes.
                        ExplorerApp.Application.ActiveControlManager.AddControl(this);
                        contentMenu.CloseUp += new EventHandler(OnContextMenuCloseUp);
                        contentMenu.ShowPopup(Cursor.Position, m_selectionSet, eo);
                    }
                }
            }
        }

        private void OnContextMenuCloseUp(object sender, EventArgs e)
        {
            ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
        }

        /// <summary>
        /// Hides any earlier service message, then fills the grid from the object's file version;
        /// other object types give an empty grid.
        /// </summary>
        public void ViewFile(Connectivity.Explorer.Framework.IExplorerObject explorerObj)
        {
            if (m_messageBar.Visible)
            {
                m_messageBar.Hide();
            }

            var fileVersion = GetFileVersion(explorerObj);

            Populate(fileVersion);
        }

        public void Activate()
        {
            if (!m_isActived)
            {
                ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(Application_DataChange);
                m_isActived = true;
            }
        }

        /// <summary>
        /// Removes the handler (delegates with the same target and method compare equal), empties
        /// the grid and drops the remembered file and master ids so a later ViewFile starts fresh.
        /// </summary>
        public void Deactivate()
        {
            ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(Application_DataChange);
            m_gridDriver.ClearObjects();
            m_isActived = false;
            m_currentFileVersion = null;
            m_masterIdToItemRevs.Clear();
        }

        /// <summary>
        /// When items are enabled in the enablement cache the tab is always offered. Otherwise it
        /// is offered only if the file version has linked or attachment item revisions; any service
        /// exception hides it, and objects without a file version get the previous answer.
        /// </summary>
        bool Connectivity.Explorer.Document.IViewFileHandler.Visible(Connectivity.Explorer.Framework.IExplorerObject explorerObj)
        {
            if (Explorer.Document.ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                m_visible = true;
            }
            else
            {
                var fileVersion = GetFileVersion(explorerObj);

                if (fileVersion != null)
                {
                    try
                    {
                        List<ItemRevision> itemRevs = ItemServices.Instance.GetItemRevisionsByFileId(
                            ConnectionManager.Instance.Connection, fileVersion.VersionId);

                        if (itemRevs != null && itemRevs.Count > 0)
                        {
                            m_visible = true;
                        }
                        else
                        {
                            List<ItemRevision> attachmentItemRevs = ItemServices.Instance.GetItemRevisionsByAttachmentId(
                                ConnectionManager.Instance.Connection, fileVersion.VersionId);

                            if (attachmentItemRevs != null && attachmentItemRevs.Count > 0)
                            {
                                m_visible = true;
                            }
                            else
                            {
                                m_visible = false;
                            }
                        }
                    }
                    catch
                    {
                        m_visible = false;
                    }
                }
            }

            return m_visible;
        }

        /// <summary>
        /// Accepts a file or file version explorer object; any other type, or null, gives null.
        /// </summary>
        private static FileVersion GetFileVersion(IExplorerObject explorerObj)
        {
            FileVersion fileVersion = null;

            if (explorerObj is Connectivity.Explorer.Document.FileExplorerObject)
            {
                fileVersion = ((Connectivity.Explorer.Document.FileExplorerObject)explorerObj).File.FileVersion;
            }
            else if (explorerObj is Connectivity.Explorer.Document.FileVersionExplorerObject)
            {
                fileVersion = ((Connectivity.Explorer.Document.FileVersionExplorerObject)explorerObj).FileVersion;
            }

            return fileVersion;
        }

        /// <summary>
        /// Selects the row for the given object through the grid driver; null is ignored.
        /// </summary>
        public void NavigateObject(Connectivity.Explorer.Framework.IExplorerObject explorerObj)
        {
            if (explorerObj == null)
            {
                return;
            }
            m_gridDriver.SetSelection(explorerObj, null);
        }
    }
}
