/*
 * Shows one change order in a tab control with six fixed tabs (general, records, comments, files,
 * routing, status), plus extension tabs that are added at load from registered tab descriptions.
 * Assigning ChangeOrder clears the child controls and copies the id lists, routing, workflow and
 * activities from the latest server copy. It then calls Populate, which enables or disables
 * editors according to the mode and fills only the selected tab; other tabs fill when they are
 * first selected, tracked by per-tab flags that Refresh, Populate and Deactivate reset. The files
 * tab merges the files of associated items, associated files and manually attached files. Attach,
 * detach and markup events from the file attachment control keep four pending lists (new, pinned,
 * markup, detached) in step, while Save, IsDirty and COHasSaved pass through to the child
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;

using Autodesk.DataManagement.Client.Framework.Forms.Services;
using Autodesk.DataManagement.Client.Framework.Forms;

using CONWSDL = Autodesk.Connectivity.WebServices;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Connectivity.Common.Utils;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

using CODocumentObjects = Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{  
    /// <summary>
    /// Hosts the change order child controls and serves as the explorer's control for a change
    /// order object, routing interface calls such as Customizer, CommandProviders, SelectionSet and
    /// HelpContext to whichever tab is selected.
    /// </summary>
    public class COPreviewTabControl : UserControl, IExplorerControl, IExplorerControlHelpContextProvider
    {
        private System.Windows.Forms.TabPage m_generalPage;
        private System.Windows.Forms.TabPage m_commentsPage;       
        private System.Windows.Forms.TabPage m_statusPage;

        private System.Windows.Forms.TabPage m_filesTabPage;

        private System.Windows.Forms.TabControl m_tabControl;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Number of tabs created in InitializeComponent, at indexes 0 to 5; extension tabs follow
        /// from index 6, so PopulateVisibleTab maps tab index 7 to extension entry 1.
        /// </summary>
        const int PRE_DEFINED_TAB_COUNT = 6;
        /// <summary>
        /// One flag per fixed tab, set once PopulateVisibleTab has filled that tab; extension tabs
        /// have no flag and are filled again on every selection.
        /// </summary>
        bool[] m_bIsTabInitialized = new bool[PRE_DEFINED_TAB_COUNT];
        /// <summary>
        /// Data manager for routings, members and syncing; Deactivate sets it to null, and
        /// ExplorerDataModel, the ChangeOrder setter and the routing loaders fetch a replacement on
        /// their next use.
        /// </summary>
        ChangeOrderMgr m_CODataMgr = new ChangeOrderMgr();
        ComponentMode m_mode = ComponentMode.PREVIEW_MODE;
        /// <summary>
        /// Cache of the order's item revisions, reused by GetAllShowedFileAndPins while every entry
        /// still matches an iteration id of the order; the files tab clears it after each fill.
        /// </summary>
        List<ItemRevision> m_associatedItems = new List<ItemRevision>();
        /// <summary>
        /// Cache of the order's associated file versions, kept under the same rules as
        /// m_associatedItems but checked against FileVersionIds.
        /// </summary>
        List<FileVersion> m_associatedFiles = new List<FileVersion>();
        ChangeOrder m_changeOrder;
        /// <summary>
        /// Copy returned by SyncToLatest; only its lists, routing, workflow and activities are
        /// copied onto m_changeOrder, which stays the object the caller passed.
        /// </summary>
        ChangeOrder m_latestChangeOrder;
        /// <summary>
        /// Files that come from associated items, keyed by file master id and rebuilt on each
        /// merge; the detach handler refuses any master id found here.
        /// </summary>
        Dictionary<long, List<FileAssociateOfCO>> m_fileListOfAllItems = new Dictionary<long, List<FileAssociateOfCO>>();
        /// <summary>
        /// Files that come from associated file versions, keyed by master id; a file found here
        /// also cannot be detached and is not reported as newly added when attached.
        /// </summary>
        Dictionary<long, List<FileAssociateOfCO>> m_fileListOfAllAssociatedFiles = new Dictionary<long, List<FileAssociateOfCO>>(); 
        /// <summary>
        /// Files attached in this session and not yet saved; Refresh clears it, and
        /// GetManuallyAttachedFiles adds it on top of the server's attachments.
        /// </summary>
        List<FileVersionAndPin> m_newAttachedFileList = new List<FileVersionAndPin>();
        /// <summary>
        /// Full list of manually attached files as shown, rebuilt by GetManuallyAttachedFiles and
        /// then edited in place by the attach, markup and detach handlers.
        /// </summary>
        List<FileVersionAndPin> m_pinnedFileList = new List<FileVersionAndPin>();
        /// <summary>
        /// Markup files created in this session; Refresh clears it, and it is added to the
        /// attachment list the same way as new attachments.
        /// </summary>
        List<FileVersionAndPin> m_markupFileList = new List<FileVersionAndPin>();
        /// <summary>
        /// Files detached in this session; GetManuallyAttachedFiles removes every version of their
        /// master ids, and a later attach or markup of the same master id takes the entry out
        /// again.
        /// </summary>
        List<FileVersionAndPin> m_detachedFileList = new List<FileVersionAndPin>();


        /// <summary>
        /// One command provider set per tab that exists when the constructor runs; extension tabs
        /// are added later and get no entry.
        /// </summary>
        protected CommandProviderSet[] m_commandProviders;

        /// <summary>
        /// Used both as the preferences section for the remembered tab and as the service name
        /// given to the file attachment control.
        /// </summary>
        const string CO_PREVIEW = "CO Preview";

        private COGeneralControl m_GeneralControl;
        private System.Windows.Forms.TabPage m_routingPage;
        private CORoutingControl m_RoutingControl;
        private COCommentsControl m_coCommentsControl;
        private COStatusControl m_coStatusControl;
        private MsgFileAttachmentControl m_msgFileAttachmentControl;

        public COPreviewTabControl()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Decorates the TabControl via a TabDecorator
            TabDecorator tabDecorator = new TabDecorator(m_tabControl);

            // Sets up the command provider set array
            m_commandProviders = new CommandProviderSet[m_tabControl.TabCount];
            // TabCount here is the six designer tabs only, because extension tabs are created in
            // the Load handler.
            for (int i = 0; i < m_tabControl.TabCount; i++)
            {
                m_commandProviders[i] = new CommandProviderSet();
            }

            // Lets changes made on the records tab rebuild the file list through
            // AssociatedItemsControl_OnRecordsChanged.
            m_coRecordsTabControlPage.OnRecordsChanged += new CORecordsTabControl.RecordsChangedDelegate(AssociatedItemsControl_OnRecordsChanged);
            // The attach and detach handlers return the files they accept, so the file control can
            // tell which of the requested files took effect.
            m_msgFileAttachmentControl.FileAndViewControl.FileAttachmentControl.OnAttachedFiles += new Connectivity.Explorer.Document.FileAttachmentControl.SendNewAttachedFiles(FileAttachmentControl_OnAttachedFiles);
            m_msgFileAttachmentControl.FileAndViewControl.FileAttachmentControl.OnDetachedFiles += new FileAttachmentControl.SendNewDetachedFiles(FileAttachmentControl_OnDetachedFiles);
            // Tab pages inside the file view are created on demand, so markup and update-view
            // hooks can only be attached when this event reports a new page.
            m_msgFileAttachmentControl.FileAndViewControl.OnTabPageControlCreated += new EventHandler<Connectivity.Explorer.Document.TabPageControlCreatedEventAgrs>(FileAndViewControl_OnTabPageControlCreated);
            m_msgFileAttachmentControl.EnableFileAssociatedItems();
            m_msgFileAttachmentControl.ServiceName = CO_PREVIEW;
            // Only logs timing; filling the tab is driven by SelectedIndexChanged, which the Load
            // handler subscribes.
            m_tabControl.Selected += new TabControlEventHandler(COTabControl_Tab_Selected);
        }

        /// <summary>
        /// Writes a performance log entry when a tab is selected, with no other effect.
        /// </summary>
        void COTabControl_Tab_Selected(object sender, TabControlEventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("COTabControl_Tab_Selected");
        }

        /// <summary>
        /// Interface implementations   
        /// </summary>
        #region IExplorerControl Implementation

        /// <summary>
        /// Returns the actually UI element 
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Called when object becomes active, interested in Explorer commands 
        /// </summary>
        /// <param name="activatedObject">The active object</param>
        public void Activate(IExplorerObject activatedObject)
        {
            // The as-cast gives null for any other object type; the ChangeOrder setter then clears
            // and reloads every view.
            ChangeOrderExplorerObject changeOrderExpObj = activatedObject as ChangeOrderExplorerObject;
            ChangeOrder = changeOrderExpObj.ChangeOrder;
        }

        /// <summary>
        /// Called when the control is deactivated.   
        /// </summary>
        public void Deactivate()
        {
            // Drops the data manager so a later activation fetches it again from the explorer or
            // the singleton.
            m_CODataMgr = null;
            
            // Marks every fixed tab as stale so the next Populate or tab selection reloads it from
            // the server.
            for (int i = 0; i < PRE_DEFINED_TAB_COUNT; i++)
            {
                m_bIsTabInitialized[i] = false;
            }

            m_coRecordsTabControlPage.Deactivate();
            m_msgFileAttachmentControl.Deactivate();
        }

        /// <summary>
        /// Discards the pending file changes and reloads the visible tab.   
        /// </summary>
        void IExplorerControl.Refresh()
        {
            // Discards unsaved new, detached and markup entries; the pinned list is not cleared
            // here but is rebuilt from the server's attachments the next time the files tab fills.
            m_newAttachedFileList.Clear();
            m_detachedFileList.Clear();
            m_markupFileList.Clear();
            for (int i = 0; i < PRE_DEFINED_TAB_COUNT; i++)
            {
                m_bIsTabInitialized[i] = false;
            }
            
            // Takes the records tab's current item list so the files tab can reuse it instead of
            // fetching each item again.
            m_associatedItems = m_coRecordsTabControlPage.ItemRevList;

            // Only the selected tab is reloaded now; the others reload when selected because their
            // flags were reset.
            PopulateVisibleTab(m_tabControl.SelectedIndex);
        }

        /// <summary>
        /// The selection of the records tab when it is the visible tab.   
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                // The selection is read from this instance, so that inside the change order
                // dialog it is the dialog's records tab and not the explorer's preview.
                ContainerControl container = this.VisibleControl;

                // Only the records tab has a selection; every other tab, including extension tabs,
                // yields null.
                if (container is CORecordsTabControl)
                {
                    return ((CORecordsTabControl)container).SelectionSet;
                }

                return null;
            }
        }

        /// <summary>
        /// Set the given selection in the preview to show this selection.   
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            // Reports false to the caller, because this preview cannot move its display to an
            // arbitrary object.
            if (callback != null)
            {
                callback.Invoke(false);
            }
        }

        /// <summary>
        /// Used to process selections
        /// </summary>
        public ISelectionProvider SelectionProvider
        {
            get
            {
                // There's no need for this in this context
                return null;
            }
        }

        /// <summary>
        /// The customizer for the active tabpage
        /// </summary>
        public ICustomizer Customizer
        {
            get 
            {
                // Tab indexes follow the page order set in InitializeComponent; general, routing,
                // status and extension tabs return a null customizer.
                int index = m_tabControl.SelectedIndex;
                ICustomizer customizer = null;
                switch (index)
                {
                    case 0:	// general tab
                        break;
                    case 1:
                        customizer = m_coRecordsTabControlPage.Customizer;
                        break;
                    case 2: // comments
                        customizer = m_coCommentsControl.Customizer;
                        break;
                    case 3:
                        customizer = m_msgFileAttachmentControl.Customizer;
                        break;
                    case 4:
                        break;
                }

                return customizer;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get 
            {
                // The files tab offers its commands only while the file attachment control has
                // focus, so that other commands are not hijacked when focus is elsewhere on the
                // page.
                switch (m_tabControl.SelectedIndex)
                {
                    case 1:
                        return m_coRecordsTabControlPage.CommandProviders;
                    case 2:
                        return m_coCommentsControl.DefaultProviderSet;
                    case 3:
                        if (m_msgFileAttachmentControl.Focused)
                            return m_msgFileAttachmentControl.DefaultProviderSet;
                        else
                            return null;
                    default:
                        return null;
                }
            }
        } 

        #endregion

        #region IExplorerDataProvider Implementation

        public IExplorerDataModel ExplorerDataModel
        {
            get 
            {
                // Lazily looks for a ChangeOrderMgr model on the explorer's view control and
                // otherwise creates a new manager, so callers never receive null.
                if (m_CODataMgr == null)
                {
                    IExplorerDataProvider explorerViewControl = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;
                
                    m_CODataMgr = explorerViewControl != null ?
                                  explorerViewControl.DataModel(typeof(ChangeOrderMgr)) as ChangeOrderMgr :
                                  null;

                    if (m_CODataMgr == null)
                    {
                        m_CODataMgr = new ChangeOrderMgr();
                    }
                }

                return m_CODataMgr;
            }
            // The cast throws InvalidCastException for a model of any other type.
            set { m_CODataMgr = (ChangeOrderMgr)value; }
        }
        #endregion // IExplorerDataProvider Implementation

        /// <summary>
        /// Applies mode-dependent edit permissions, resets the per-tab flags and fills the selected
        /// tab; the ChangeOrder setter calls it, so m_changeOrder must already be assigned.
        /// </summary>
        public void Populate()
        {
            // New, edit and respond modes set editor permissions from the order's state in
            // ProcessActivities.
            if (ComponentMode.NEW_MODE == m_mode || ComponentMode.EDIT_MODE == m_mode || ComponentMode.RESPOND_MODE == m_mode) 
            {
                ProcessActivities();
            }

            // Comments can be added and edited in these modes unless the order is in the Cancelled
            // or Closed state, compared by exact state name.
            if (ComponentMode.ADD_COMMENT_MODE == m_mode || ComponentMode.EDIT_MODE == m_mode || ComponentMode.NEW_MODE == m_mode )
            {
                if (m_changeOrder.StateName != "Cancelled" && m_changeOrder.StateName!= "Closed")
                {
                    m_coCommentsControl.EnableAddButton(true);
                    m_coCommentsControl.EnableCommentsEdit(true);
                }
                else
                {
                    m_coCommentsControl.EnableAddButton(false);
                    m_coCommentsControl.EnableCommentsEdit(false);
                }
            }
            else if ( ComponentMode.MARKUP_MODE == m_mode )
            {
                // Markup mode allows markups on open orders but always turns off adding files and
                // pinning, whatever the state.
                if (m_changeOrder.StateName != "Cancelled" && m_changeOrder.StateName != "Closed")
                {
                    m_msgFileAttachmentControl.EnableMarkup(true);
                }
                else
                {
                    m_msgFileAttachmentControl.EnableMarkup(false);
                }
                m_msgFileAttachmentControl.EnableAddFilesAndPinning(false, false, false);
            }

            // Invalidate all the cached data on TabControls
            for (int i = 0; i < PRE_DEFINED_TAB_COUNT; i++)
            {
                m_bIsTabInitialized[i] = false;
            }

            // Only the selected tab is filled now; the rest wait until they are selected.
            PopulateVisibleTab(m_tabControl.SelectedIndex);
        }

        /// <summary>
        /// Populates the Change Order preview
        /// </summary>
        public ChangeOrder ChangeOrder
        {
            get { return m_changeOrder; }
            set
            {
                // Child controls are cleared first so nothing from the previous order remains
                // visible while the new one loads.
                Clear();

                m_changeOrder = value;
                // An id of 0 skips the server sync, so an unsaved order keeps the lists it was
                // given.
                if (m_changeOrder != null && m_changeOrder.Id != 0)
                {
                    if (m_CODataMgr == null)
                    {
                        m_CODataMgr = ChangeOrderMgr.Instance;
                    }
                    // The sync result supplies current ids and routing, which the files, records
                    // and routing tabs read from m_changeOrder.
                    m_latestChangeOrder = m_CODataMgr.SyncToLatest(m_changeOrder);

                    m_changeOrder.AssociatedItemMasterIds = m_latestChangeOrder.AssociatedItemMasterIds;
                    m_changeOrder.AssociatedFileMasterIds = m_latestChangeOrder.AssociatedFileMasterIds;
                    m_changeOrder.AttachedFileMasterIds = m_latestChangeOrder.AttachedFileMasterIds;
                    m_changeOrder.AttachedFileVersionIds = m_latestChangeOrder.AttachedFileVersionIds;
                    m_changeOrder.ItemIterationIds = m_latestChangeOrder.ItemIterationIds;
                    m_changeOrder.FileVersionIds = m_latestChangeOrder.FileVersionIds;
                    m_changeOrder.PropertyItems = m_latestChangeOrder.PropertyItems;
                    m_changeOrder.Routing = m_latestChangeOrder.Routing;
                    m_changeOrder.ForumId = m_latestChangeOrder.ForumId;
                    m_changeOrder.Workflow = m_latestChangeOrder.Workflow;
                    m_changeOrder.Activities = m_latestChangeOrder.Activities;
                }

                // The file control needs the order before Populate, because the files tab reads it
                // while filling.
                this.m_msgFileAttachmentControl.CurrentCO = m_changeOrder;
                this.Populate();
            }
        }

        public COGeneralControl GeneralControl { get { return m_GeneralControl; } }

        public COCommentsControl CommentsControl { get { return this.m_coCommentsControl; } }

        /// <summary>
        /// Gets the records tab control.
        /// </summary>
        public CORecordsTabControl RecordsTabControl { get { return m_coRecordsTabControlPage; } }

        /// <summary>
        /// Saves the state of sorting and grouping for all grid controls.
        /// </summary>
        public void SaveSyncPreferences()
        {
            // Persists grid sort and grouping state for the comments, files and records grids; the
            // general, routing and status tabs have no customizer here.
            ICustomizer customizer = m_coCommentsControl.Customizer;
            if (customizer != null)
            {
                customizer.SyncGridStates();
            }

            customizer = m_msgFileAttachmentControl.Customizer;
            if (customizer != null)
            {
                customizer.SyncGridStates();
            }

            customizer = m_coRecordsTabControlPage.Customizer;
            if (customizer != null)
            {
                customizer.SyncGridStates();
            }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                // Child modes are updated on every assignment, but the tab switch happens only
                // when the mode actually changes.
                ComponentMode oldmode = m_mode;
                m_mode = value;
                m_RoutingControl.Mode = m_mode;
                m_coCommentsControl.Mode = m_mode;
                m_GeneralControl.Mode = m_mode;
                if (oldmode != m_mode)
                {
                    if (ComponentMode.PREVIEW_MODE == m_mode)
                    {
                        // Restores the tab stored by m_tabControl_SelectedIndexChanged; the
                        // default of -1, or an index at or beyond the current page count, leaves
                        // the selection as it is.
                        int activeTab = AppPreferences.Get(CO_PREVIEW, ACTIVE_TAB, -1);
                        if (activeTab >= 0 && activeTab > -1 && activeTab < m_tabControl.TabPages.Count)
                        {
                            m_tabControl.SelectedIndex = activeTab;
                        }
                    }
                    else if (ComponentMode.MARKUP_MODE == m_mode)
                    {
                        // Markup mode jumps to the files tab and add-comment mode to the comments
                        // tab; once Load has subscribed SelectedIndexChanged, changing the index
                        // also fills that tab.
                        m_tabControl.SelectedIndex = (int)COTabIndex.FilesTab;
                    }
                    else if (ComponentMode.ADD_COMMENT_MODE == m_mode)
                    {
                        m_tabControl.SelectedIndex = (int)COTabIndex.CommentsTab;
                    }
                }
            }
        }
        public System.Windows.Forms.ContainerControl VisibleControl
        {
            get
            {
                // Returns the child control of a fixed tab; extension tabs give null, so
                // SelectionSet is null there too.
                switch (m_tabControl.SelectedIndex)
                {
                    case 0:    // general tab
                        return m_GeneralControl;
                    case 1:
                        return m_coRecordsTabControlPage;
                    case 2:
                        return m_coCommentsControl;
                    case 3:
                        return m_msgFileAttachmentControl;
                    case 4:
                        return m_RoutingControl;
                    case 5:
                        return m_coStatusControl; 
                }

                return null;
            }
        }

        public MsgFileAttachmentControl FilesControl
        {
            get
            {
                return m_msgFileAttachmentControl;
            }
        }

        public CORoutingControl RoutingControl { get { return m_RoutingControl; } }

        /// <summary>
        /// Returns the current pinned list object; GetAllShowedFileAndPins assigns a new list, so a
        /// reference held by a caller stops tracking changes after the next rebuild.
        /// </summary>
        public List<FileVersionAndPin> ManuallyAttachedFiles
        {
            get {return m_pinnedFileList;}
        }

        public bool IsDirty()
        {
            // The non-short-circuit | makes every child's IsDirty run, even after one has already
            // returned true.
            return m_GeneralControl.IsDirty() | 
                   m_coRecordsTabControlPage.IsDirty() |
                   m_RoutingControl.IsDirty() |
                   m_coCommentsControl.IsDirty |
                   m_msgFileAttachmentControl.IsDirty();
        }

        public bool FileCloaked()
        {
            // m_fileCloaked is set during the merge when a manual attachment is cloaked; the file
            // control reports its own cloaked state.
            return m_fileCloaked || m_msgFileAttachmentControl.FileCloaked();
        }

        public void ClearDirty()
        {
            // Only the file attachment control's dirty state is reset; COHasSaved resets all the
            // children.
            m_msgFileAttachmentControl.ClearDirty();  
        }

        public void Save()
        {
            // Files are saved in every mode, routing only in edit mode and only after the file
            // save.
            m_msgFileAttachmentControl.Save();
            if (ComponentMode.EDIT_MODE == m_mode)
            {
                m_RoutingControl.Save(m_changeOrder);
            }
        }

        public Dictionary<string, object> GetItemRelatedUDPHash()
        {
            // Property values the records tab has changed, keyed by property name.
            return m_coRecordsTabControlPage.UpdatedPropertyHash;
        }

        /// <summary>
        /// Sets which editors are enabled: an order with a null state name gets every editor, while
        /// any other order starts fully locked and edit mode then reopens parts of it.
        /// </summary>
        public void ProcessActivities()
        {
            if (m_changeOrder.StateName == null)
            {
                // An order without a state gets default values and may change its number,
                // attributes, dates, properties, files, markups and routing.
                m_GeneralControl.InitializeDefaultData();
                m_GeneralControl.EnableNumberChange(true);
                m_GeneralControl.EnableCoreAttributesEdit(true);
                m_GeneralControl.EnableDateModification( true );
                m_GeneralControl.EnableUDPEdit(true);                
                m_msgFileAttachmentControl.EnableAddFilesAndPinning(true, false, false);
                m_msgFileAttachmentControl.EnableMarkup(true);
                m_RoutingControl.EnableSelectRouting(true);
            }
            else
            {
                // Locks everything first so that each mode except edit leaves a stateful order
                // read-only.
                m_GeneralControl.EnableCoreAttributesEdit(false);
                m_GeneralControl.EnableDateModification(false);
                m_GeneralControl.EnableUDPEdit(false);
                m_coCommentsControl.EnableCommentsEdit(false);                
                m_msgFileAttachmentControl.EnableAddFilesAndPinning(false, false, false);
                m_msgFileAttachmentControl.EnableMarkup(false);
                m_RoutingControl.EnableSelectRouting(false);
                if (ComponentMode.EDIT_MODE == m_mode)
                {
                    m_GeneralControl.EnableCoreAttributesEdit(true);
                    // Dates stay editable only in the Open or Create state; in any later state
                    // they remain locked even in edit mode.
                    if (this.m_changeOrder.StateName == "Open" || this.m_changeOrder.StateName == "Create")
                    {
                        m_GeneralControl.EnableDateModification( true );
                    }
                    m_GeneralControl.EnableUDPEdit(true);
                    m_msgFileAttachmentControl.EnableAddFilesAndPinning(true, false, false);
                    m_msgFileAttachmentControl.EnableMarkup(true);
                    
                    // Comments are editable in edit mode unless the order is Cancelled or Closed.
                    if (m_changeOrder.StateName != "Cancelled" && m_changeOrder.StateName!= "Closed")
                    {
                        m_coCommentsControl.EnableCommentsEdit(true);
                    }
                }
            }
        }

        public void COHasSaved()
        {
            // Tells each child that its data was stored so that IsDirty turns false across the
            // whole control.
            m_GeneralControl.GeneralInfoHasSaved();
            m_coRecordsTabControlPage.RecordsHaveSaved();
            m_RoutingControl.RoutingHasSaved();
            m_coCommentsControl.CommentsHaveSaved();
            m_msgFileAttachmentControl.ClearDirty();
        }

        /////////////////////////////////////////////////////////////////////////////
        // Implementation
        const string ACTIVE_TAB = "Active Tab";
        
        bool m_fileCloaked = false;
        private ExplorerDialog m_parentDialog;
        private PopupMessageBar m_popupMsgControl;
        private TabPage m_associatedRecordsPage;
        private CORecordsTabControl m_coRecordsTabControlPage;
        private RoutingMembers m_allMembers;
        private bool m_viewUpdated = false;
        List<CommandExtensionChangeOrderTabPageControl> m_extensionTabControls;

        /////////////////////////////////////////////////////////////////////////////
        // COPreviewTabControl message handlers

        /// <summary>
        /// Loads the CO with the relative index
        /// </summary>
        /// <param name="tabIndex"></param>
        private void PopulateVisibleTab(int tabIndex)
        {
            // Shows a wait cursor while the tab loads, except in the designer; a using over a null
            // resource is allowed and does nothing at disposal.
            using (this.DesignMode ? null : new ControlCursorChanger(Cursors.WaitCursor, ExplorerApp.Application.ExplorerForm))
            {
                // Does not popup new window message when switching tabs
                if (m_parentDialog != null)
                {
                    // Any shown cloaked-file message is hidden on every tab fill; only the files
                    // tab branch shows it again.
                    m_parentDialog.PopupMessageBarControl.Hide();
                }
                else if(m_popupMsgControl != null)
                {
                    m_popupMsgControl.Hide();
                }

                switch (tabIndex)
                {
                    case 0:  // general tab
                        // The general tab receives the data model, mode and order before Populate,
                        // which reads all three.
                        m_GeneralControl.ExplorerDataModel = this.ExplorerDataModel;
                        m_GeneralControl.Mode = m_mode; 
                        m_GeneralControl.ChangeOrder = this.m_changeOrder;
                        m_GeneralControl.Populate();
                        break;
                    case 1:
                        m_coRecordsTabControlPage.Mode = m_mode;
                        m_coRecordsTabControlPage.CurrentCO = m_changeOrder;
                        m_coRecordsTabControlPage.Populate();
                        break;
                    case 2:
                        // The message board is fetched again from the connection on every fill of
                        // the comments tab.
                        m_coCommentsControl.MsgBoard = m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection);
                        m_coCommentsControl.ChangeOrder = this.m_changeOrder;
                        m_coCommentsControl.Populate();
                        break;
                    case 3:                        
                        this.m_msgFileAttachmentControl.Activate();
                        // The files tab turns off the explorer's object menus and default
                        // double-click command in favour of its own context menu.
                        this.m_msgFileAttachmentControl.EnableExplorerObjectMenus = false;
                        this.m_msgFileAttachmentControl.EnableCustomizedContextMenu = true;
                        this.m_msgFileAttachmentControl.SetExecuteDefaultCmdOnDblClk(false);
                        try
                        {
                            // Any failure reading the markup folder setting is swallowed, so the
                            // tab still fills with the folder configuration it already had.
                            ChangeOrderMarkupFolderConfig markupFolderConfig = COServices.Instance.GetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection);
                            m_msgFileAttachmentControl.SetCOMarkupFolderConfiguration(markupFolderConfig);
                            if (markupFolderConfig == ChangeOrderMarkupFolderConfig.CustomizedFolder)
                            {
                                // A customized markup folder also needs its folder object, looked
                                // up by id on the server.
                                long folderId = COServices.Instance.GetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection);
                                m_msgFileAttachmentControl.SetMarkupFolder(FolderServices.Instance.GetFolder(ConnectionManager.Instance.Connection, folderId));
                            }
                        }
                        catch (Exception) { }
                        
                        // The file set is rebuilt on the first visit after a reset, or whenever
                        // the records tab reports changed data.
                        if (!m_bIsTabInitialized[tabIndex] ||
                            m_coRecordsTabControlPage.RecordDataChanged)
                        {
                            m_msgFileAttachmentControl.AssociatedFileIdList = this.m_changeOrder.AttachedFileVersionIds;

                            // Merges item files, associated files and manual attachments into the
                            // structure SetFiles expects.
                            Dictionary<string, Dictionary<File, bool>> fileAndPinList = GetAllShowedFileAndPins();

                            m_msgFileAttachmentControl.SetFiles(fileAndPinList);
                            // Passes the records change flag on to the file control and then
                            // clears it, so a second visit does not rebuild again.
                            m_msgFileAttachmentControl.NeedRepopulate = m_coRecordsTabControlPage.RecordDataChanged;
                            m_coRecordsTabControlPage.RecordDataChanged = false;
                        }
                        
                        m_msgFileAttachmentControl.ServiceName = CO_PREVIEW;
                        // Number and message board identify the order to the file control, which
                        // reads them during Populate.
                        m_msgFileAttachmentControl.ObjectNumber = m_changeOrder.Number;
                        m_msgFileAttachmentControl.MsgBoard = m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection);                        
                        m_msgFileAttachmentControl.Populate();      
                  
                        // Show Popup message for cloaked file
                        if (m_parentDialog != null && FileCloaked())
                        {
                            // Shows the cloaked-file warning on the dialog's bar, or on this
                            // control's own bar when it has no dialog.
                            m_parentDialog.PopupMessageBarControl.Show();
                        }
                        else if(m_popupMsgControl != null && FileCloaked())
                        {
                            m_popupMsgControl.Show();
                        }
                        // Both caches are emptied after each files tab fill, so the next rebuild
                        // fetches items and files from the server again.
                        m_associatedItems.Clear();
                        m_associatedFiles.Clear();
                        
                        break;
                    case 4:
                        // Routing data loads only when the routing flag is unset, but the routing
                        // control repopulates on every selection.
                        this.LoadAllRoutingTabData();
                        this.m_RoutingControl.Populate();
                        break;
                    case 5:
                        // The status tab takes the mode as an argument instead of through a
                        // property.
                        this.m_coStatusControl.ChangeOrder = this.m_changeOrder;
                        this.m_coStatusControl.Populate(m_mode);
                        break;
                    default:
                        // Extension tab N sits at index 6 + N, so index 8 fills extension entry 2;
                        // an index outside the list does nothing.
                        int extensionTabCount = m_extensionTabControls.Count;
                        int ext = tabIndex - PRE_DEFINED_TAB_COUNT;
                        if (ext >= 0 && ext < extensionTabCount)
                        {
                            CommandExtensionChangeOrderTabPageControl tabControl = m_extensionTabControls[ext];
                            tabControl.Populate(m_changeOrder);
                        }
                        break;
                }

                // Only fixed tabs are flagged, so extension tabs are filled again on every
                // selection.
                if (tabIndex < PRE_DEFINED_TAB_COUNT)
                {
                    m_bIsTabInitialized[tabIndex] = true;
                }
            }
        }      

        /// <summary> 
        /// Merges the files of the associated items and the associated files with the manually attached files.
        /// </summary>
        /// <param name="itemList"></param>
        /// <param name="fileVersionList"></param>
        /// <param name="fvAndPins"></param>
        /// <returns></returns>
        private Dictionary<long, List<FileAssociateOfCO>>
            MergeItemAsscociatedFilesAndManualFiles(List<ItemRevision> itemList, List<FileVersion> fileVersionList,
                  List<FileVersionAndPin> fvAndPins)
        {
            // Builds a map from master id to file entries: item files first, then associated
            // files, then visible manual attachments appended. A cloaked attachment removes its
            // whole master id, so an item file with master 12 disappears if a manual attachment
            // with master 12 is cloaked.
            FilesOfCOMgr mgr = FilesOfCOMgr.Instance;
            Dictionary<long, List<FileAssociateOfCO>> mergedFiles = new Dictionary<long, List<FileAssociateOfCO>>();

            // The copy constructor copies the outer map only, so the inner lists are shared with
            // m_fileListOfAllItems and AddRange below appends to them too.
            m_fileListOfAllItems = mgr.GetAllFilesOfAllItem(itemList);
            if (m_fileListOfAllItems.Count > 0)
                mergedFiles = new Dictionary<long, List<FileAssociateOfCO>>(m_fileListOfAllItems);

            m_fileListOfAllAssociatedFiles = new Dictionary<long, List<FileAssociateOfCO>>();
            if (fileVersionList != null && fileVersionList.Count > 0)
            {
                foreach (FileVersion file in fileVersionList)
                {
                    // Associated files enter as unpinned entries at their own version, carrying
                    // the file's cloaked flag.
                    FileAssociateOfCO fileOfCo = new FileAssociateOfCO(file, file.VersionNumber, null,
                                                                  false, file.File.Cloaked);
                    List<FileAssociateOfCO> fileOfComList = null;
                    // Versions with the same master id are collected in one list, so two versions
                    // of master 7 give one key holding two entries.
                    if (!m_fileListOfAllAssociatedFiles.ContainsKey(file.File.MasterId))
                    {
                        fileOfComList = new List<FileAssociateOfCO>();
                        m_fileListOfAllAssociatedFiles[file.File.MasterId] = fileOfComList;
                    }
                    else
                    {
                        fileOfComList = m_fileListOfAllAssociatedFiles[file.File.MasterId];
                    }

                    if (fileOfComList != null)
                    {
                        fileOfComList.Add(fileOfCo);
                    }
                }

                //merge
                foreach (long masterId in m_fileListOfAllAssociatedFiles.Keys)
                {
                    // Master ids new to the merge get the associated list; existing ones have the
                    // associated entries appended after the item entries.
                    if (!mergedFiles.ContainsKey(masterId))
                    {
                        mergedFiles[masterId] = m_fileListOfAllAssociatedFiles[masterId];
                    }
                    else
                    {
                        mergedFiles[masterId].AddRange(m_fileListOfAllAssociatedFiles[masterId]);
                    }
                }
            }

            // Manually attached files are merged only when items or associated files produced
            // entries. When mergedFiles is empty, GetAllShowedFileAndPins shows m_pinnedFileList as it
            // is, and m_fileCloaked keeps its previous value.
            if (mergedFiles.Count > 0)
            {
                // The cloaked flag is recomputed only when the merge has entries; an empty merge
                // keeps the previous value.
                m_fileCloaked = false;
                foreach (FileVersionAndPin fvpin in fvAndPins)
                {
                    bool isCloaked = fvpin.File.File.Cloaked;
                    if (!isCloaked) // only add visible files
                    {
                        FileAssociateOfCO fileOfCo = new FileAssociateOfCO(fvpin.File, fvpin.File.VersionNumber, null, false, isCloaked);
                        if (!mergedFiles.ContainsKey(fvpin.File.MasterId))
                        {
                            List<FileAssociateOfCO> fileEntries = new List<FileAssociateOfCO>();
                            fileEntries.Add(fileOfCo);
                            mergedFiles.Add(fvpin.File.MasterId, fileEntries);
                        }
                        else
                        {
                            List<FileAssociateOfCO> fileEntries = mergedFiles[fvpin.File.MasterId];
                            if (fileEntries != null)
                            {
                                // Inserting at Count appends, so manual entries come after item
                                // and associated entries for the same master id.
                                fileEntries.Insert(fileEntries.Count, fileOfCo);
                            }
                        }
                    }
                    else
                    {
                        m_fileCloaked = true;
                        if (mergedFiles.ContainsKey(fvpin.File.MasterId))
                        {
                            // A cloaked attachment hides every entry of its master id, including
                            // ones that came from items or associated files.
                            mergedFiles.Remove(fvpin.File.MasterId);
                        }
                    }
                }
            }

            return mergedFiles;
        }

        /// <summary>
        /// Get the attachments from the vault by calling the web service .
        /// </summary>
        /// <returns></returns>
        private List<FileVersionAndPin> GetManuallyAttachedFiles()
        {
            // Returns the server's attached versions plus this session's new and markup files,
            // minus every master id detached in this session, all unpinned.
            List<long> attachedFileIds = m_changeOrder.AttachedFileVersionIds;
            List<FileVersionAndPin> fvAndPin = new List<FileVersionAndPin>();

            long[] attachedFileIdList = attachedFileIds.ToArray();
            List<FileVersion> attachedFileVersions = new List<FileVersion>();
            // No server call is made when the order has no attached version ids, leaving the list
            // empty.
            if (attachedFileIdList != null && attachedFileIdList.Length != 0)
            {
                attachedFileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection,
                    attachedFileIdList);
            }
            for (int i = 0; i < attachedFileVersions.Count; i++)
            {
                FileVersion file = attachedFileVersions[i];
                FileVersionAndPin fVPin = new FileVersionAndPin(file, false);
                fvAndPin.Add(fVPin);

                //Update master id.
                if (!m_changeOrder.AttachedFileMasterIds.Contains(file.File.MasterId))
                {
                    m_changeOrder.AttachedFileMasterIds.Add(file.File.MasterId);
                }

            }

            // To prevent the adding two same version files into the list
            if (m_newAttachedFileList.Count > 0)
            {
                foreach (FileVersionAndPin newAttachedFV in m_newAttachedFileList)
                {
                    // Contains relies on FileVersionAndPin's equality, so a pending file equal to
                    // one from the server is not added twice.
                    if (!fvAndPin.Contains(newAttachedFV))
                    {
                        fvAndPin.Add(newAttachedFV);
                    }
                }
            }

            if (m_markupFileList.Count > 0)
            {
                foreach (FileVersionAndPin markupFV in m_markupFileList)
                {
                    if (!fvAndPin.Contains(markupFV))
                    {
                        fvAndPin.Add(markupFV);
                    }
                }
            }

            // remove detached files.
            if (m_detachedFileList.Count > 0)
            {
                // Iterates over a snapshot so entries can be removed; matching by master id drops
                // every version, so detaching master 5 removes both v2 and v3.
                List<FileVersionAndPin> oldPins = new List<FileVersionAndPin>(fvAndPin);
                foreach (FileVersionAndPin fv in m_detachedFileList)
                {
                    foreach (FileVersionAndPin fvpin in oldPins)
                    {
                        if (fv.File.MasterId == fvpin.File.MasterId)
                        {
                            fvAndPin.Remove(fvpin);
                        }
                    }
                }
            }
            return fvAndPin;
        }

        /// <summary>
        /// Returns all the files and their corresponding status
        /// </summary>
        private Dictionary<string, Dictionary<File, bool>> GetAllShowedFileAndPins()
        {
            // Rebuilds the pinned list from the server and the pending lists before merging, so
            // every caller sees the pending edits.
            m_pinnedFileList = GetManuallyAttachedFiles();

            // Items are fetched when the cache is empty, or when it holds an iteration that is no
            // longer on the order.
            if (m_associatedItems.Count == 0 || NeedGetAssociatedItems() == true)
            {
            
                foreach (long id in this.ChangeOrder.ItemIterationIds)
                {
                    // Each item is fetched on its own and failures are swallowed, so one bad id
                    // skips that item without stopping the rest.
                    try
                    {
                        // This operation is expensive.
                        ItemRevision item = ItemServices.Instance.GetItemRevisionByItemIterationId(
                            ConnectionManager.Instance.Connection, id);
                        if (item != null)
                        {
                            m_associatedItems.Add(item);
                        }
                    }
                    catch
                    {
                    }
                }
            }


            if (m_associatedFiles.Count == 0 || NeedGetAssociatedFiles() == true)
            {

                // An order that is neither cancelled nor closed shows the latest versions of its
                // files, while a cancelled or closed order shows the exact stored versions.
                if (this.ChangeOrder.FileVersionIds.Count > 0)
                {
                    try
                    {
                        IEnumerable<FileVersion> associatedFiles;

                        if (this.ChangeOrder.StateName != "Cancelled" && this.ChangeOrder.StateName != "Closed")
                        {
                            associatedFiles = DocServices.Instance.GetLatestFilesByIds(ConnectionManager.Instance.Connection,
                                ChangeOrder.FileVersionIds.ToArray()).Select(f => f.FileVersion);
                        }
                        else
                        {
                            associatedFiles = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection,
                                ChangeOrder.FileVersionIds.ToArray());
                        }
                        m_associatedFiles.AddRange(associatedFiles);
                    }
                    catch
                    {
                    }
                }
            }

            Dictionary<long, List<FileAssociateOfCO>> mergedList = MergeItemAsscociatedFilesAndManualFiles(
                m_associatedItems, m_associatedFiles, m_pinnedFileList);

            List<FileVersionAndPin> allFiles = new List<FileVersionAndPin>();
            // With nothing merged, the pinned list is shown as is, including any cloaked entries,
            // because the merge filters only when it has entries.
            if (mergedList.Count == 0)
            {
                allFiles = m_pinnedFileList;
            }
            else
            {
                // One row per master id, taken from the first entry, so an item's version and pin
                // flag win over a manual attachment of the same file.
                foreach (long masterID in mergedList.Keys)
                {
                    List<FileAssociateOfCO> filesAsscoOfCo = mergedList[masterID];
                    if (filesAsscoOfCo != null)
                    {
                        FileAssociateOfCO fileAsscoOfCo = filesAsscoOfCo[0];
                        if (fileAsscoOfCo != null)
                        {
                            FileVersionAndPin fvAndPin = new FileVersionAndPin(fileAsscoOfCo.FileVer, fileAsscoOfCo.IsPinned);
                            allFiles.Add(fvAndPin);
                        }
                    }
                }
            }

            // Converts the flat list into the nested dictionary shape that SetFiles takes.
            return Connectivity.Explorer.Document.Utilities.TransformArrayListFVPtoHashFVP(allFiles);
        }

        /// <summary>
        /// True when a cached revision is no longer on the order; an order id missing from the
        /// cache does not trigger a reload, so cache [A] against ids [A, B] gives false.
        /// </summary>
        private bool NeedGetAssociatedItems()
        {
            foreach (ItemRevision revision in m_associatedItems)
            {
                if (this.ChangeOrder.ItemIterationIds.Contains(revision.IterationID) == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same check for file versions against FileVersionIds: a removed version triggers a
        /// reload, an added one does not.
        /// </summary>
        private bool NeedGetAssociatedFiles()
        {
            foreach (FileVersion version in m_associatedFiles)
            {
                if (this.ChangeOrder.FileVersionIds.Contains(version.VersionId) == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets all the fields to nothing
        /// </summary>
        private void Clear()
        {
            // Clears the five data tabs; the status tab and extension tabs are refilled on their
            // next Populate instead.
            this.m_GeneralControl.Clear();
            this.m_coRecordsTabControlPage.Clear();
            this.m_coCommentsControl.Clear();
            this.m_msgFileAttachmentControl.Clear();
            this.m_RoutingControl.Clear();
        }

        /// <summary>
        /// Load all routing tab data.
        /// </summary>
        private void LoadAllRoutingTabData()
        {
            // This tab has already loaded, no need to load again.
            if (m_bIsTabInitialized[(int)COTabIndex.RoutingTab])
            {
                // The routing flag is set after the first fill, so routings and members load once
                // per reset.
                return;
            }
                        
            // A new order takes its members from the routing id chosen in the routing control; an
            // existing order loads its members from the server by order id.
            if (ComponentMode.NEW_MODE == m_mode)
            {
                GetAllRoutingsFromService();
                m_RoutingControl.GetRoutingMembersByRoutingId(m_RoutingControl.RoutingID);
            }
            else
            {
                GetAllRoutingsFromService();
                GetRoutingMembersByChangeOrderId();
            }
        }

        /// <summary>
        /// Get all routings details.
        /// </summary>
        private void GetAllRoutingsFromService()
        {
            if (m_CODataMgr == null)
            {
                m_CODataMgr = ChangeOrderMgr.Instance;
            }
            List<Routing> routings = m_CODataMgr.GetRoutings();

            // -1 tells the routing control that no routing is selected yet.
            long curRoutingId = (m_changeOrder != null && m_changeOrder.Routing != null) ? m_changeOrder.Routing.Id : -1;
            m_RoutingControl.GetAllRoutings(routings, curRoutingId);
        }

        /// <summary>
        /// Get routing member details.
        /// </summary>
        private void GetRoutingMembersByChangeOrderId()
        {
            if (m_CODataMgr == null)
            {
                m_CODataMgr = ChangeOrderMgr.Instance;
            }
            // Members and role definitions are stored, and the object is also handed to the
            // routing control as AllMembers.
            this.m_allMembers = m_CODataMgr.GetRoutingMembersByChangeOrderId(m_changeOrder.Id);

            // Transfer to the correct type
            List<RoutingMember> routingMembers = new List<RoutingMember>();
            List<RoutingRoleDef> roleDefs = new List<RoutingRoleDef>();
            // Copies members and role definitions into typed lists for GetChangeOrderMembersById.
            for (int i = 0; i < m_allMembers.Members.Count; i++)
            {
                routingMembers.Add(m_allMembers.Members[i]);
            }
            for (int i = 0; i < m_allMembers.RoleDefs.Count; i++)
            {
                roleDefs.Add(m_allMembers.RoleDefs[i]);
            }

            // An order without Workflow throws NullReferenceException on the next line, so this
            // path needs a stored order with a workflow.
            m_RoutingControl.SelectedRouting = m_changeOrder.Routing;
            m_RoutingControl.WorkFlowID = m_changeOrder.Workflow.Id;
            m_RoutingControl.WorkFlowState = m_changeOrder.StateDisplayName;
            m_RoutingControl.AllUsers = m_CODataMgr.GetAllParticipantUsers();
            m_RoutingControl.GetChangeOrderMembersById(routingMembers, roleDefs);
            m_RoutingControl.AllMembers = m_allMembers;
        }

        /// <summary>
        /// Subscribes tab switching, adds extension tabs and decides where the cloaked-file warning
        /// is shown; this runs once when the control first loads.
        /// </summary>
        private void COPreviewTabControl_Load(object sender, EventArgs e)
        {
            // Avoid Cannot find a table 0
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
            {
                // In design mode no data source exists, so loading stops before tab handling and
                // extension tabs are set up.
                return;
            }

            //Subscribe on the SelectedIndexChanged event when the opening of the grouping is completed 
            m_tabControl.SelectedIndexChanged += new EventHandler(m_tabControl_SelectedIndexChanged);

            //Create extension tab pages
            CreateExtensionTabs();

            // A control without a parent form creates its own warning bar; inside CODetailForm it
            // uses the dialog's bar; any other parent form gets no bar, so no warning is shown
            // there.
            if (this.ParentForm == null)
            {
                if (m_parentDialog == null && m_popupMsgControl == null)
                {
                    m_popupMsgControl = new PopupMessageBar(this);
                    // The bar stays hidden until the files tab finds a cloaked file, and clicking
                    // it shows the full message.
                    m_popupMsgControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.WARNING_16);
                    m_popupMsgControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
                    m_popupMsgControl.Click += new EventHandler(m_popupMsgControl_Click);
                    m_popupMsgControl.ResizeParent = true;
                    m_popupMsgControl.Hide();
                }
            }
            else if (this.ParentForm.GetType() == typeof(CODetailForm))
            {
                m_parentDialog = this.ParentForm as CODetailForm;
            }
        }

        /// <summary>
        /// Adds a page for each registered description whose instance is a change order tab page,
        /// in list order after the six fixed tabs; other instances are skipped.
        /// </summary>
        private void CreateExtensionTabs()
        {
            m_extensionTabControls = new List<CommandExtensionChangeOrderTabPageControl>();

            List<TabPageDescription> descriptions = TabManager.GetTabPages(typeof(ChangeOrder));
            if (descriptions != null)
            {
                foreach (TabPageDescription description in descriptions)
                {
                    CommandExtensionChangeOrderTabPageControl extensionTabPage = description.CreateInstance() as CommandExtensionChangeOrderTabPageControl;
                    if (extensionTabPage != null)
                    {
                        TabPage tabPage = new TabPage();
                        extensionTabPage.Dock = DockStyle.Fill;
                        tabPage.BackColor = System.Drawing.SystemColors.Control;
                        tabPage.Text = extensionTabPage.Label;
                        tabPage.Controls.Add(extensionTabPage);
                        // Adding to Controls appends a tab page, so its index is 6 plus its
                        // position among the extensions.
                        m_tabControl.Controls.Add(tabPage);
                        m_extensionTabControls.Add(extensionTabPage);
                    }
                }
            }
        }

        /// <summary>
        /// Preferences service that stores the active preview tab under the CO_PREVIEW section.
        /// </summary>
        private IApplicationPreferencesService AppPreferences
        {
            get { return Library.ApplicationPreferences; }
        }

        /// <summary>
        /// Hooks newly created file view pages: a markup page reports new markup files and view
        /// updates, and an associated items page receives the current mode.
        /// </summary>
        private void FileAndViewControl_OnTabPageControlCreated(object sender, TabPageControlCreatedEventAgrs e)
        {
            if (e.TabPageControl != null)
            {
                if (e.TabPageControl is FileViewMarkupControl)
                {
                    FileViewMarkupControl fileViewMarkupCtrl = (FileViewMarkupControl)e.TabPageControl;
                    fileViewMarkupCtrl.OnMarkupFileCreated += new FileViewMarkupControl.MarkupFileCreated(FileAndViewControl_OnMarkupFileCreated);
                    fileViewMarkupCtrl.OnUpdateView = FileAndViewControl_OnUpdateView;
                }
                else if (e.TabPageControl is FileAssociatedItemsControl)
                {
                    FileAssociatedItemsControl associatedItemsControl=(FileAssociatedItemsControl)e.TabPageControl;
                    // The mode is copied only when the page is created; later Mode assignments do
                    // not reach it through this method.
                    associatedItemsControl.Mode = m_mode;
                }
            }
        }

        //handle the selected tab changed key
        void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In preview mode the chosen tab index is stored so that switching back to preview
            // restores it.
            int selectedIndex = m_tabControl.SelectedIndex;

            if (m_mode == ComponentMode.PREVIEW_MODE)
            {
                AppPreferences.Set(CO_PREVIEW, ACTIVE_TAB, selectedIndex);
            }
            
            // Every selection change fills the new tab; fixed tabs skip their reload when their
            // flag is still set.
            PopulateVisibleTab(selectedIndex);
        }

        /// <summary>
        /// Synch data after modified the associated items
        /// </summary>
        /// <param name="itemRevList"></param>
        /// <param name="fileVersionList"></param>
        private void AssociatedItemsControl_OnRecordsChanged(List<ItemRevision> itemRevList, List<FileVersion> fileVersionList)
        {
            // Copies the lists handed over by the records tab, then marks the files tab and the
            // file view as stale so the next fill rebuilds them.
            m_associatedItems = new List<ItemRevision>(itemRevList);
            m_associatedFiles = new List<FileVersion>(fileVersionList);
            // reset file tab, so model will refresh on next population.
            m_bIsTabInitialized[(int)COTabIndex.FilesTab] = false;
            FilesControl.FileAndViewControl.SetInitialed(false);

            // A visible files tab is rebuilt at once; a hidden one waits for its next selection.
            if (m_msgFileAttachmentControl.Visible)
            {
                Dictionary<string, Dictionary<File, bool>> fileAndPinList = GetAllShowedFileAndPins();
                m_msgFileAttachmentControl.SetFiles(fileAndPinList);
                m_msgFileAttachmentControl.Populate();
            }

        }

        /// <summary>
        /// Add the new attached files for CO.
        /// </summary>
        /// <param name="newAttachedFiles"></param>
        private List<FileVersion> FileAttachmentControl_OnAttachedFiles(List<FileVersionAndPin> newAttachedFiles)
        {
            // Records each requested file as new and pinned, cancels any pending detach of the
            // same master id, and returns the files not already shown through items or associated
            // files. Attaching v4 of master 9 while v2 is pinned replaces the pin with v4, and
            // master 9 is returned unless items or associated files supply it.
            List<FileVersion> addedFiles = new List<FileVersion>();
            if (newAttachedFiles.Count > 0)
            {
                foreach (FileVersionAndPin newAttachedFV in newAttachedFiles)
                {
                    //New Attached Files List
                    bool alreadyExists = false;
                    foreach (FileVersionAndPin newAttachedFile in m_newAttachedFileList)
                    {
                        // New attachments are kept once per master id; a second version of the
                        // same master id is not added.
                        if (newAttachedFV.File.MasterId == newAttachedFile.File.MasterId)
                        {
                            alreadyExists = true;
                            break;
                        }
                    }
                    if (!alreadyExists)
                    {
                        m_newAttachedFileList.Add(newAttachedFV);
                    }

                    // Pinned Files List
                    bool fileExisted = false;
                    foreach (FileVersionAndPin pin in m_pinnedFileList)
                    {
                        if (newAttachedFV.File.MasterId == pin.File.MasterId)
                        {
                            // A newer version replaces the pinned one, while an equal or older
                            // version leaves it; the break leaves the loop right after the list
                            // changes, before the enumerator moves on.
                            if (newAttachedFV.File.VersionNumber > pin.File.VersionNumber)
                            {
                                m_pinnedFileList.Remove(pin);
                                m_pinnedFileList.Add(newAttachedFV);
                            }
                            fileExisted = true;
                            break;
                        }
                    }
                    if (!fileExisted)
                    {
                        m_pinnedFileList.Add(newAttachedFV);                        
                    }

                    // The file is reported as newly added unless its master id is already shown
                    // from the item files or the associated files.
                    if (!m_fileListOfAllItems.ContainsKey(newAttachedFV.File.MasterId) &&
                        !m_fileListOfAllAssociatedFiles.ContainsKey(newAttachedFV.File.MasterId))
                    {
                        // Only files not already shown through items or associated files count as
                        // added for the caller.
                        addedFiles.Add(newAttachedFV.File);
                    }

                    // To Detached files List if it is previously added
                    List<FileVersionAndPin> oldDetachedFvPins = new List<FileVersionAndPin>(m_detachedFileList);
                    // Attaching a file again cancels its pending detach, matched by master id over
                    // a snapshot.
                    foreach (FileVersionAndPin fvpin in oldDetachedFvPins)
                    {
                        if (newAttachedFV.File.MasterId == fvpin.File.MasterId)
                        {
                            m_detachedFileList.Remove(fvpin);
                        }
                    }
                }
            }

            return addedFiles;
        }

        /// <summary>
        /// When user calls the TabCreation callback of the FileViewMarkupControl, the FileAndView Control calls back this method.
        /// </summary>
        /// <param name="vaultFile"></param>
        void FileAndViewControl_OnMarkupFileCreated(FileVersion vaultFile)
        {
            // Adds a newly created markup file to the markup and pinned lists once per master id
            // and cancels any pending detach of that master id.
            FileVersionAndPin markupFv = new FileVersionAndPin(vaultFile, false);
            bool alreadyExists = false;
            foreach (FileVersionAndPin markupFile in m_markupFileList)
            {
                if (markupFv.File.MasterId == markupFile.File.MasterId)
                {
                    alreadyExists = true;
                    break;
                }
            }
            if (!alreadyExists)
            {
                m_markupFileList.Add(markupFv);
            }

            bool fileExisted = false;
            // Unlike attach, an existing pin with the same master id is kept whatever its version.
            foreach (FileVersionAndPin pin in m_pinnedFileList)
            {
                if (markupFv.File.MasterId == pin.File.MasterId)
                {
                    fileExisted = true;
                    break;
                }
            }
            if (!fileExisted)
            {
                m_pinnedFileList.Add(markupFv);
            }

            // remove the markup file from the detach list
            List<FileVersionAndPin> oldDetachedFvPins = new List<FileVersionAndPin>(m_detachedFileList);
            foreach (FileVersionAndPin fvpin in oldDetachedFvPins)
            {
                if (markupFv.File.MasterId == fvpin.File.MasterId)
                {
                    m_detachedFileList.Remove(fvpin);
                }
            }

        }

        /// <summary>
        /// Detach files from a CO.
        /// </summary>
        /// <param name="newDetachedFiles">This must be a list of FileExplorerObject</param>
        private List<FileVersionExplorerObject> FileAttachmentControl_OnDetachedFiles(System.Collections.IList newDetachedFiles)
        {
            // examine pair of this old file's master id & version against pins list 
            List<FileVersionExplorerObject> actualDetachedFiles = new List<FileVersionExplorerObject>();
            // Refuses files that come from items or associated files and collects them for one
            // dialog; every other file is recorded as detached and removed from the pinned, new
            // and markup lists by master id.
            System.Collections.ArrayList errorFiles = new System.Collections.ArrayList();

            // Each element is cast to FileVersionExplorerObject, so any other element type throws
            // InvalidCastException.
            foreach (FileVersionExplorerObject fileVersionExp in newDetachedFiles)
            {
                // check wether or not the pinned file is associated to item.
                // if so cannot detach it from CO.
                if (m_fileListOfAllItems.ContainsKey(fileVersionExp.FileVersion.MasterId))
                {
                    // A file that is associated with an item cannot be deleted from this change order.
                    // You may want to check the item the file is associated with and remove it from that item.<br/>
                    // Filename: filename <br/>
                    // View Item Files Command 
                    RestrictionsDialog.RestrictionReasonPair fileNameAndReason = new RestrictionsDialog.RestrictionReasonPair(
                        string.Format(Resource.associatedFileName, fileVersionExp.FileVersion.Name), Resource.fileLinkedToItemError);
                    // The pair holds the formatted file name and the reason text shown in the
                    // restrictions dialog.
                    errorFiles.Add(fileNameAndReason);
                }
                // check wether or not the pinned file is associated to file.
                // if so cannot detach it from CO.
                else if (m_fileListOfAllAssociatedFiles.ContainsKey(fileVersionExp.FileVersion.MasterId))
                {
                    // A file that is associated with a file cannot be deleted from this change order.
                    // You may want to check the file the file is associated with and remove it from that item.<br/>
                    // Filename: filename <br/>
                    // Find Files Command 
                    RestrictionsDialog.RestrictionReasonPair fileNameAndReason = new RestrictionsDialog.RestrictionReasonPair(
                        string.Format(Resource.associatedFileName, fileVersionExp.FileVersion.Name), Resource.fileLinkedToFileError);
                    errorFiles.Add(fileNameAndReason);
                }
                else
                {
                    // Accepted files are returned so the caller removes exactly those from its
                    // view.
                    actualDetachedFiles.Add(fileVersionExp);

                    // Add to the detached list if it is not already there
                    if (m_detachedFileList.Count > 0)
                    {
                        // The single-element list makes this loop run once, adding the file to the
                        // detached list only if its master id is not already there.
                        foreach (FileVersionExplorerObject fileVersion in new List<FileVersionExplorerObject> { fileVersionExp })
                        {
                            bool alreadyExists = false;
                            foreach (FileVersionAndPin detachedFile in m_detachedFileList)
                            {
                                if (fileVersion.FileVersion.File.MasterId == detachedFile.File.MasterId)
                                {
                                    alreadyExists = true;
                                    break;
                                }
                            }
                            if (!alreadyExists)
                            {
                                FileVersionAndPin fvPin = new FileVersionAndPin(fileVersion.FileVersion, false);
                                m_detachedFileList.Add(fvPin);
                            }
                        }
                    }
                    else
                    {
                        foreach (FileVersionExplorerObject fileVersion in new List<FileVersionExplorerObject> { fileVersionExp })
                        {
                            FileVersionAndPin fvPin = new FileVersionAndPin(fileVersion.FileVersion, false);
                            m_detachedFileList.Add(fvPin);
                        }
                    }

                    // Iterates over a snapshot and removes every pinned version with this master
                    // id.
                    List<FileVersionAndPin> oldPinnedFvPins = new List<FileVersionAndPin>(m_pinnedFileList);
                    foreach (FileVersionAndPin fvpin in oldPinnedFvPins)
                    {
                        if (fvpin.File.MasterId == fileVersionExp.FileVersion.File.MasterId)
                        {
                            m_pinnedFileList.Remove(fvpin);
                        }
                    }

                    FileVersionAndPin curFileVersionAndPin = new FileVersionAndPin(fileVersionExp.FileVersion, false);
                    // Not sure if we have changed version value.  So we might not be able to get a same
                    // comparable object.

                    // Remove from New attached files
                    List<FileVersionAndPin> oldNewAttachFiles = new List<FileVersionAndPin>(m_newAttachedFileList);
                    // Unsaved attachments and markups of this master id are dropped, so saving
                    // will not add them back.
                    foreach (FileVersionAndPin fvpin in oldNewAttachFiles)
                    {
                        if (fvpin.File.MasterId == fileVersionExp.FileVersion.MasterId)
                        {
                            m_newAttachedFileList.Remove(fvpin);
                        }
                    }

                    // Remove from markuped files
                    List<FileVersionAndPin> oldMarkupFiles = new List<FileVersionAndPin>(m_markupFileList);
                    foreach (FileVersionAndPin fvpin in oldMarkupFiles)
                    {
                        if (fvpin.File.MasterId == fileVersionExp.FileVersion.MasterId)
                        {
                            m_markupFileList.Remove(fvpin);
                        }
                    }
                }
            }

            // After the loop, one modal dialog lists every refused file with its reason.
            if (errorFiles.Count > 0)
            {
                // Show informational message
                RestrictionsDialog deleteFailedDlg = new RestrictionsDialog(errorFiles);
                deleteFailedDlg.ItemsDisplay = true;
                deleteFailedDlg.ShowDetails = true;
                deleteFailedDlg.SetMessagesExplicit(Resource.DetachFileTitle, Resource.DetachFileFailedInfo,
                                                    System.String.Empty, Resource.DetachFileFailedList);
                deleteFailedDlg.ShowDialog();
            }
            return actualDetachedFiles;
        }

        /// <summary>
        /// Refreshes the explorer's view of a file when the markup page asks for it; a null file is
        /// ignored.
        /// </summary>
        void FileAndViewControl_OnUpdateView(FileVersion fv)
        {
            if (fv == null)
            {
                return;
            }
            // We dont have the reference to the views control yet
            UpdateViewCommand.UpdateView(fv, null);
            // Stays true for the life of the control once set, and is read through
            // IsFileViewUpdated.
            m_viewUpdated = true;
        }

        public bool IsFileViewUpdated
        {
            get { return m_viewUpdated; }
        }        

        /// <summary>
        /// Called when the Control is disposed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base class
            // dispose child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of Controls.Add below fixes tab indexes 0 to 5, which the index switches and
        /// COTabIndex depend on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COPreviewTabControl));
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_generalPage = new System.Windows.Forms.TabPage();
            this.m_GeneralControl = new Connectivity.Explorer.ChangeOrderFW.COGeneralControl();
            this.m_associatedRecordsPage = new System.Windows.Forms.TabPage();
            this.m_coRecordsTabControlPage = new Connectivity.Explorer.ChangeOrderFW.CORecordsTabControl();
            this.m_commentsPage = new System.Windows.Forms.TabPage();
            this.m_coCommentsControl = new Connectivity.Explorer.ChangeOrderFW.COCommentsControl();
            this.m_filesTabPage = new System.Windows.Forms.TabPage();
            this.m_msgFileAttachmentControl = new Connectivity.Explorer.ChangeOrderFW.MsgFileAttachmentControl();
            this.m_routingPage = new System.Windows.Forms.TabPage();
            this.m_RoutingControl = new Connectivity.Explorer.ChangeOrderFW.CORoutingControl();
            this.m_statusPage = new System.Windows.Forms.TabPage();
            this.m_coStatusControl = new Connectivity.Explorer.ChangeOrderFW.COStatusControl();
            this.m_tabControl.SuspendLayout();
            this.m_generalPage.SuspendLayout();
            this.m_associatedRecordsPage.SuspendLayout();
            this.m_commentsPage.SuspendLayout();
            this.m_filesTabPage.SuspendLayout();
            this.m_routingPage.SuspendLayout();
            this.m_statusPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Controls.Add(this.m_generalPage);
            this.m_tabControl.Controls.Add(this.m_associatedRecordsPage);
            this.m_tabControl.Controls.Add(this.m_commentsPage);
            this.m_tabControl.Controls.Add(this.m_filesTabPage);
            this.m_tabControl.Controls.Add(this.m_routingPage);
            this.m_tabControl.Controls.Add(this.m_statusPage);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            // 
            // m_generalPage
            // 
            resources.ApplyResources(this.m_generalPage, "m_generalPage");
            this.m_generalPage.Controls.Add(this.m_GeneralControl);
            this.m_generalPage.Name = "m_generalPage";
            // 
            // m_GeneralControl
            // 
            resources.ApplyResources(this.m_GeneralControl, "m_GeneralControl");
            this.m_GeneralControl.ExplorerDataModel = null;
            this.m_GeneralControl.MinimumSize = new System.Drawing.Size(494, 364);
            this.m_GeneralControl.Mode = ComponentMode.PREVIEW_MODE;
            this.m_GeneralControl.Name = "m_GeneralControl";
            // 
            // m_associatedRecordsPage
            // 
            resources.ApplyResources(this.m_associatedRecordsPage, "m_associatedRecordsPage");
            this.m_associatedRecordsPage.Controls.Add(this.m_coRecordsTabControlPage);
            this.m_associatedRecordsPage.Name = "m_associatedRecordsPage";
            // 
            // m_coRecordsTabControlPage
            // 
            resources.ApplyResources(this.m_coRecordsTabControlPage, "m_coRecordsTabControlPage");
            this.m_coRecordsTabControlPage.Mode = ComponentMode.PREVIEW_MODE;
            this.m_coRecordsTabControlPage.Name = "m_coRecordsTabControlPage";
            // 
            // m_commentsPage
            // 
            this.m_commentsPage.Controls.Add(this.m_coCommentsControl);
            resources.ApplyResources(this.m_commentsPage, "m_commentsPage");
            this.m_commentsPage.Name = "m_commentsPage";
            // 
            // m_coCommentsControl
            // 
            resources.ApplyResources(this.m_coCommentsControl, "m_coCommentsControl");
            this.m_coCommentsControl.Mode = ComponentMode.PREVIEW_MODE;
            this.m_coCommentsControl.MsgBoard = null;
            this.m_coCommentsControl.Name = "m_coCommentsControl";
            // 
            // m_filesTabPage
            // 
            this.m_filesTabPage.Controls.Add(this.m_msgFileAttachmentControl);
            resources.ApplyResources(this.m_filesTabPage, "m_filesTabPage");
            this.m_filesTabPage.Name = "m_filesTabPage";
            // 
            // m_msgFileAttachmentControl
            // 
            this.m_msgFileAttachmentControl.AssociatedFileIdList = null;
            resources.ApplyResources(this.m_msgFileAttachmentControl, "m_msgFileAttachmentControl");
            this.m_msgFileAttachmentControl.CurrentCO = null;
            this.m_msgFileAttachmentControl.CurrentMessage = null;
            this.m_msgFileAttachmentControl.EnableCustomizedContextMenu = false;
            this.m_msgFileAttachmentControl.EnableExplorerObjectMenus = false;
            this.m_msgFileAttachmentControl.SetCOMarkupFolderConfiguration(Connectivity.Services.ChangeOrder.ChangeOrderMarkupFolderConfig.ProjectWorkingFolder);
            this.m_msgFileAttachmentControl.MsgBoard = null;
            this.m_msgFileAttachmentControl.Name = "m_msgFileAttachmentControl";
            this.m_msgFileAttachmentControl.NeedRepopulate = false;
            this.m_msgFileAttachmentControl.ObjectNumber = null;
            this.m_msgFileAttachmentControl.ServiceName = null;
            // 
            // m_routingPage
            // 
            this.m_routingPage.Controls.Add(this.m_RoutingControl);
            resources.ApplyResources(this.m_routingPage, "m_routingPage");
            this.m_routingPage.Name = "m_routingPage";
            // 
            // m_RoutingControl
            // 
            resources.ApplyResources(this.m_RoutingControl, "m_RoutingControl");
            this.m_RoutingControl.Dirty = false;
            this.m_RoutingControl.Mode = ComponentMode.PREVIEW_MODE;
            this.m_RoutingControl.Name = "m_RoutingControl";
            this.m_RoutingControl.WorkFlowID = ((long)(0));
            this.m_RoutingControl.WorkFlowState = null;
            // 
            // m_statusPage
            // 
            resources.ApplyResources(this.m_statusPage, "m_statusPage");
            this.m_statusPage.Controls.Add(this.m_coStatusControl);
            this.m_statusPage.Name = "m_statusPage";
            // 
            // m_coStatusControl
            // 
            resources.ApplyResources(this.m_coStatusControl, "m_coStatusControl");
            this.m_coStatusControl.BackColor = System.Drawing.SystemColors.Window;
            this.m_coStatusControl.Name = "m_coStatusControl";
            // 
            // COPreviewTabControl
            // 
            this.Controls.Add(this.m_tabControl);
            this.Name = "COPreviewTabControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.COPreviewTabControl_Load);
            this.m_tabControl.ResumeLayout(false);
            this.m_generalPage.ResumeLayout(false);
            this.m_associatedRecordsPage.ResumeLayout(false);
            this.m_commentsPage.ResumeLayout(false);
            this.m_filesTabPage.ResumeLayout(false);
            this.m_routingPage.ResumeLayout(false);
            this.m_statusPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region
        /// <summary>
        /// Help topic for the selected tab; extension tabs fall back to the change order list
        /// topic.
        /// </summary>
        public string HelpContext
        {
            get
            {
                switch (m_tabControl.SelectedIndex)
                {
                    case 0:
                        return "ECO_General";
                    case 1:
                        return "ECO_Items";
                    case 2:
                        return "ECO_Comments";
                    case 3:
                        return "ECO_Files";
                    case 4:
                        return "ECO_Routing";
                    case 5:
                        return "ECO_Status";
                    default:
                        return "Change Order List";
                }
            }
        }
        #endregion

        /// <summary>
        /// Clicking the warning bar opens a message box with the cloaked-objects text and an OK
        /// button.
        /// </summary>
        private void m_popupMsgControl_Click(object sender, EventArgs e)
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.Ok);
        }
    }
}
