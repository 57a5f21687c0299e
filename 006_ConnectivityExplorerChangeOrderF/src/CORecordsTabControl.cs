/*
 * Shows and edits the items and files linked to one change order in a grid. A combo box chooses
 * which viewer supplies the rows, and Add and Remove buttons change the set. Populate loads the
 * full record list through the all-records viewer, either on first use or when m_forceRefresh is
 * set. It records the original master IDs, lets UpdateViewers pick a viewer, and
 * PopulateWithCurrentViewer hands that viewer's rows to the grid driver. Accepted edits to
 * item-related property cells go into m_editedPropertyHash and are written back to the rows each
 * time the driver raises PopulateComplete. Every add, remove or external insertion marks the
 * control dirty, and most of them raise OnRecordsChanged with the current item revisions and file
 * versions.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Common.Windows;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{

   /// <summary>
   /// Implements ActiveControlObject through the members at the end of the class: the selection
   /// set, the control itself, the grid customizer and the driver's command providers.
   /// </summary>
   public class CORecordsTabControl : UserControl, ActiveControlObject
   {


      #region Inner Classes

      /// <summary>
      /// Keys the per-type dictionaries of deleted records and original master IDs. The constructor
      /// and Populate both create one list for each of the two values, so indexing either
      /// dictionary by either value is always safe.
      /// </summary>
      public enum RecordType
      {
         File,
         Item

      };

      /// <summary>
      /// Overload class to enable explorer object menu specifically for associated record grid.
      /// </summary>
      internal class CORecordsTabControlGridDriver : GridDriver
      {
         public CORecordsTabControlGridDriver(GridControl gridControl, string contextName) :
            base(gridControl, contextName)
         {
         }

         /// <summary>
         /// An empty override, so the base driver's own editor validation never runs for this grid.
         /// Cell validation is done by COAssociatedItemsGridView_ValidatingEditor, which the
         /// constructor attaches to the view.
         /// </summary>
         protected override void OnValidateEditor(Object sender, BaseContainerValidateEditorEventArgs e)
         {
         }

         /// <summary>
         /// Right-clicks are swallowed when no override selection is set and the selection is not
         /// homogeneous, so the base driver opens no object menu for them. Other buttons, and
         /// right-clicks on an override or homogeneous selection, reach the base handler.
         /// </summary>
         protected override void OnGridMouseUp(object sender, MouseEventArgs e)
         {
            // Without a selection set there is nothing to act on, so the base handler is skipped
            // for every button.
            if (m_selectionSet == null)
            {
               return;
            }
            if (e.Button == MouseButtons.Right)
            {
               if ((m_selectionSet.OverrideSelection == null) && (!m_selectionSet.IsHomogenous()))
               {
                  return;
               }
            }
            base.OnGridMouseUp(sender, e);
         }
      }

      /// <summary>
      /// Signature of OnRecordsChanged: the item revisions and the file versions of the associated
      /// records at the moment of the change.
      /// </summary>
      public delegate void RecordsChangedDelegate(List<ItemRevision> itemRevList, List<FileVersion> fileVersionList);
      #endregion

      #region Members
      private Panel CORecordsPanel;
      private GridControl COAssociatedRecordsGrid;
      private GridView COAssociatedRecordsGridView;
      private Label AssociatedRecordsLabel;
      private Container components = null;

      /// <summary>
      /// Working list of associated records for the current change order. The viewers fill and
      /// change it, and the list properties, the duplicate checks in the external add methods and
      /// OnDataChange all read it.
      /// </summary>
      private List<ICOAssociatedRecord> m_associatedCORecords = new List<ICOAssociatedRecord>();
    
      private ChangeOrder m_currentCO = null;
      private ComponentMode m_mode;
      /// <summary>
      /// Records removed during this session, one list per type. It is passed to the viewer's add
      /// and remove calls and replaced with empty lists each time Populate takes its initialization
      /// path.
      /// </summary>
      private Dictionary<RecordType, List<ICOAssociatedRecord>> m_deletedRecords = new Dictionary<RecordType, List<ICOAssociatedRecord>>();
      /// <summary>
      /// Master IDs of the records loaded by the last initialization, one list per type.
      /// RemoveSelectedObjects receives it together with the deleted-records lists.
      /// </summary>
      private Dictionary<RecordType, List<long>> m_originalRecordIDs = new Dictionary<RecordType, List<long>>();
      
      /// <summary>
      /// Context name handed to the grid driver when it is built.
      /// </summary>
      public const string SERVICE_NAME = "Associated Records";

      // permission id for editing a change order after approval
      private const long EDIT_CO_AFTER_APPROVAL_PERMISSION = 222;

      // error code reported when the user has no permission
      private const string NO_PERMISSION_ERROR_CODE = "303";

      /// <summary>
      /// Set by adding, removing, external insertion and any cell value change. Cleared by Clear
      /// and RecordsHaveSaved, and read through IsDirty.
      /// </summary>
      private bool m_blnDirty = false;
      /// <summary>
      /// Makes sure the close handler is registered on the enclosing CODetailForm only once.
      /// </summary>
      private bool m_subscribedToClose = false;
      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Stays false until Populate completes its first pass. While it is false, Populate reloads
      /// everything and UpdateViewers selects the first viewer.
      /// </summary>
      private bool m_initialized = false;
      /// <summary>
      /// When true, the next Populate makes the viewers reload from the database. It is set by
      /// initialization, by a no-permission error and by OnDataChange, and cleared by Populate once
      /// used.
      /// </summary>
      private bool m_forceRefresh = false;
      private bool m_isPopulating = false;
      /// <summary>
      /// Maps edited property values by master ID, a space, and the property key. For example,
      /// master ID 57 and property "Cost" give the key "57 Cost".
      /// </summary>
      private Dictionary<string, object> m_editedPropertyHash = new Dictionary<string, object>();
      /// <summary>
      /// Definitions of the item-related property columns. ConfigItemRelatedProperties adds them to
      /// the customizer state, and COItemsTabControl_OnClose removes them again.
      /// </summary>
      private List<PropertyDefinition> m_itemRelatedPropertyItems = new List<PropertyDefinition>();
      /// <summary>
      /// A single combo editor shared by every value-list cell. Its items are refilled in
      /// COAssociatedItemsGridView_FocusedColumnChanged.
      /// </summary>
      private RepositoryItemComboBox m_comboPropertyEditor;
      private RepositoryItemDateEdit m_datePropertyEditor;
      #endregion
      private System.Windows.Forms.Button AddButton;
      private System.Windows.Forms.Button RemoveButton;
      #region Items Tab UI Changes
      private System.Windows.Forms.ComboBox m_providersComboBox;
      /// <summary>
      /// Set by OnDataChange when linked iterations or versions change. Callers read and reset it
      /// through RecordDataChanged.
      /// </summary>
      private Boolean m_recordDataChanged = false;
      private Label label1;
      /// <summary>
      /// Viewer selected in the combo box, whose records fill the grid.
      /// </summary>
      private ICOAssociatedRecordViewer m_currentViewer = null;
      /// <summary>
      /// First provider returned with items enabled. Populate uses it to load the full record list
      /// into m_associatedCORecords.
      /// </summary>
      private ICOAssociatedRecordViewer m_allRecordsViewer = null;
      #endregion
      #region UI Upgrade
      /// <summary>
      /// Created in the Load handler, so it is null until the control has loaded.
      /// </summary>
      private PopupMessageBar m_popupMessageBar = null; // message bar control
      #endregion
      #region Restricted Editing Support in CO
      /// <summary>
      /// Cached result of the approved-edit permission check made during initialization.
      /// ConfigureUI and the selection handler read this value instead of asking again.
      /// </summary>
      private bool m_isEditAllowedInApprovedCO = false;
      #endregion
      private CORecordsTabControlGridDriver m_coAssociatedRecordsGridDriver;

      /// <summary>
      /// Notify clients about record revision changes
      /// </summary>
      public event RecordsChangedDelegate OnRecordsChanged;

      #endregion

      #region Ctors

      public CORecordsTabControl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

         // The selection container is set up in its field initializer, which runs before this
         // constructor body, so it can be configured here.
         m_coAssociatedRecordsSelectionSet.DefaultType = typeof(ICOAssociatedRecord);
         // COAssociatedRecordsGrid is created by InitializeComponent, so the driver can only be
         // built after that call.
         m_coAssociatedRecordsGridDriver = new CORecordsTabControlGridDriver(COAssociatedRecordsGrid, SERVICE_NAME);
         // Stores the driver on the grid's Tag, where it can be found from the grid control.
         COAssociatedRecordsGrid.Tag = m_coAssociatedRecordsGridDriver;
         m_coAssociatedRecordsGridDriver.SelectionSet = m_coAssociatedRecordsSelectionSet;
         #region Adding Item-related User Defined Properties
         // This handler clears m_isPopulating. Without it, every populate after the first would be
         // skipped.
         m_coAssociatedRecordsGridDriver.PopulateComplete += new EventHandler(COAssociatedItemsGridDriver_PopulateComplete);
         COAssociatedRecordsGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(COAssociatedItemsGridView_ValidatingEditor);
         #endregion
         COAssociatedRecordsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(COAssociatedItemsGridView_ShowingEditor);
         COAssociatedRecordsGridView.ShownEditor += new System.EventHandler(COAssociatedRecordsGridView_ShownEditor);
         #region Adding Item-related User Defined Properties
         COAssociatedRecordsGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(COAssociatedItemsGridView_CustomRowCellEdit);
         #endregion
         #region Tooltips are required in CO Items tab
         COAssociatedRecordsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(COAssociatedItemsGridView_SelectionChanged);
         #endregion
         #region Adding Item-related User Defined Properties
         COAssociatedRecordsGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(COAssociatedItemsGridView_CellValueChanging);
         COAssociatedRecordsGridView.FocusedColumnChanged += new FocusedColumnChangedEventHandler(COAssociatedItemsGridView_FocusedColumnChanged);
         #endregion

         // The editors are created once and reused for every cell, so CustomRowCellEdit only has
         // to hand out the same instances.
         m_comboPropertyEditor = new RepositoryItemComboBox();
         m_datePropertyEditor = new RepositoryItemDateEdit();

         // Both keys must exist before any viewer call indexes these dictionaries, including calls
         // made before the first Populate.
         m_deletedRecords[RecordType.File] = new List<ICOAssociatedRecord>();
         m_deletedRecords[RecordType.Item] = new List<ICOAssociatedRecord>();
         m_originalRecordIDs[RecordType.File] = new List<long>();
         m_originalRecordIDs[RecordType.Item] = new List<long>();
         
         // Creating the message bar is deferred to Load.
         Load += new EventHandler(CORecordsTabControl_Load);
      }

      /// <summary>
      /// Builds the warning message bar and hides it. HandleCurrentViewerException shows it, and
      /// Populate and the combo handler check it for null before hiding it.
      /// </summary>
      void CORecordsTabControl_Load(object sender, EventArgs e)
      {
         m_popupMessageBar = new PopupMessageBar(this);
         m_popupMessageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Warning);
         // A click shows the same no-access text in a dialog titled with the application title.
         m_popupMessageBar.Click += new EventHandler(PopupMessageBarControl_Click);
         m_popupMessageBar.ResizeParent = false;
         m_popupMessageBar.Hide();
      }

      #endregion

      #region Component Designer generated code
      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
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
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CORecordsTabControl));
         this.CORecordsPanel = new System.Windows.Forms.Panel();
         this.label1 = new System.Windows.Forms.Label();
         this.m_providersComboBox = new System.Windows.Forms.ComboBox();
         this.RemoveButton = new System.Windows.Forms.Button();
         this.AddButton = new System.Windows.Forms.Button();
         this.COAssociatedRecordsGrid = new DevExpress.XtraGrid.GridControl();
         this.COAssociatedRecordsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
         this.AssociatedRecordsLabel = new System.Windows.Forms.Label();
         this.CORecordsPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.COAssociatedRecordsGrid)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.COAssociatedRecordsGridView)).BeginInit();
         this.SuspendLayout();
         // 
         // CORecordsPanel
         // 
         this.CORecordsPanel.Controls.Add(this.label1);
         this.CORecordsPanel.Controls.Add(this.m_providersComboBox);
         this.CORecordsPanel.Controls.Add(this.RemoveButton);
         this.CORecordsPanel.Controls.Add(this.AddButton);
         this.CORecordsPanel.Controls.Add(this.COAssociatedRecordsGrid);
         this.CORecordsPanel.Controls.Add(this.AssociatedRecordsLabel);
         resources.ApplyResources(this.CORecordsPanel, "CORecordsPanel");
         this.CORecordsPanel.Name = "CORecordsPanel";
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // m_providersComboBox
         // 
         resources.ApplyResources(this.m_providersComboBox, "m_providersComboBox");
         this.m_providersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_providersComboBox.FormattingEnabled = true;
         this.m_providersComboBox.Name = "m_providersComboBox";
         this.m_providersComboBox.SelectedIndexChanged += new System.EventHandler(this.m_providersComboBox_SelectedIndexChanged);
         // 
         // RemoveButton
         // 
         resources.ApplyResources(this.RemoveButton, "RemoveButton");
         this.RemoveButton.Name = "RemoveButton";
         this.RemoveButton.UseVisualStyleBackColor = true;
         this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
         // 
         // AddButton
         // 
         resources.ApplyResources(this.AddButton, "AddButton");
         this.AddButton.Name = "AddButton";
         this.AddButton.UseVisualStyleBackColor = true;
         this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
         // 
         // COAssociatedRecordsGrid
         // 
         resources.ApplyResources(this.COAssociatedRecordsGrid, "COAssociatedRecordsGrid");
         this.COAssociatedRecordsGrid.MainView = this.COAssociatedRecordsGridView;
         this.COAssociatedRecordsGrid.Name = "COAssociatedRecordsGrid";
         this.COAssociatedRecordsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.COAssociatedRecordsGridView});
         // 
         // COAssociatedRecordsGridView
         // 
         this.COAssociatedRecordsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
         this.COAssociatedRecordsGridView.GridControl = this.COAssociatedRecordsGrid;
         resources.ApplyResources(this.COAssociatedRecordsGridView, "COAssociatedRecordsGridView");
         this.COAssociatedRecordsGridView.Name = "COAssociatedRecordsGridView";
         this.COAssociatedRecordsGridView.OptionsBehavior.AutoSelectAllInEditor = false;
         this.COAssociatedRecordsGridView.OptionsNavigation.UseTabKey = false;
         this.COAssociatedRecordsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
         this.COAssociatedRecordsGridView.OptionsSelection.MultiSelect = true;
         this.COAssociatedRecordsGridView.OptionsView.ShowGroupPanel = false;
         // 
         // AssociatedRecordsLabel
         // 
         resources.ApplyResources(this.AssociatedRecordsLabel, "AssociatedRecordsLabel");
         this.AssociatedRecordsLabel.Name = "AssociatedRecordsLabel";
         // 
         // CORecordsTabControl
         // 
         this.Controls.Add(this.CORecordsPanel);
         this.Name = "CORecordsTabControl";
         resources.ApplyResources(this, "$this");
         this.CORecordsPanel.ResumeLayout(false);
         this.CORecordsPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.COAssociatedRecordsGrid)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.COAssociatedRecordsGridView)).EndInit();
         this.ResumeLayout(false);

      }
      #endregion

      #region Public Methods
     
      /// <summary>
      /// Assigning a change order while none is set subscribes OnDataChange to application data
      /// changes. Replacing one non-null order with another does not subscribe again. Deactivate
      /// unsubscribes and sets the order back to null.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ChangeOrder CurrentCO
      {
         get
         {
            return m_currentCO;
         }
         set
         {
            if ((m_currentCO == null) && (value != null))
            {
               #region Adding Item-related User Defined Properties
               ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(OnDataChange);
               #endregion
            }
            m_currentCO = value;
         }
      }
      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Closes the active cell editor and commits the current row before returning. This makes the
      /// validating handler store the latest edit in the hash first, so the caller also gets a
      /// value that is still being typed.
      /// </summary>
      public Dictionary<string, object> UpdatedPropertyHash
      {
         get
         {
            COAssociatedRecordsGridView.CloseEditor();
            COAssociatedRecordsGridView.UpdateCurrentRow();
            return m_editedPropertyHash;
         }
      }
      #endregion

      /// <summary>
      /// Builds a new list on every read, keeping only item records in working-list order. File
      /// records are skipped.
      /// </summary>
      public List<ItemRevision> ItemRevList
      {
         get
         {
            List<ItemRevision> itemRevList = new List<ItemRevision>();

            foreach (ICOAssociatedRecord record in m_associatedCORecords)
            {
               COAssociatedRecordItem itemRecord = record as COAssociatedRecordItem;
               if (itemRecord != null)
               {
                  itemRevList.Add(itemRecord.CurrentItemRev);
               }
            }

            return itemRevList;
         }
      }

      /// <summary>
      /// Builds a new list on every read, keeping only file records in working-list order. Item
      /// records are skipped.
      /// </summary>
      public List<FileVersion> FileVersionList
      {
         get
         {
            List<FileVersion> fileVersionList = new List<FileVersion>();

            foreach (ICOAssociatedRecord record in m_associatedCORecords)
            {
               COAssociatedRecordFile fileRecord = record as COAssociatedRecordFile;
               if (fileRecord != null)
               {
                  fileVersionList.Add(fileRecord.CurrentFileVersion);
               }
            }

            return fileVersionList;
         }
      }

     
      /// <summary>
      /// Setting the mode does not reconfigure the buttons directly. ConfigureUI reads m_mode on
      /// the next PopulateWithCurrentViewer.
      /// </summary>
      public ComponentMode Mode
      {
         get
         {
            return m_mode;
         }
         set
         {
            m_mode = value;
            // update dock control only if control is in preview mode and NOT design mode
            m_coAssociatedRecordsGridDriver.UpdateDockedPropertiesGrid =
                ((!this.DesignMode) && (m_mode == ComponentMode.PREVIEW_MODE));
         }
      }

      public Boolean IsDirty()
      {
         return m_blnDirty;
      }

     

      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Unlike UpdatedPropertyHash, this returns the hash without committing an open editor. The
      /// setter replaces the instance that the validating and populate handlers write into and read
      /// from.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Dictionary<string, object> EditedPropertyHash
      {
          get
          {
              return m_editedPropertyHash;
          }
          set
          {
              m_editedPropertyHash = value;
          }
      }
      #endregion

      #region Items Tab UI Changes
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Boolean RecordDataChanged
      {
         get
         {
            return m_recordDataChanged;
         }
         set
         {
            m_recordDataChanged = value;
         }
      }
      #endregion

      /// <summary>
      /// An override selection, when set, takes precedence over the normal selections, and if it is
      /// a file record the result is empty. Otherwise each selected item record adds its current
      /// revision.
      /// </summary>
      public List<ItemRevision> SelectedItemRevs
      {
         get
         {
            List<ItemRevision> itemRevs = new List<ItemRevision>();

            if (m_coAssociatedRecordsSelectionSet.OverrideSelection != null)
            {
               COAssociatedRecordItem item = m_coAssociatedRecordsSelectionSet.OverrideSelection as COAssociatedRecordItem;
               if (item != null)
               {
                  itemRevs.Add(item.CurrentItemRev);
               }
            }
            else
            {
               foreach (ICOAssociatedRecord obj in m_coAssociatedRecordsSelectionSet.Selections)
               {
                  if (obj is COAssociatedRecordItem)
                  {
                     itemRevs.Add(((COAssociatedRecordItem)obj).CurrentItemRev);
                  }
               }
            }

            return itemRevs;

         }
      }

      /// <summary>
      /// An override selection, when set, takes precedence, and if it is an item record the result
      /// is empty. Otherwise each selected file record adds its current file version.
      /// </summary>
      public List<FileVersion> SelectedFileRevs
      {
         get
         {
            List<FileVersion> fileVersions = new List<FileVersion>();

            if (m_coAssociatedRecordsSelectionSet.OverrideSelection != null)
            {
               COAssociatedRecordFile fileRecord = m_coAssociatedRecordsSelectionSet.OverrideSelection as COAssociatedRecordFile;
               if (fileRecord != null)
               {
                  fileVersions.Add(fileRecord.CurrentFileVersion);
               }
            }
            else
            {
               foreach (ICOAssociatedRecord obj in m_coAssociatedRecordsSelectionSet.Selections)
               {
                  if (obj is COAssociatedRecordFile)
                  {
                     fileVersions.Add(((COAssociatedRecordFile)obj).CurrentFileVersion);
                  }
               }
            }

            return fileVersions;
         }
      }

      #region Clear
      /// <summary>
      /// Sends the next Populate down its initialization path, which reloads records, resets the
      /// per-type lists and checks permissions again. It also clears the dirty flag.
      /// </summary>
      public void Clear()
      {
         // if tab is not initialized, all the items should be cleared already
         m_initialized = false;
         m_blnDirty = false;
      }
      #endregion

      #region Auto Apply operation
      /// <summary>
      /// Called once records are stored, so IsDirty reports false until the next change.
      /// </summary>
      public void RecordsHaveSaved()
      {
         m_blnDirty = false;
      }
      #endregion

      #endregion

      #region Private methods

      #region Restricted Editing Support in CO
      /// <summary>
      /// Whether to set the editing mode in the associated items for current user in current approved CO. 
      /// </summary>
      public bool IsEditAllowedInApprovedECOForCurrentUser
      {
         // False until Populate has initialized at least once, because the permission check runs
         // only there.
         get
         {
            return m_isEditAllowedInApprovedCO;
         }
      }
      #endregion

      /// <summary>
      /// Loads records and refreshes the grid. The first call, or the first after Clear, forces a
      /// reload through the all-records viewer, resets the per-type lists, records the original
      /// master IDs and checks the approved-edit permission. Later calls reload only while
      /// m_forceRefresh is set. Both paths then pick a viewer, fill the grid and report viewer
      /// errors. Any exception is shown in an error dialog instead of reaching the caller.
      /// </summary>
      public void Populate()
      {
         if (m_allRecordsViewer == null)
         {
            // The first provider returned with items enabled is used as the source of the full
            // record list.
            m_allRecordsViewer = COAssociatedRecordViwerFactory.Instance.GetProviders(true)[0];
         }

         // Hides a no-permission message left from an earlier pass. HandleCurrentViewerException
         // shows it again if the error happens again.
         if ((m_popupMessageBar != null) && (m_popupMessageBar.Visible))
         {
            m_popupMessageBar.Hide(); //make sure to refresh every time, no caching
         }

         // With no change order or no all-records viewer there is nothing to load, so the grid
         // keeps whatever it showed.
         if ((m_currentCO == null) || (m_allRecordsViewer == null))
         {
            return;
         }

         try
         {
            if (!m_initialized)
            {
                  // The reload is forced for the initialization load and the flag is cleared
                  // afterwards. That way PopulateWithCurrentViewer, later in this method, does not
                  // reload a second time.
                  m_forceRefresh = true;
                
               //get all associated records stored in the database, forceRefresh is true.
               m_allRecordsViewer.GetAssociatedRecords(m_currentCO, m_associatedCORecords, m_forceRefresh);

               #region Items Tab UI Changes
               //reset the list.
               m_originalRecordIDs[RecordType.File] = new List<long>();
               // Fresh lists are created rather than cleared, so lists handed out earlier keep
               // their contents.
               m_originalRecordIDs[RecordType.Item] = new List<long>();

               m_deletedRecords[RecordType.File] = new List<ICOAssociatedRecord>();
               m_deletedRecords[RecordType.Item] = new List<ICOAssociatedRecord>();

               // Records the starting master IDs per type. For example, item records with master
               // IDs 5 and 8 and a file record with master ID 12 give Item [5, 8] and File [12].
               // Records of any other type are ignored.
               foreach (ICOAssociatedRecord record in m_associatedCORecords)
               {
                  if (record is COAssociatedRecordItem)
                  {
                     m_originalRecordIDs[RecordType.Item].Add(((COAssociatedRecordItem)record).CurrentItemRev.MasterID);
                  }
                  else if (record is COAssociatedRecordFile)
                  {
                     m_originalRecordIDs[RecordType.File].Add(((COAssociatedRecordFile)record).CurrentFileVersion.MasterId);
                  }
               }
               #endregion

               #region Restricted Editing Support in CO
               // The permission is checked once per initialization, and its result is cached for
               // ConfigureUI and the selection handler.
               m_isEditAllowedInApprovedCO = this.IsRestrictedEditAllowedForCurrentUser();
               #endregion

               m_forceRefresh = false;
            }
            else 
            {
               // An initialized tab reloads only when a no-permission error or a data change has
               // asked for it.
               if (m_forceRefresh)
               {
                     //get all associated records stored in the database, forceRefresh is true.
                     m_allRecordsViewer.GetAssociatedRecords(m_currentCO, m_associatedCORecords, m_forceRefresh);
                  m_forceRefresh = false;
               }
            }

            // UpdateViewers must run first because it may replace m_currentViewer, which the next
            // call fills the grid from.
            UpdateViewers();
            PopulateWithCurrentViewer(m_currentViewer);
            // Set only after the fill, so UpdateViewers above still saw the uninitialized state
            // and selected the first viewer.
            m_initialized = true;
            // Errors stored by the viewers during loading are reported only after the grid has
            // been filled.
            HandleCurrentViewerException();
         }
         catch (Exception ex)
         {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
         }
      }

      /// <summary>
      /// Reports an exception stored on the current viewer. For the no-permission code it shows the
      /// message bar and sets m_forceRefresh, so the next Populate reloads from the database. Any
      /// other error opens an error dialog. The finally block clears the stored exceptions on both
      /// viewers, so the same error is not reported twice.
      /// </summary>
      private void HandleCurrentViewerException()
      {
         try
         {
            //handle two associated items/files viewer error
            if (m_currentViewer.Excption != null)
            {
               // The error code is taken from the exception by the framework's parser and compared
               // as a string with NO_PERMISSION_ERROR_CODE.
               if (Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(m_currentViewer.Excption) == NO_PERMISSION_ERROR_CODE)
               {
                  //show access permission denied error in message bar
                  m_popupMessageBar.Message = Resource.noAccessToRecords;
                  m_popupMessageBar.Show();
                  m_forceRefresh = true;
               }
               else //other errors shows in message box
               {
                  Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(m_currentViewer.Excption, null);
               }
            }
         }
         finally
         {
            m_allRecordsViewer.Excption = null;
            m_currentViewer.Excption = null;
         }
      }

      private void PopupMessageBarControl_Click(object sender, EventArgs e)
      {
         Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.noAccessToRecords, Connectivity.Explorer.Framework.ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.Ok);
      }

      /// <summary>
      /// Decides which viewers the combo box offers and which one is current. The item viewer is
      /// offered unless the UI enablement cache disables items and the change order has no item
      /// iterations. For example, items disabled with an empty ItemIterationIds gives
      /// enableItemViewer false. The combo box is rebuilt only when the number of offered viewers
      /// changes.
      /// </summary>
      private void UpdateViewers()
      {
         bool canAddItem = (m_currentCO.ItemIterationIds != null) && (m_currentCO.ItemIterationIds.Count > 0);
         bool enableItemViewer = true; //always allow user to add items

         if ((Connectivity.Explorer.Document.ItemCOUIEnablementCache.Instance.ItemEnabled==false) && (canAddItem==false))
         { // no item in CO and item is not defined in UICO control, user is not alled to add an item
            enableItemViewer = false;
         }

         // Remembers the old count and viewer so the new provider list can be compared against
         // them.
         int previousCount = m_providersComboBox.Items.Count;
         ICOAssociatedRecordViewer currentViewer = m_currentViewer;
         List<ICOAssociatedRecordViewer> viewers = COAssociatedRecordViwerFactory.Instance.GetProviders(enableItemViewer);

         // A change in the number of viewers is the only sign that the offered set changed. A list
         // of the same length is not loaded into the combo box again.
         if (previousCount != (viewers.Count))
         {
            m_providersComboBox.Items.Clear();
            m_providersComboBox.Items.AddRange(viewers.ToArray());
            ICOAssociatedRecordViewer currentSelectViewer;
            // On the first populate the first viewer is always chosen, whatever was selected
            // before.
            if (!m_initialized)
            {
               currentSelectViewer = viewers[0];
            }
           else
            {
               // keep the current viewer value selected, but also should update it with new dynamic enabled control list: viewers
               //in one CO session, that the new viewers list may just not work.
                  if (currentViewer == null)
                  {
                     currentSelectViewer = viewers[0];
                  }
                  else
                  {
                     // Matches by runtime type rather than by reference, so a viewer of the same
                     // kind in the new list is chosen even if it is a different instance. If none
                     // matches, the first viewer is used.
                     currentSelectViewer = viewers.Find(
                             delegate(ICOAssociatedRecordViewer viewer)
                              {
                                 return viewer.GetType() == (currentViewer.GetType());
                              });
               
                     if (currentSelectViewer == null)
                     {
                        currentSelectViewer = viewers[0];
                     }
                  }
            }
            // When the selection actually changes, assigning SelectedItem raises
            // SelectedIndexChanged before m_currentViewer is updated on the next line. That
            // handler therefore sees a different viewer and fills the grid itself.
            m_providersComboBox.SelectedItem = currentSelectViewer;
            m_currentViewer = currentSelectViewer;
         }
         else
         {
            // With the same count, the existing selection is kept. Only on the first populate, or
            // when nothing is selected, does the first entry become current.
            if (!m_initialized || m_providersComboBox.SelectedItem == null)
            { // keep the current selected control
               if (m_providersComboBox.Items.Count > 0)
               {
                  m_providersComboBox.SelectedItem = m_providersComboBox.Items[0];
                  m_currentViewer = m_providersComboBox.SelectedItem as ICOAssociatedRecordViewer;
               }
            }
         }
      }

      /// <summary>
      /// Fills the grid from one viewer. It binds the driver to the cached property provider for
      /// associated records, reloads that provider's definitions, configures buttons and columns
      /// for the mode, then adds the viewer's rows to the driver and applies them. Exceptions reach
      /// the callers, which show them in a dialog.
      /// </summary>
      private void PopulateWithCurrentViewer(ICOAssociatedRecordViewer currentViewer)
      {
         if (currentViewer == null || m_isPopulating)
         {
            return;
         }

         // This guard stops a second populate from starting while one is in progress. It is
         // cleared in the PopulateComplete handler, or here if loading throws, so if the driver
         // never raises that event, later populates are skipped.
         m_isPopulating = true;
         try
         {
            PropertyProvider cachedProvider = Connectivity.Explorer.Framework.ExplorerApp.PropertyManager.GetProviderCache(typeof(ICOAssociatedRecord));
         m_coAssociatedRecordsGridDriver.SetContext(cachedProvider, null, true);
         if (cachedProvider != null)
         {
            // The definitions are refreshed before ConfigureUI, whose item-related column setup
            // reads them from the same provider cache.
            cachedProvider.ReloadDefinitions();
         }

         this.ConfigureUI(m_mode);

         //no caching, get them from db each time the current view changes.
         List<ICOAssociatedRecord> records = currentViewer.GetAssociatedRecords(m_currentCO, m_associatedCORecords, m_forceRefresh);
         m_coAssociatedRecordsGridDriver.AddObjects(records);
            m_coAssociatedRecordsGridDriver.Apply();
         }
         catch
         {
            m_isPopulating = false;
            throw;
         }
      }

      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Gives each item-related property a grid column with metadata. Columns are editable only in
      /// edit or new mode, and can always be filtered, grouped, moved and sorted. Definitions come
      /// from the item-related provider when one exists, otherwise from the change-order service.
      /// Existing metadata is replaced on every call, so a mode change takes effect, while a column
      /// is added only if it is missing. Finally, the control subscribes once to the enclosing
      /// CODetailForm's close.
      /// </summary>
      private void ConfigItemRelatedProperties(ComponentMode mode)
      {
         PropertyProvider itemRelatedUDPProvider = GetItemRelatedUDPProvider();
         if (itemRelatedUDPProvider != null)
         {
            m_itemRelatedPropertyItems.Clear();
            foreach (PropertyDefinition itemDef in itemRelatedUDPProvider.Definitions.Values)
            {
               m_itemRelatedPropertyItems.Add(itemDef);
            }
         }
         else
         {
            // Without the cached provider, the list is replaced by the service's definitions for
            // the current connection instead of being refilled.
            m_itemRelatedPropertyItems = Connectivity.Services.ChangeOrder.COServices.Instance.GetChangeOrderItemPropertyDefinitions(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection);
         }
         foreach (PropertyDefinition itemDef in m_itemRelatedPropertyItems)
         {
            GridState.ColumnMetaData metadata = new GridState.ColumnMetaData();
            metadata.Editable = (mode == ComponentMode.EDIT_MODE ||
                                 mode == ComponentMode.NEW_MODE);
            metadata.CanBeFiltered = true;
            metadata.CanBeGrouped = true;
            metadata.CanBeMoved = true;
            metadata.CanBeSorted = true;

            // Removing first lets Add install new metadata for a column that was set up in an
            // earlier mode.
            if (Customizer.State.ColumnSetupInfo.ContainsKey(itemDef.SystemName))
            {
               Customizer.State.ColumnSetupInfo.Remove(itemDef.SystemName);
            }
            Customizer.State.ColumnSetupInfo.Add(itemDef.SystemName, metadata);
            if (Customizer.State.Columns.Find(itemDef.SystemName) == null)
            {
               Customizer.State.Columns.Add(itemDef.SystemName);
            }
         }
         if (!m_subscribedToClose)
         {
             // Walks up the parent chain to the first CODetailForm. If the control is not yet
             // placed under one, the flag stays false and the next call tries again.
             Control parent = Parent;
             while (parent != null)
             {
                 CODetailForm coDetails = parent as CODetailForm;
                 if (coDetails != null)
                 {
                     coDetails.SubscribeToClose(new CODetailForm.CloseHandler(this.COItemsTabControl_OnClose));
                     m_subscribedToClose = true;
                     break;
                 }
                 else
                 {
                     parent = parent.Parent;
                 }
             }
         }
      }
      #endregion

      /// <summary>
      /// Sets grid editability and the Add and Remove buttons for the mode, then sets up the
      /// item-related columns. Only edit and new modes make the grid editable. In edit mode both
      /// buttons stay disabled for closed or cancelled orders, and for approved orders unless the
      /// cached permission allows editing. A mode that matches no case leaves editability and
      /// buttons unchanged, but columns are still configured.
      /// </summary>
      private void ConfigureUI(ComponentMode mode)
      {
         switch (mode)
         {
            #region EDIT MODE
            case ComponentMode.EDIT_MODE:
               COAssociatedRecordsGridView.OptionsBehavior.Editable = true;
               if (CurrentCO.StateName == "Closed" ||
                  CurrentCO.StateName == "Cancelled" ||
                  (CurrentCO.StateName == "Approved" && !m_isEditAllowedInApprovedCO))
               {
                  AddButton.Enabled = false;
                  RemoveButton.Enabled = false;
               }
               else
               {
                  // Add is also disabled when items are disabled in the enablement cache and the
                  // item viewer is the one selected.
                  if (!(Connectivity.Explorer.Document.ItemCOUIEnablementCache.Instance.ItemEnabled) && (m_providersComboBox.SelectedItem is Connectivity.Explorer.ChangeOrderFW.COAssociatedRecordItemsViewer))
                  { // item shall not be added
                     AddButton.Enabled = false;
                  }
                  else
                  {
                     AddButton.Enabled = true;
                  }
                  // Remove follows whether any grid rows are selected. The selection handler keeps
                  // it in step afterwards.
                  RemoveButton.Enabled = (COAssociatedRecordsGridView.SelectedRowsCount > 0);
               }
               break;
            #endregion
            #region NEW MODE
            case ComponentMode.NEW_MODE:
               COAssociatedRecordsGridView.OptionsBehavior.Editable = true;
               AddButton.Enabled = true;
               RemoveButton.Enabled = (COAssociatedRecordsGridView.SelectedRowsCount > 0);
               break;
            #endregion
            #region OPEN READONLY MODE
            case ComponentMode.OPEN_READONLY_MODE:
               this.COAssociatedRecordsGridView.OptionsBehavior.Editable = false;
               AddButton.Enabled = false;
               RemoveButton.Enabled = false;
               break;
            #endregion
            #region RESPOND MODE
            case ComponentMode.RESPOND_MODE:
               COAssociatedRecordsGridView.OptionsBehavior.Editable = false;
               AddButton.Enabled = false;
               RemoveButton.Enabled = false;
               break;
            #endregion
            #region PREVIEW MODE
            case ComponentMode.PREVIEW_MODE:
               COAssociatedRecordsGridView.OptionsBehavior.Editable = false;
               AddButton.Enabled = false;
               RemoveButton.Enabled = false;
               // Explorer object menus are switched on only in preview and add-comment modes. No
               // case switches them off.
               m_coAssociatedRecordsGridDriver.EnableExplorerObjectMenus = true;
               break;
            #endregion
            #region ADD COMMENT MODE
            case ComponentMode.ADD_COMMENT_MODE:
               this.COAssociatedRecordsGridView.OptionsBehavior.Editable = false;
               AddButton.Enabled = false;
               RemoveButton.Enabled = false;
               m_coAssociatedRecordsGridDriver.EnableExplorerObjectMenus = true;
               break;
            #endregion
            #region MARKUP MODE
            case ComponentMode.MARKUP_MODE:
               this.COAssociatedRecordsGridView.OptionsBehavior.Editable = false;
               AddButton.Enabled = false;
               RemoveButton.Enabled = false;
               break;
            #endregion
         }

         // Runs for every mode, so column editability always matches the mode just applied.
         ConfigItemRelatedProperties(mode);
      }

      

      /// <summary>
      /// Adds item revisions that come from outside the tab. A revision is skipped when an item
      /// record with the same master ID already exists, even at another iteration. Duplicates
      /// within the list are caught too, because each new record is added before the next is
      /// checked. A null list does nothing, but an empty list still marks the tab dirty, notifies
      /// listeners and repopulates.
      /// </summary>
      public void ExternallyAddItem(List<Connectivity.Services.Item.ItemRevision> itemRevisions)
      {
         if (itemRevisions != null)
         {
            //Sometime user can external add same item and add file at the same time of modifying an item
            //from inside of CAD client.
            //Using this  to prevent add same item to CO.

            foreach (Connectivity.Services.Item.ItemRevision rev in itemRevisions)
            {
               bool rowFound = false;
               foreach (ICOAssociatedRecord record in m_associatedCORecords)
               {
                  COAssociatedRecordItem itemRecord = record as COAssociatedRecordItem;
                  if ((itemRecord != null) && (itemRecord.CurrentItemRev.MasterID == rev.MasterID))
                  {
                     rowFound = true;
                     break;
                  }
               }
               if (!rowFound)
               {
                  m_associatedCORecords.Add(new COAssociatedRecordItem(rev, m_currentCO.Id));
               }
            }

            m_blnDirty = true;

            List<ItemRevision> itemRevList;
            List<FileVersion> fileVersionList;

            // Writes the records onto the change order and returns the item and file lists that
            // listeners receive.
            COAssociatedRecordUtils.UpdateCurrentCOWithRecords(m_currentCO, m_associatedCORecords, out itemRevList, out fileVersionList);
            
            if (OnRecordsChanged != null)
            {
               OnRecordsChanged(itemRevList, fileVersionList);   // notify all interested parties about change in records
            }

            // m_forceRefresh is not set here, so Populate skips its reload path and only refreshes
            // the viewers and the grid.
            Populate();
         }
      }

      /// <summary>
      /// File counterpart of ExternallyAddItem. A version is skipped when a file record with the
      /// same master ID exists, then the tab is marked dirty, the change order updated, listeners
      /// notified and the grid repopulated.
      /// </summary>
      public void ExternallyAddFile(List<Connectivity.Services.Document.FileVersion> newAddedFileVersions)
      {
         if (newAddedFileVersions != null)
         {
            foreach (Connectivity.Services.Document.FileVersion rev in newAddedFileVersions)
            {
               bool rowFound = false;
               foreach (ICOAssociatedRecord record in m_associatedCORecords)
               {
                  COAssociatedRecordFile fileRecord = record as COAssociatedRecordFile;
                  if ((fileRecord != null) && (fileRecord.CurrentFileVersion.MasterId == rev.MasterId))
                  {
                     rowFound = true;
                     break;
                  }
               }
               if (!rowFound)
               {
                  m_associatedCORecords.Add(new COAssociatedRecordFile(rev, m_currentCO.Id));
               }
            }

            m_blnDirty = true;

            List<ItemRevision> itemRevList;
            List<FileVersion> fileVersionList;

            COAssociatedRecordUtils.UpdateCurrentCOWithRecords(m_currentCO, m_associatedCORecords, out itemRevList, out fileVersionList);
            if (OnRecordsChanged != null)
            {
               OnRecordsChanged(itemRevList, fileVersionList);   // notify all interested parties about change in records
            }

            Populate();
         }
      }
      #region Items Tab UI Changes
      /// <summary>
      /// Opens a search dialog prepared by the current viewer. On OK, the viewer turns the chosen
      /// objects into records, using the deleted-records lists and the working list. The dirty flag
      /// is set on OK even when nothing is added. When records are added, listeners receive the new
      /// lists and the grid repopulates.
      /// </summary>
      public void AddRecords()
      {
         if (m_currentViewer == null)
         {
            return;
         }

         AdvancedSearchForm search = new AdvancedSearchForm(true, false);
         m_currentViewer.SetInitialSearchProvider(search);
         // Double-clicking a result closes the dialog with OK, so it continues exactly as if the
         // OK button were pressed.
         search.SearchResultDblClicked += OnSearchResultDoubleClicked;

         if (search.ShowDialog() == DialogResult.OK)
         {
            m_blnDirty = true;

            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
               // A wait cursor is shown while the viewer adds the objects and the grid
               // repopulates, and restored when the using block ends.
               List<ICOAssociatedRecord> addedRecords = m_currentViewer.AddSelectedObjects(m_currentCO, search.SelectionSet.Objects, m_deletedRecords, m_associatedCORecords);
               if ((addedRecords != null) && (addedRecords.Count > 0))
               {
                  //we have added rows, fire a data change event so that clients can update iterations if required
                  RaiseDataChangeEvent();
                  Populate();

                  // Remove is enabled when the change order holds more than one associated item
                  // master ID or more than one file master ID.
                  if ((m_currentCO.AssociatedItemMasterIds.Count > 1) || (m_currentCO.AssociatedFileMasterIds.Count > 1))
                  {
                     RemoveButton.Enabled = true;
                  } 
               }
            }
         }
      }

      /// <summary>
      /// Closes the sending dialog with OK. Senders that are not ExplorerDialog instances are
      /// ignored.
      /// </summary>
      private void OnSearchResultDoubleClicked(object sender, IExplorerObject explorerObject)
      {
         ExplorerDialog dialog = sender as ExplorerDialog;
         if (dialog != null)
         {
            dialog.DialogResult = DialogResult.OK;
            dialog.Close();
         }
      }

      /// <summary>
      /// After this, CurrentCO is null, so OnDataChange and Populate return early if they are still
      /// called. Setting CurrentCO again subscribes once more.
      /// </summary>
      public void Deactivate()
      {
         // concludes this instance
         m_currentCO = null;
         // Removing a new delegate instance works because delegate equality compares the target
         // object and the method.
         ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(OnDataChange);
      }
      #endregion
      #region Restricted Editing Support in CO
      /// <summary>
      /// Whether to set restricted editing mode for current user.
      /// </summary>
      /// <returns></returns>
      private bool IsRestrictedEditAllowedForCurrentUser()
      {
         // Asks whether the current user holds the approved-edit permission, identified by the
         // constant above.
         return Connectivity.Explorer.Document.RequestWrapper.IsUserAllowed(EDIT_CO_AFTER_APPROVAL_PERMISSION);
      }
      #endregion
      #endregion
      #region Event Methods

      private void AddButton_Click(object sender, EventArgs e)
      {
         #region Items Tab UI Changes
         AddRecords();
         #endregion
      }

      /// <summary>
      /// Lets the current viewer remove the selected grid objects, passing the original IDs and
      /// deleted-records lists so it can track removals. The grid is then repopulated and listeners
      /// notified. Nothing happens when there is no viewer or no selected object.
      /// </summary>
      private void RemoveButton_Click(object sender, EventArgs e)
      {
         #region Items Tab UI Changes
         if (m_currentViewer == null)
         {
            return;
         }

         IList<IExplorerObject> items = m_coAssociatedRecordsGridDriver.GetSelectedObjects();
         if (items.Count <= 0)
         {
            return;
         }

         m_blnDirty = true;

         m_currentViewer.RemoveSelectedObjects(m_currentCO, m_coAssociatedRecordsGridDriver.GetSelectedObjects(), m_originalRecordIDs, m_deletedRecords, m_associatedCORecords);

         // Populate runs before the event, so the grid already shows the reduced list when
         // listeners are told.
         Populate();
         RaiseDataChangeEvent();

         // When the grid is left with no rows, Remove is disabled because there is nothing left to
         // remove.
         if (COAssociatedRecordsGridView.RowCount < 1)
         {
            RemoveButton.Enabled = false;
         } 
         #endregion
      }

      /// <summary>
      /// Splits the working list into item revisions and file versions in one pass and raises
      /// OnRecordsChanged. Unlike the external add methods, it does not write the records onto the
      /// change order.
      /// </summary>
      private void RaiseDataChangeEvent()
     {
         List<ItemRevision> itemRevList = new List<ItemRevision>();
         List<FileVersion> fileVersionList = new List<FileVersion>();

         foreach (ICOAssociatedRecord record in m_associatedCORecords)
         {
            if (record is COAssociatedRecordItem)
            {
               itemRevList.Add(((COAssociatedRecordItem)record).CurrentItemRev);
            }
            else if (record is COAssociatedRecordFile)
            {
               fileVersionList.Add(((COAssociatedRecordFile)record).CurrentFileVersion);
            }
         }

         if (OnRecordsChanged != null)
         {
            OnRecordsChanged(itemRevList, fileVersionList);   // notify all interested parties about change in records
         }
      }
      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Checks that the edited text parses as the property's managed type, using the current
      /// culture. For example, "12.5" fails for Int32 but passes for Double, and "yes" fails for
      /// Boolean because Boolean.Parse accepts only true or false. Types not listed always pass.
      /// </summary>
      private bool ValidateCell(PropertyDefinition propDef, Type valueType, object editValue)
      {
         string editedValue = editValue.ToString();
         if (valueType == typeof(Byte))
         {
            try
            {
               Byte.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(Int16))
         {
            try
            {
               Int16.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(Int32))
         {
            try
            {
               Int32.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(Int64))
         {
            try
            {
               Int64.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(Single))
         {
            try
            {
               Single.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(Double))
         {
            try
            {
               Double.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(DateTime))
         {
            try
            {
               DateTime.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(Boolean))
         {
            try
            {
               Boolean.Parse(editedValue);
            }
            catch
            {
               return false;
            }
         }
         else if (valueType == typeof(String))
         {
            // A string with a value list must exactly match one of the list's display texts, with
            // case mattering. A string without a list always passes.
            if ((propDef.ValueList != null) && (propDef.ValueList.Count > 0))
            {
               bool findit = false;
               foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition.EnumeratedValue valuePair in propDef.ValueList)
               {
                  if (editedValue.Equals(valuePair.Display))
                  {
                     findit = true;
                  }
               }
               return findit;
            }
            return true;
         }

         return true;
      }
      #endregion
      /// <summary>
      /// Cancels editing on file rows, so only item rows can be edited inline.
      /// </summary>
      private void COAssociatedItemsGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
      {
         IExplorerObject obj = m_coAssociatedRecordsGridDriver.GetFocusedObject();
         if (obj is COAssociatedRecordFile)
         {
            e.Cancel = true;
         }
      }

      /// <summary>
      /// Gives the active editor the normal window background and this control's text color.
      /// </summary>
      private void COAssociatedRecordsGridView_ShownEditor(Object sender, EventArgs e)
      {
         BaseEdit editor = COAssociatedRecordsGridView.ActiveEditor;
         if (editor != null)
         {
            editor.BackColor = SystemColors.Window;
            editor.ForeColor = ForeColor;
         }
      }
      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Looks through the providers of the cached multi-provider for one whose name equals the
      /// item-related resource string. If several match, the last one wins, and null is returned
      /// when none does.
      /// </summary>
      private PropertyProvider GetItemRelatedUDPProvider()
      {
            MultiPropertyProvider multiProvider = Connectivity.Explorer.Framework.ExplorerApp.PropertyManager.GetProviderCache(typeof(ICOAssociatedRecord)) as MultiPropertyProvider;
         PropertyProvider itemRelatedUDPProvider = null;
         foreach (PropertyProvider providerCache in multiProvider.Providers)
         {
            if (providerCache.Name == Resource.IDS_CO_ITEMRELATEDUDP_NAME)
            {
               itemRelatedUDPProvider = providerCache;
            }
         }
         return itemRelatedUDPProvider;
      }
      /// <summary>
      /// Validates an inline edit in an item-related property column and stores accepted values in
      /// m_editedPropertyHash. Invalid numeric input is replaced with "0" and accepted, so typing
      /// "abc" in an Int32 column stores "0". Other invalid values leave e.Valid false, and the
      /// grid rejects the edit. Values are stored only for item rows.
      /// </summary>
      private void COAssociatedItemsGridView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
      {
         PropertyProvider itemRelatedUDPProvider = GetItemRelatedUDPProvider();
         if (itemRelatedUDPProvider == null)
         {
            return;
         }

         IExplorerObject selectedObj = null;
         PropertyDefinition propDef = null;
         GridColumn column = COAssociatedRecordsGridView.FocusedColumn;
         DataRow focusedRow = null;
         int rowHandle = COAssociatedRecordsGridView.FocusedRowHandle;
         focusedRow = COAssociatedRecordsGridView.GetDataRow(rowHandle);

         if (column != null)
         {
            propDef = itemRelatedUDPProvider.Definitions[column.FieldName];
         }

         if (propDef != null)
         {
            Type valueType = Connectivity.Explorer.Framework.FoundationRequestWrapper.ConvertPropertyDefinitionDataTypeToManaged(propDef.DataType);
            if (valueType == typeof(DateTime))
            {
               if (e.Value == null)
               { // Autodesk.DataManagement.Client.Framework.Forms.UDP user controls doesn't handle with null DateTime properly.
                  e.Value = DateTime.Now;
               }
            }
            // ValidateCell decides validity by parsing the value as the type derived from the
            // definition's data type.
            e.Valid = ValidateCell(propDef, valueType, e.Value);

            // Also if the UDP value is not a valid int32 (for Int16, Int32, Int64), then reset it to be 0.
            // because the enumerator values are descreted in int32.
            if ((valueType == typeof(Int16))
               || (valueType == typeof(Int32))
               || (valueType == typeof(Int64))
               || (valueType == typeof(Single))
               || (valueType == typeof(Double)))
            {
               if (!e.Valid)
               { //e.Valid is false only when the user is editing the UDP inline and it is numeric and it is not valid.
                  e.Value = "0";
                  e.Valid = true;
               }
            }

            if (e.Valid)
            {
               selectedObj = m_coAssociatedRecordsGridDriver.GetRowExplorerObject(rowHandle);
               COAssociatedRecordItem itemRecord = selectedObj as COAssociatedRecordItem;
               if (itemRecord == null)
               {
                  return;
               }

               // Uses the same key format that PopulateComplete builds from a column's property
               // key, so this edit is found again after a reload.
               string restoreKey = itemRecord.CurrentItemRev.MasterID.ToString() + " " + propDef.SystemName;
               if (m_editedPropertyHash.ContainsKey(restoreKey))
               {
                  //some time editor continuously saved editing value, though user didn't edit the value.
                  m_editedPropertyHash[restoreKey] = e.Value;
               }
               else
               {
                  m_editedPropertyHash.Add(restoreKey, e.Value);
               }
            }
         }
      }

      /// <summary>
      /// Runs when the driver finishes a fill. Only when a fill started by
      /// PopulateWithCurrentViewer is pending, it clears the guard and writes stored edits back
      /// into matching rows, so edits survive a reload. For each item row and grid column, the key
      /// "&lt;master ID&gt; &lt;property key&gt;" is looked up. A value is copied in when the key
      /// is found and the row's table has that column.
      /// </summary>
      private void COAssociatedItemsGridDriver_PopulateComplete(object sender, EventArgs e)
      {
         if (m_isPopulating)
         {
            m_isPopulating = false;
            //apply the modified UDP map so that we can refresh the UDP and show modified data.
            for (int rowHandle = 0; rowHandle < COAssociatedRecordsGridView.RowCount; rowHandle++)
            {
               IExplorerObject selectedObj = this.m_coAssociatedRecordsGridDriver.GetRowExplorerObject(rowHandle);
               COAssociatedRecordItem itemRecord = selectedObj as COAssociatedRecordItem;
               if (itemRecord != null)
               {
                  for (int colIndex = 0; colIndex < this.m_coAssociatedRecordsGridDriver.Customizer.State.Columns.Count; colIndex++)
                  {
                     GridState.GridColumnData columnData = this.m_coAssociatedRecordsGridDriver.Customizer.State.Columns[colIndex] as GridState.GridColumnData;

                     string restoreKey = itemRecord.CurrentItemRev.MasterID.ToString() + " " + columnData.PropertyKey;

                     if (m_editedPropertyHash.ContainsKey(restoreKey))
                     {
                        DataRow focusedRow = this.COAssociatedRecordsGridView.GetDataRow(rowHandle);
                        // Skips grid columns that have no matching column in the row's data table.
                        if (focusedRow.Table.Columns.Contains(columnData.PropertyKey))
                        {
                           focusedRow[columnData.PropertyKey] = m_editedPropertyHash[restoreKey];
                        }
                     }
                  }
               }
            }
            // Apply may raise this event again, but the guard is already cleared, so the
            // write-back does not repeat.
            m_coAssociatedRecordsGridDriver.Apply();
         }

         // Logged on every completion, whether or not edits were written back.
         Connectivity.Explorer.Framework.PerformanceLoggingUtil.LogPerformanceMessage("COAssociatedItemsGridDriver_PopulateComplete_Finished");
      }

      /// <summary>
      /// Registered with CODetailForm as its close handler. In edit or new mode, the item-related
      /// columns and their metadata are removed from the customizer state, so they are not kept
      /// past this form.
      /// </summary>
      public void COItemsTabControl_OnClose()
      {
         //set focus to this parent if currently has not.
         if (this.Parent != null)
         { //set the foucs to the parent control.
            this.Parent.Focus(); // this will let validate 
         }
         if (this.Mode == ComponentMode.EDIT_MODE || this.Mode == ComponentMode.NEW_MODE)
         {
            foreach (PropertyDefinition itemDef in m_itemRelatedPropertyItems)
            {
               if (Customizer.State.ColumnSetupInfo.ContainsKey(itemDef.SystemName))
               {
                  Customizer.State.ColumnSetupInfo.Remove(itemDef.SystemName);
               }
               if (Customizer.State.Columns.Find(itemDef.SystemName) != null)
               {
                  Customizer.State.Columns.Remove(itemDef.SystemName);
               }
            }
         }
      }

      /// <summary>
      /// Chooses the editor for each item-related cell. A property with a value list gets the
      /// shared combo box with typing disabled, so only entries can be picked. A date property gets
      /// the shared date editor without a clear button. A column named "itemicon", in any case,
      /// gets an image editor. A later assignment overrides an earlier one.
      /// </summary>
      private void COAssociatedItemsGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
      {
         PropertyProvider itemRelatedUDPProvider = GetItemRelatedUDPProvider();
         if (itemRelatedUDPProvider == null)
         {
            return;
         }

         PropertyDefinition propDef = itemRelatedUDPProvider.Definitions[e.Column.FieldName];
         if (propDef == null)
         {
            return;
         }
         //combobox editor handles with  enumerated value list.
         if (propDef.ValueList != null && 0 < propDef.ValueList.Count)
         {
            // The combo editor's entries are filled separately in
            // COAssociatedItemsGridView_FocusedColumnChanged.
            m_comboPropertyEditor.TextEditStyle = TextEditStyles.DisableTextEditor;
            e.RepositoryItem = m_comboPropertyEditor;
         }
         //set date editor.
         Type valueType = Connectivity.Explorer.Framework.FoundationRequestWrapper.ConvertPropertyDefinitionDataTypeToManaged(propDef.DataType);
         if (valueType == typeof(DateTime))
         {
            m_datePropertyEditor.ShowClear = false;
            e.RepositoryItem = m_datePropertyEditor;
         }

         try
         {
            //set image editor for item icon
            if (e.Column.FieldName.ToLower() == "itemicon")
            {
               RepositoryItemImageEdit imageEdit = new RepositoryItemImageEdit();
               e.RepositoryItem = imageEdit;
            }
         }
         catch (Exception)
         {
         }
      }
      #endregion
      #region Tooltips are required in CO Items tab
      /// <summary>
      /// Keeps Remove in step with the selection. This happens in new mode, and in edit mode unless
      /// the order is closed, cancelled, or approved without the edit permission. Other modes leave
      /// the button alone.
      /// </summary>
      private void COAssociatedItemsGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         if (m_mode == ComponentMode.EDIT_MODE)
         {
            if (CurrentCO.StateName != "Closed" &&
                CurrentCO.StateName != "Cancelled" &&
                (CurrentCO.StateName != "Approved" || m_isEditAllowedInApprovedCO))
            {
               RemoveButton.Enabled = (COAssociatedRecordsGridView.SelectedRowsCount > 0);
            }
         }
         if (m_mode == ComponentMode.NEW_MODE)
         {
            RemoveButton.Enabled = (COAssociatedRecordsGridView.SelectedRowsCount > 0);
         }
      }

      /// <summary>
      /// Any cell change marks the tab dirty before validation runs.
      /// </summary>
      private void COAssociatedItemsGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
      {
         m_blnDirty = true;
      }
      #endregion
      #region Adding Item-related User Defined Properties
      /// <summary>
      /// Reacts to application-wide data changes. Each associated master ID is mapped to its
      /// current iteration or version ID, and entries are overwritten for objects in the change
      /// list's updates. For example, an item master 7 at iteration 70 with an update to iteration
      /// 71 gives itemsAdded[7] = 71 and counts as a change. Without any match it returns.
      /// Otherwise the change order's ID lists are replaced, the changed and force-refresh flags
      /// set, and Populate reloads.
      /// </summary>
      private void OnDataChange(object sender, DataChangeEventArgs e)
      {
         if ((CurrentCO == null) || (m_associatedCORecords == null) )
         {
            return;
         }

         Dictionary<long, long> itemsAdded = new Dictionary<long, long>();
         Dictionary<long, long> filesAdded = new Dictionary<long, long>();
         foreach (ICOAssociatedRecord record in m_associatedCORecords)
         {
            // Any record that is not an item record is handled as a file record.
            if (record is COAssociatedRecordItem)
            {
               COAssociatedRecordItem itemRecord = record as COAssociatedRecordItem;
               itemsAdded[itemRecord.CurrentItemRev.MasterID] = itemRecord.CurrentItemRev.IterationID;
            }
            else
            {
               COAssociatedRecordFile fileRecord = record as COAssociatedRecordFile;
               filesAdded[fileRecord.CurrentFileVersion.MasterId] = fileRecord.CurrentFileVersion.VersionId;
            }
         }

         bool iterationChanged = false;
         // Each update is tried as both an item and a file object, and only objects whose master
         // ID is already associated count as a change.
         foreach (ExplorerChangeList.UpdateContext updateContext in e.ChangeList.Updates)
         {
            ItemRevisionExplorerObject itemExplorerObj = updateContext.Object as ItemRevisionExplorerObject;
            if ((itemExplorerObj != null) && (itemsAdded.ContainsKey(itemExplorerObj.ItemRevision.MasterID)))
            {
               itemsAdded[itemExplorerObj.ItemRevision.MasterID] = itemExplorerObj.ItemRevision.IterationID;
               iterationChanged = true;
            }

            FileExplorerObject fileExplroerObj = updateContext.Object as FileExplorerObject;
            if ((fileExplroerObj != null) && (filesAdded.ContainsKey(fileExplroerObj.File.MasterId)))
            {
               filesAdded[fileExplroerObj.File.MasterId] = fileExplroerObj.File.FileVersion.VersionId;
               iterationChanged = true;
            }
         }

         if (!iterationChanged)
         {
            return;
         }

         List<long> iterationIds = new List<long>();
         List<long> fileRevIDs = new List<long>();

         #region Item Lifecycle propogation
         if ((CurrentCO.StateName != "Cancelled") && (CurrentCO.StateName != "Closed"))
         {
            // For open orders, the new lists hold one ID per associated master, taken from the
            // updated maps.
            foreach (long newIterationId in itemsAdded.Values)
            {
               iterationIds.Add(newIterationId);
            }
            foreach (long newFileId in filesAdded.Values)
            {
               fileRevIDs.Add(newFileId);
            }
         }
         else
         { //for cancelled or Closed Co, we need to read the iteration id from db,the close one is not propagated by CO.
             ChangeOrder updatedChang = ChangeOrderMgr.Instance.GetChangeOrderById(CurrentCO.Id, true);
            iterationIds.AddRange(updatedChang.ItemIterationIds);
            fileRevIDs.AddRange(updatedChang.FileVersionIds);
         }
         #endregion

         // When both lists are empty, the change order and grid are left untouched.
         if ((iterationIds.Count != 0) || (fileRevIDs.Count != 0))
         {
            CurrentCO.ItemIterationIds = iterationIds;
            CurrentCO.FileVersionIds = fileRevIDs;
            m_recordDataChanged = true;
            m_forceRefresh = true;
            Populate();
         }
      }

      /// <summary>
      /// One combo editor serves every value-list column, so its entries are replaced with the
      /// focused property's display values each time focus moves to such a column.
      /// </summary>
      private void COAssociatedItemsGridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
      {
         PropertyProvider itemRelatedUDPProvider = GetItemRelatedUDPProvider();
         if (itemRelatedUDPProvider == null || e.FocusedColumn == null)
         {
            return;
         }

         PropertyDefinition propDef = itemRelatedUDPProvider.Definitions[e.FocusedColumn.FieldName];
         if (propDef == null)
         {
            return;
         }
         if (propDef.ValueList != null && 0 < propDef.ValueList.Count)
         {
            m_comboPropertyEditor.Items.Clear();

            for (int i = 0; i < propDef.ValueList.Count; i++)
            {
               m_comboPropertyEditor.Items.Add(propDef.ValueList[i].Display);
            }
         }
      }
      #endregion
      #endregion


      public ExplorerSelectionSet SelectionSet
      {
         get
         {
            return m_coAssociatedRecordsSelectionSet;
         }
      }

      public System.Windows.Forms.Control Control
      {
         get
         {
            return this;
         }
      }

      /// <summary>
      /// The driver's customizer, whose state ConfigItemRelatedProperties and
      /// COItemsTabControl_OnClose change.
      /// </summary>
      public ICustomizer Customizer
      {
         get
         {
            return m_coAssociatedRecordsGridDriver.Customizer;
         }
      }

      public CommandProviderSet CommandProviders
      {
         get
         {
            return m_coAssociatedRecordsGridDriver.DefaultProviderSet;
         }
      }

      protected CommandProviderSet m_commandProviders = new CommandProviderSet();
      /// <summary>
      /// Shared by the grid driver and the selection properties. It is built here so the
      /// constructor can configure it before creating the driver.
      /// </summary>
      ExplorerSelectionContainer m_coAssociatedRecordsSelectionSet = new ExplorerSelectionContainer();

      /// <summary>
      /// When a different viewer is picked, hides the message bar, fills the grid from that viewer
      /// and reports its errors. Picking the viewer already shown does nothing. Exceptions are
      /// shown in a dialog instead of reaching the combo box.
      /// </summary>
      private void m_providersComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            ICOAssociatedRecordViewer currentSelectViewer = m_providersComboBox.SelectedItem as ICOAssociatedRecordViewer;
            if (m_currentViewer != currentSelectViewer)
            {
               if ((m_popupMessageBar != null) && (m_popupMessageBar.Visible))
               {
                  m_popupMessageBar.Hide(); //make sure to refresh every time, no caching
               }

               // Updated before the fill, so PopulateWithCurrentViewer and
               // HandleCurrentViewerException both work with the newly chosen viewer.
               m_currentViewer = currentSelectViewer;
               PopulateWithCurrentViewer(m_currentViewer);
               HandleCurrentViewerException();
            }
         }
         catch (Exception ex)
         {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
         }
      }
   }
}
