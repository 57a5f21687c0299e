/*
 * Dialog for managing change-order routings. It loads every routing once from a ChangeOrderMgr
 * into a working list, shows all of them in one grid and the active ones in a second grid, and
 * lets the user move routings between the grids by dragging. Activations, deactivations and the
 * default choice are held in memory and in two pending lists until Done sends them to the manager.
 * Add, Edit and Delete go through the edit dialog or the manager straight away. RefreshGrid
 * rebuilds both grids from the working list after every change, and m_focusGridView tells the
 * buttons which grid they act on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Common;
using Connectivity.Common.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Explorer.Foundation;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// Summary description for RoutingForm.
    /// </summary>
    public class RoutingForm : global::Connectivity.Explorer.Framework.ExplorerDialog
    {
        /// <summary>
        /// Working copy of all routings; every grid row and every pending change refers to objects
        /// in this list.
        /// </summary>
        private List<Routing> m_Routings = new List<Routing>();
        private DevExpress.XtraGrid.GridControl m_allRoutingGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_allRoutingGridView;
        private DevExpress.XtraGrid.GridControl m_activeRoutingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_activeRoutingGridView;
		private System.Windows.Forms.Button m_addBtn;
		private System.Windows.Forms.Button m_defaultBtn;
		private System.Windows.Forms.Button m_doneBtn;
		private System.Windows.Forms.Button m_cancelBtn;
		private System.Windows.Forms.Button m_helpBtn;
        private System.Windows.Forms.Button m_editBtn;
        private System.Windows.Forms.Button m_deleteBtn;
        private Label label1;
        private Label label2;
        private Label label3;
        private ImageList imageListIcon;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Routings dragged out of the active grid whose deactivation Done still has to send; an
        /// entry is dropped again if the same routing is reactivated first.
        /// </summary>
        private List<RoutingIcon> m_deactivateList = new List<RoutingIcon>();
        private ChangeOrderMgr m_coMgr;
        /// <summary>
        /// Routings dragged into the active grid whose activation Done still has to send; mirrors
        /// m_deactivateList so a routing is never queued in both.
        /// </summary>
        private List<RoutingIcon> m_activateList = new List<RoutingIcon>();
        /// <summary>
        /// True only while a drag started in the all-routings grid is running; the active grid's
        /// drop handler uses it to tell where the dragged row came from.
        /// </summary>
        private bool m_allRoutingGridDrag = false;
        /// <summary>
        /// True only while a drag started in the active grid is running; checked by the
        /// all-routings grid's drop handler.
        /// </summary>
        private bool m_activatedRoutingGridDrag = false;

        /// <summary>
        /// Grid that last got focus; SetButtonState, Edit, Delete and RefreshGrid act on its
        /// focused row.
        /// </summary>
        private GridView m_focusGridView;
        /// <summary>
        /// Routing that was default when the dialog opened, or after Delete had to commit a new
        /// default; null if no routing was default.
        /// </summary>
        private Routing m_defaultRoutingMemo = null;
        /// <summary>
        /// Set when the in-memory default differs from m_defaultRoutingMemo; Delete reads it to see
        /// whether an uncommitted default change must be sent first.
        /// </summary>
        private bool m_defaultRoutingChanged = false;

		public RoutingForm()
		{
			InitializeComponent();
            // The image must be added before RefreshGrid runs, because the active grid sizes its
            // IsDefault column from Images[0].
            imageListIcon.Images.Add(Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Routing_16));
            //init
            m_focusGridView = m_allRoutingGridView;
            // Routings are fetched once here; later changes work on this list and are never
            // reloaded from the manager.
            m_coMgr = new ChangeOrderMgr();
            m_Routings = m_coMgr.GetRoutings();

            // The memo must be taken after loading and before any user change so it holds the
            // default as loaded.
            SaveDefaultRoutingMemo();

            //load grid
            RefreshGrid(null, null);

            // Starts with the all-routings grid focused, since m_focusGridView was set to it
            // above.
            SetGridFocus(m_focusGridView);


		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the base dialog handles the rest.
			if (disposing)
			{
				if (null != components)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingForm));
            this.m_allRoutingGrid = new DevExpress.XtraGrid.GridControl();
            this.m_allRoutingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_activeRoutingGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_activeRoutingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_addBtn = new System.Windows.Forms.Button();
            this.m_defaultBtn = new System.Windows.Forms.Button();
            this.m_doneBtn = new System.Windows.Forms.Button();
            this.m_cancelBtn = new System.Windows.Forms.Button();
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.m_editBtn = new System.Windows.Forms.Button();
            this.m_deleteBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.imageListIcon = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_allRoutingGrid
            // 
            this.m_allRoutingGrid.AllowDrop = true;
            resources.ApplyResources(this.m_allRoutingGrid, "m_allRoutingGrid");
            // 
            // m_allRoutingGrid.EmbeddedNavigator
            // 
            this.m_allRoutingGrid.EmbeddedNavigator.Name = "";
            this.m_allRoutingGrid.MainView = this.m_allRoutingGridView;
            this.m_allRoutingGrid.Name = "m_allRoutingGrid";
            this.m_helpProviderDialog.SetShowHelp(this.m_allRoutingGrid, ((bool)(resources.GetObject("m_allRoutingGrid.ShowHelp"))));
            this.m_allRoutingGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_allRoutingGridView});
            this.m_allRoutingGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_allRoutingGrid_DragEnter);
            this.m_allRoutingGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_allRoutingGrid_DragDrop);
            this.m_allRoutingGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_allRoutingGrid_MouseMove);
            this.m_allRoutingGrid.GotFocus += new System.EventHandler(this.m_allRoutingGrid_GotFocus);
            this.m_allRoutingGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_allRoutingGrid_MouseDown);
            // 
            // m_allRoutingGridView
            // 
            this.m_allRoutingGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_allRoutingGridView.GridControl = this.m_allRoutingGrid;
            resources.ApplyResources(this.m_allRoutingGridView, "m_allRoutingGridView");
            this.m_allRoutingGridView.Name = "m_allRoutingGridView";
            this.m_allRoutingGridView.OptionsBehavior.Editable = false;
            this.m_allRoutingGridView.OptionsCustomization.AllowFilter = false;
            this.m_allRoutingGridView.OptionsCustomization.AllowGroup = false;
            this.m_allRoutingGridView.OptionsCustomization.AllowSort = false;
            this.m_allRoutingGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_allRoutingGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_allRoutingGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_allRoutingGridView.OptionsNavigation.UseTabKey = false;
            this.m_allRoutingGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_allRoutingGridView.OptionsView.ShowGroupedColumns = true;
            this.m_allRoutingGridView.OptionsView.ShowGroupPanel = false;
            this.m_allRoutingGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_allRoutingGridView_CustomDrawCell);
            this.m_allRoutingGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_allRoutingGridView_FocusedRowChanged);
            // 
            // m_activeRoutingGridControl
            // 
            this.m_activeRoutingGridControl.AllowDrop = true;
            resources.ApplyResources(this.m_activeRoutingGridControl, "m_activeRoutingGridControl");
            // 
            // m_activeRoutingGridControl.EmbeddedNavigator
            // 
            this.m_activeRoutingGridControl.EmbeddedNavigator.Name = "";
            this.m_activeRoutingGridControl.MainView = this.m_activeRoutingGridView;
            this.m_activeRoutingGridControl.Name = "m_activeRoutingGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_activeRoutingGridControl, ((bool)(resources.GetObject("m_activeRoutingGridControl.ShowHelp"))));
            this.m_activeRoutingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_activeRoutingGridView});
            this.m_activeRoutingGridControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_activeRoutingGridControl_DragEnter);
            this.m_activeRoutingGridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_activeRoutingGridControl_DragDrop);
            this.m_activeRoutingGridControl.DoubleClick += new System.EventHandler(this.m_activeRoutingGridControl_DoubleClick);
            this.m_activeRoutingGridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_activeRoutingGridControl_MouseMove);
            this.m_activeRoutingGridControl.GotFocus += new System.EventHandler(this.m_activeRoutingGridControl_GotFocus);
            this.m_activeRoutingGridControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_activeRoutingGridControl_MouseDown);
            // 
            // m_activeRoutingGridView
            // 
            this.m_activeRoutingGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_activeRoutingGridView.GridControl = this.m_activeRoutingGridControl;
            resources.ApplyResources(this.m_activeRoutingGridView, "m_activeRoutingGridView");
            this.m_activeRoutingGridView.Name = "m_activeRoutingGridView";
            this.m_activeRoutingGridView.OptionsBehavior.Editable = false;
            this.m_activeRoutingGridView.OptionsCustomization.AllowFilter = false;
            this.m_activeRoutingGridView.OptionsCustomization.AllowGroup = false;
            this.m_activeRoutingGridView.OptionsCustomization.AllowSort = false;
            this.m_activeRoutingGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_activeRoutingGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_activeRoutingGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_activeRoutingGridView.OptionsNavigation.UseTabKey = false;
            this.m_activeRoutingGridView.OptionsView.ShowGroupedColumns = true;
            this.m_activeRoutingGridView.OptionsView.ShowGroupPanel = false;
            this.m_activeRoutingGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_activeRoutingGridView_FocusedRowChanged);
            // 
            // m_addBtn
            // 
            resources.ApplyResources(this.m_addBtn, "m_addBtn");
            this.m_addBtn.Name = "m_addBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_addBtn, ((bool)(resources.GetObject("m_addBtn.ShowHelp"))));
            this.m_addBtn.Click += new System.EventHandler(this.m_addBtn_Click);
            // 
            // m_defaultBtn
            // 
            resources.ApplyResources(this.m_defaultBtn, "m_defaultBtn");
            this.m_defaultBtn.Name = "m_defaultBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_defaultBtn, ((bool)(resources.GetObject("m_defaultBtn.ShowHelp"))));
            this.m_defaultBtn.Click += new System.EventHandler(this.m_defaultBtn_Click);
            // 
            // m_doneBtn
            // 
            resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
            this.m_doneBtn.Name = "m_doneBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_doneBtn, ((bool)(resources.GetObject("m_doneBtn.ShowHelp"))));
            this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_editBtn
            // 
            resources.ApplyResources(this.m_editBtn, "m_editBtn");
            this.m_editBtn.Name = "m_editBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_editBtn, ((bool)(resources.GetObject("m_editBtn.ShowHelp"))));
            this.m_editBtn.Click += new System.EventHandler(this.m_editBtn_Click);
            // 
            // m_deleteBtn
            // 
            resources.ApplyResources(this.m_deleteBtn, "m_deleteBtn");
            this.m_deleteBtn.Name = "m_deleteBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_deleteBtn, ((bool)(resources.GetObject("m_deleteBtn.ShowHelp"))));
            this.m_deleteBtn.Click += new System.EventHandler(this.m_deleteBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.m_helpProviderDialog.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.m_helpProviderDialog.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // imageListIcon
            // 
            this.imageListIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageListIcon, "imageListIcon");
            this.imageListIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // RoutingForm
            // 
            this.AcceptButton = this.m_doneBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_activeRoutingGridControl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_deleteBtn);
            this.Controls.Add(this.m_editBtn);
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_doneBtn);
            this.Controls.Add(this.m_defaultBtn);
            this.Controls.Add(this.m_addBtn);
            this.Controls.Add(this.m_allRoutingGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_pscoadminroutingformref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RoutingForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allRoutingGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_activeRoutingGridView)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Grid row object wrapping one Routing; the grid builds its Name and IsDefault columns
        /// from the two public properties.
        /// </summary>
        class RoutingIcon: IComparable
        {
            private Routing m_rout = null;
            /// <summary>
            /// Returns the wrapped Routing itself; the grid's Name column shows it as text.
            /// </summary>
            public Routing Name 
            {
                get
                {
                    return m_rout;
                }
            }
            public bool IsDefault
            {
                get
                {
                    return m_rout.IsDefault;
                }
            }
            public RoutingIcon(Routing conRout)
            {
                m_rout = conRout;
            }
        
            /// <summary>
            /// Two icons are equal when they wrap the same Routing by !=. Contains, Remove and
            /// IndexOf on the pending lists and grid lists depend on this, because fresh icons are
            /// created on every refresh.
            /// </summary>
            public override bool Equals(object obj)
            {
                if(obj == null)
                    return false;

                if(obj.GetType() != GetType())
                    return false;
                RoutingIcon rhs = (RoutingIcon)obj;

                if(Name != rhs.Name)
                    return false;
                return true;
            }
        
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            #region IComparable Members

            /// <summary>
            /// Sorts by the text of the wrapped routing, so both grids list routings alphabetically
            /// by their ToString output; any other kind of object compares as equal.
            /// </summary>
            public int CompareTo(object obj)
            {
                if(obj is RoutingIcon)
                    return Name.ToString().CompareTo(((RoutingIcon)obj).Name.ToString());
                else
                    return 0;
            }

            #endregion
        }


        /// <summary>
        /// Puts keyboard focus on the grid control that owns the view, which raises that grid's
        /// GotFocus handler.
        /// </summary>
        private void SetGridFocus(GridView gridFoucsView)
        {
            gridFoucsView.GridControl.Focus();
        }

        /// <summary>
        /// Rebuilds the row lists from m_Routings and rebinds the requested grid, or both grids
        /// when gridFoucsView is null. Focus goes to targetRouting's row when it is given and
        /// found; otherwise the old focused row handle is kept, limited to the last row.
        /// </summary>
        private void RefreshGrid(GridView gridFoucsView, Routing targetRouting)
        {
            List<RoutingIcon> allRoutingIcons = new List<RoutingIcon>();
            List<RoutingIcon> activeRoutingIcons = new List<RoutingIcon>();


            //for select the first cell
            int oldAllRoutingFocusedHandle = m_allRoutingGridView.FocusedRowHandle;
            // Row handles are read before rebinding, because new data sources reset focus.
            int oldActiveRoutingFocusedHandle = m_activeRoutingGridView.FocusedRowHandle;

            //the grid need a list of RoutingIcon not Routing
            foreach(Routing routing in m_Routings)
            {
                // Each grid gets new RoutingIcon objects; the same icon instance goes into both
                // lists when a routing is active.
                RoutingIcon routingIcon = new RoutingIcon(routing);
                allRoutingIcons.Add(routingIcon);

                // The default routing is always forced active, so it appears in the active grid
                // even if it was never dragged there.
                if(routing.IsDefault)
                    routing.IsActive = true;

                if(routing.IsActive)
                    activeRoutingIcons.Add(routingIcon);
            }            
            allRoutingIcons.Sort();
            activeRoutingIcons.Sort();

            // Each grid calls Focus as it is rebound, so when both are rebuilt the active grid is
            // focused last.
            if(gridFoucsView == null || gridFoucsView == m_allRoutingGridView)
            {
                m_allRoutingGrid.DataSource = allRoutingIcons;
                m_allRoutingGrid.RefreshDataSource();
                m_allRoutingGrid.Focus();
                // Columns exist only after a data source has been bound, so column setup is
                // skipped while the grid has none.
                if(m_allRoutingGridView.Columns.Count > 0)
                {
                    m_allRoutingGridView.Columns["IsDefault"].Caption = string.Empty;
                    m_allRoutingGridView.Columns["IsDefault"].OptionsColumn.ShowCaption = false;
                    // In the all-routings grid the IsDefault column is hidden, and only the name
                    // is shown.
                    m_allRoutingGridView.Columns["IsDefault"].VisibleIndex = -1;
                    m_allRoutingGridView.Columns["IsDefault"].ColumnEdit = GridColUtils.CreateCheckMarkRepository(imageListIcon, m_allRoutingGrid);
                    m_allRoutingGridView.Columns["Name"].Caption = Resource.IDS_ROUTINGFORM_ROUTNAME_GRIDCOLUMN_CAPTION;
                }

                if(targetRouting == null)
                {
                    // Limits the old handle to the new row count. For example, focus on row 4 with
                    // only 3 rows left moves to row 2. With no rows the handle becomes -1.
                    m_allRoutingGridView.FocusedRowHandle = oldAllRoutingFocusedHandle > m_allRoutingGridView.RowCount  - 1 ? m_allRoutingGridView.RowCount - 1 : oldAllRoutingFocusedHandle;
                }
                else
                {
                    // List index equals row handle here because sorting, grouping and filtering
                    // are disabled in the designer settings.
                    m_allRoutingGridView.FocusedRowHandle = allRoutingIcons.IndexOf(new RoutingIcon(targetRouting));
                }
            }

            if(gridFoucsView == null || gridFoucsView == m_activeRoutingGridView)
            {
                m_activeRoutingGridControl.DataSource = activeRoutingIcons;
                m_activeRoutingGridControl.RefreshDataSource();
                m_activeRoutingGridControl.Focus();
                if(m_activeRoutingGridView.Columns.Count>0)
                {
                    m_activeRoutingGridView.Columns["IsDefault"].Caption = string.Empty;
                    m_activeRoutingGridView.Columns["IsDefault"].OptionsColumn.ShowCaption = false;
                    // The check-mark column is fixed to the icon width loaded in the constructor.
                    m_activeRoutingGridView.Columns["IsDefault"].Width = imageListIcon.Images[0].Width;
                    m_activeRoutingGridView.Columns["IsDefault"].OptionsColumn.FixedWidth = true;
                    m_activeRoutingGridView.Columns["IsDefault"].ColumnEdit = GridColUtils.CreateCheckMarkRepository(imageListIcon, m_activeRoutingGridControl);
                    m_activeRoutingGridView.Columns["IsDefault"].VisibleIndex = 0;
                    m_activeRoutingGridView.Columns["Name"].Caption = Resource.IDS_ROUTINGFORM_ROUTNAME_GRIDCOLUMN_CAPTION;
                    m_activeRoutingGridView.Columns["Name"].VisibleIndex = 1;
                }

                // A target that is not active, such as a routing just deactivated, falls back to
                // the limited old position.
                if(targetRouting == null || activeRoutingIcons.IndexOf(new RoutingIcon(targetRouting)) == -1)
                {
                    m_activeRoutingGridView.FocusedRowHandle = oldActiveRoutingFocusedHandle > m_activeRoutingGridView.RowCount  - 1 ? m_activeRoutingGridView.RowCount - 1 : oldActiveRoutingFocusedHandle;
                }
                else
                {
                    m_activeRoutingGridView.FocusedRowHandle = activeRoutingIcons.IndexOf(new RoutingIcon(targetRouting));
                }
            }
        }

        private void m_allRoutingGrid_DragEnter(object sender, DragEventArgs e)
        {
            // The drag effects shown on enter only set the cursor; the drop handlers decide what
            // happens by checking the drag flags.
            e.Effect = DragDropEffects.Move;
        }

        private void m_activeRoutingGridControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Any left-button move over the grid starts a drag of the focused row; MouseDown has
        /// already moved focus to the row under the cursor.
        /// </summary>
        private void m_allRoutingGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                m_allRoutingGridDrag = true;
                try
                {                    
                    // DoDragDrop blocks until the drop is finished, so the flag stays true while
                    // the target's DragDrop handler runs and is cleared afterwards.
                    DragDropEffects da = m_allRoutingGrid.DoDragDrop(m_allRoutingGridView.GetRow(m_allRoutingGridView.FocusedRowHandle), DragDropEffects.All);                    
                    m_allRoutingGridDrag = false;
                }
                catch(Exception)
                {
                    // The flag is cleared on failure too, so a later drop is not taken for a drag
                    // from this grid.
                    m_allRoutingGridDrag = false;
                }                
            }
        }

        private void m_activeRoutingGridControl_MouseMove(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                m_activatedRoutingGridDrag = true;
                try
                {
                    DragDropEffects da = m_activeRoutingGridControl.DoDragDrop(m_activeRoutingGridView.GetRow(m_activeRoutingGridView.FocusedRowHandle), DragDropEffects.All);
                    m_activatedRoutingGridDrag = false;
                }
                catch(Exception )
                {
                    m_activatedRoutingGridDrag = false;
                }
                
            }
        }
        /// <summary>
        /// After the general button update, a focused active grid turns off Edit and Delete, which
        /// are used only from the all-routings grid.
        /// </summary>
        private void m_activeRoutingGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetButtonState();
            if(m_activeRoutingGridControl.Focused)
            {
                m_editBtn.Enabled = false;
                m_deleteBtn.Enabled = false;
            }
        }

        /// <summary>
        /// A focused all-routings grid turns off the default button, which is used only from the
        /// active grid.
        /// </summary>
        private void m_allRoutingGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetButtonState();
            if(m_allRoutingGrid.Focused)
                m_defaultBtn.Enabled = false;
        }

        private void m_allRoutingGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {//draw active routings in italics
            // Active routings are drawn in italics in the all-routings grid; setting Handled stops
            // the grid from drawing the normal text as well.
            RoutingIcon rout = m_allRoutingGridView.GetRow(e.RowHandle) as RoutingIcon;
            if(rout != null && rout.Name.IsActive == true)
            {
                System.Drawing.Font temp = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Italic);
                e.Graphics.DrawString(e.DisplayText, temp, new System.Drawing.SolidBrush(e.Appearance.ForeColor), e.Bounds.X, e.Bounds.Y);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Records which grid the buttons should act on, then applies the same per-grid button
        /// limits as the focused-row handlers.
        /// </summary>
        private void m_allRoutingGrid_GotFocus(object sender, EventArgs e)
        {
            m_focusGridView = m_allRoutingGridView;
            SetButtonState();
            m_defaultBtn.Enabled = false;
        }
        private void m_activeRoutingGridControl_GotFocus(object sender, EventArgs e)
        {
            m_focusGridView = m_activeRoutingGridView;
            SetButtonState();
            m_editBtn.Enabled = false;
            m_deleteBtn.Enabled = false;
        }
        /// <summary>
        /// Drops that did not start in the active grid, including drops onto the same grid, are
        /// ignored after both flags are reset.
        /// </summary>
        private void m_allRoutingGrid_DragDrop(object sender, DragEventArgs e)
        {//only routings dragged from the active grid are accepted
            if(!m_activatedRoutingGridDrag)
            {
                m_allRoutingGridDrag = false;
                m_activatedRoutingGridDrag = false;
                return;
            }

            RoutingIcon routIcon = e.Data.GetData(typeof(RoutingIcon)) as RoutingIcon;
            if(routIcon != null)
            {
                // The default routing cannot be deactivated; the user gets a message and nothing
                // changes.
                if(!routIcon.Name.IsDefault)
                {                    
                    // Effect None tells the source that nothing was moved; the icon stays as an
                    // object in the working list and only its IsActive flag changes.
                    e.Effect = DragDropEffects.None;
                    
                    //deactivate the routing
                    foreach(Routing tRout in m_Routings)
                    {
                        if(tRout == routIcon.Name)
                        {
                            tRout.IsActive = false;
                            break;
                        }
                    }

                    // Undoes a pending activation instead of queuing a deactivation. For example,
                    // dragging A in (activate list [A]) and back out leaves both lists empty, so
                    // Done sends nothing for A.
                    if(m_activateList.Contains(routIcon))
                    {
                        m_activateList.Remove(routIcon);
                    }
                    else
                    {
                        m_deactivateList.Add(routIcon);
                    }

                    RefreshGrid(null, null);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Resource.IDS_ROUTINGFORM_DEFAULTCANNOTDEACTIVATED_MESSAGE_INFO, 
                                                        Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE, 
                                                        MessageBoxButtons.OK, 
                                                        MessageBoxIcon.Asterisk);
                }
            }
            m_allRoutingGridDrag = false;
            m_activatedRoutingGridDrag = false;
        }

        /// <summary>
        /// Accepts only rows dragged from the all-routings grid; the active grid's bound list is
        /// used to reject routings that are already active.
        /// </summary>
        private void m_activeRoutingGridControl_DragDrop(object sender, DragEventArgs e)
        {
            if(!m_allRoutingGridDrag)
            {
                m_allRoutingGridDrag = false;
                m_activatedRoutingGridDrag = false;
                return;
            }

            RoutingIcon rout = e.Data.GetData(typeof(RoutingIcon)) as RoutingIcon;
            if(rout != null)
            {
                // The data source is the List<RoutingIcon> that RefreshGrid bound to this grid.
                List<RoutingIcon> actives = (List<RoutingIcon>)m_activeRoutingGridView.DataSource;
                foreach(RoutingIcon act in actives)
                {
                    if((act.Name) == rout.Name)
                    {
                        System.Windows.Forms.MessageBox.Show(Resource.IDS_ROUTINGFORM_ROUTINGALREADYACTIVATED_MESSAGE_INFO, 
                                                             Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE, 
                                                             MessageBoxButtons.OK, 
                                                             MessageBoxIcon.Asterisk);
                        m_allRoutingGridDrag = false;
                        m_activatedRoutingGridDrag = false;
                        return;
                    }
                }

                rout.Name.IsActive = true;                
                actives.Add(new RoutingIcon(rout.Name));

                // Symmetric to the deactivate case: re-activating a routing that was queued for
                // deactivation cancels that entry instead of queuing an activation.
                if(m_deactivateList.Contains(rout))
                {
                    m_deactivateList.Remove(rout);
                }
                else
                {
                    m_activateList.Add(rout);
                }

                // Passing the routing as target focuses its new row in both grids after the
                // rebuild.
                RefreshGrid(null, rout.Name);
            }
            m_allRoutingGridDrag = false;
            m_activatedRoutingGridDrag = false;
        }

        /// <summary>
        /// Moves focus to the row under the mouse before MouseMove starts a drag, so the drag
        /// carries the clicked row.
        /// </summary>
        private void m_activeRoutingGridControl_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo hit = m_activeRoutingGridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            m_activeRoutingGridView.FocusedRowHandle = hit.RowHandle;
        }

        private void m_allRoutingGrid_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo hit = m_allRoutingGridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            m_allRoutingGridView.FocusedRowHandle = hit.RowHandle;
        }

        /// <summary>
        /// Enables buttons from the row focused in m_focusGridView. No row disables all three; a
        /// routing in use cannot be deleted. The callers then disable the buttons that do not apply
        /// to the focused grid.
        /// </summary>
        private void SetButtonState()
        {
            RoutingIcon rout = m_focusGridView.GetRow(m_focusGridView.FocusedRowHandle) as RoutingIcon;           
            if(rout == null)
            {   
                m_defaultBtn.Enabled = false;
                m_deleteBtn.Enabled = false;
                m_editBtn.Enabled = false;
                return;
            }
            else if(rout.Name.IsInUse)
            {                
                m_deleteBtn.Enabled = false;
                m_editBtn.Enabled = true;
                if(m_activateList.Contains(rout))
                    m_defaultBtn.Enabled = false;
                else
                    m_defaultBtn.Enabled = true;
            }
            else
            {
                m_deleteBtn.Enabled = true;
                m_editBtn.Enabled = true;
            }

            // A default routing can be edited but not deleted or made default again; for any other
            // routing the default button is enabled here.
            if(rout.Name.IsDefault)
            {
                m_deleteBtn.Enabled = false;
                m_editBtn.Enabled = true;
                m_defaultBtn.Enabled = false;
                return;
            }
            else
            {
                m_defaultBtn.Enabled = true;
            }
        }

        /// <summary>
        /// A new Routing is filled in by the edit dialog in add mode and is added to the working
        /// list only when the dialog returns OK.
        /// </summary>
        private void m_addBtn_Click(object sender, EventArgs e)
        {
            using(new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    Routing conRoutAdd = new Routing();

                    AdminEditRoutingForm editForm = new AdminEditRoutingForm(conRoutAdd);

                    editForm.Mode = RoutingMode.ADD_ROUTING_MODE;
                    editForm.ShowDialog();
                    if(editForm.DialogResult == DialogResult.OK)
                    {
                        m_Routings.Add(conRoutAdd);
                        RefreshGrid(null, null);
                    }
                    else
                    {
                        // On cancel the grids are not rebuilt, and focus goes back to the grid the
                        // user was in.
                        SetGridFocus(m_focusGridView);
                    }
                }
                catch(Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
            }
        }

        /// <summary>
        /// The focused Routing object is passed to the edit dialog; on OK only the focused grid is
        /// rebuilt.
        /// </summary>
        private void m_editBtn_Click(object sender, EventArgs e)
        {
            using(new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    RoutingIcon rout = m_focusGridView.GetRow(m_focusGridView.FocusedRowHandle) as RoutingIcon;
                    if(rout != null)
                    {
                        Routing conRoutEdit = rout.Name;

                        AdminEditRoutingForm editForm = new AdminEditRoutingForm(conRoutEdit);

                        editForm.Mode = RoutingMode.EDIT_ROUTING_MODE;
                        editForm.ShowDialog();
                        if(editForm.DialogResult == DialogResult.OK)
                        {
                            RefreshGrid(m_focusGridView, null);
                        }
                        else
                        {
                            SetGridFocus(m_focusGridView);
                        }
                    }
                }
                catch(Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
            }
        }

        /// <summary>
        /// Deletion goes to the manager at once after confirmation, unlike activation changes,
        /// which wait for Done; Cancel does not restore a deleted routing.
        /// </summary>
        private void m_deleteBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_ROUTINGFORM_DELETE_MESSAGE_INFO, Resource.IDS_ROUTINGFORM_DELETE_MESSAGE_TITLE, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
                if(result == DialogResult.Yes)
                {
                    RoutingIcon rout = m_focusGridView.GetRow(m_focusGridView.FocusedRowHandle) as RoutingIcon;
                    if(rout == null)
                        return;

                    Routing routingTobeDeleted = rout.Name;

                    // Checks if DefaultRouting changed, until the Done button has clicked.
                    if(m_defaultRoutingChanged && m_defaultRoutingMemo.Id == routingTobeDeleted.Id)
                    {
                        Routing defaultRouting = GetUncomittedDefaultRouting();
                        bool isInDatasource = m_activateList.Exists(delegate(RoutingIcon tRoutingIcon) { return tRoutingIcon.Name.Id == defaultRouting.Id; });

                        if(isInDatasource == true)
                            m_coMgr.UpdateRouting(defaultRouting.Id, defaultRouting.ReqAllApproval, true);

                        m_coMgr.SetDefaultRouting(defaultRouting.Id);
                        // The memo now holds the committed default, so a later delete compares
                        // against what the manager holds.
                        m_defaultRoutingMemo = defaultRouting;
                    }

                    m_coMgr.DeleteRouting(routingTobeDeleted.Id);

                    m_Routings.Remove(routingTobeDeleted);

                    
                    // The deleted routing is removed from whichever pending list holds it, so Done
                    // sends no update for it.
                    if(m_activateList.Contains(rout))
                    {
                        m_activateList.Remove(rout);
                    }
                    else if(m_deactivateList.Contains(rout))
                    {
                        m_deactivateList.Remove(rout);
                    }

                    RefreshGrid(null, null);
                }
                else
                {
                    SetGridFocus(m_focusGridView);
                }
            }
            catch(Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Default button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_defaultBtn_Click(object sender, EventArgs e)
        {
            // The default is always taken from the active grid's focused row, whatever grid has
            // focus, so only active routings can become default.
            RoutingIcon rout = m_activeRoutingGridView.GetRow(m_activeRoutingGridView.FocusedRowHandle) as RoutingIcon;
            if(rout == null)
                return;

            try
            {                                
                Routing tobeSetDefault = rout.Name;
                // Exactly one routing in the working list ends up with IsDefault set; nothing is
                // sent until Done.
                foreach(Routing tRout in m_Routings)
                {
                    // and before user done, do not update
                    if(tRout == tobeSetDefault)
                    {
                        tRout.IsDefault = true;
                    }
                    else
                    {
                        tRout.IsDefault = false;
                    }
                }

                // if user change the default routing, throw the flag
                m_defaultRoutingChanged = (m_defaultRoutingMemo != null) && (m_defaultRoutingMemo != tobeSetDefault);

                RefreshGrid(m_focusGridView, null);
            }
            catch(Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }

        }
        /// <summary>
        /// Sends pending changes in a fixed order: queued activations first, so a newly activated
        /// routing is active before it may be made default, then the default routing, then
        /// deactivations.
        /// </summary>
        private void m_doneBtn_Click(object sender, EventArgs e)
        {
            using(new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    //activate the routing in the active list
                    foreach(RoutingIcon routIcon in m_activateList)
                    {
                        m_coMgr.UpdateRouting(routIcon.Name.Id, routIcon.Name.ReqAllApproval, true);
                    }

                    // Only the first routing marked default is sent; m_defaultBtn_Click leaves at
                    // most one marked.
                    foreach(Routing rout in m_Routings)
                    {
                        if(rout.IsDefault)
                        {
                            m_coMgr.SetDefaultRouting(rout.Id);
                            break;
                        }
                    }

                    //deactivate the routing not in the active list
                    foreach(RoutingIcon routIcon in m_deactivateList)
                    {
                        m_coMgr.UpdateRouting(routIcon.Name.Id, routIcon.Name.ReqAllApproval, false);
                    }
                }
                catch(Exception ex)
                {
                    // An exception stops the remaining calls; those already made stay in effect.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
                finally
                {
                    // The dialog closes whether or not every update succeeded.
                    Close();
                }
            }
        }
        private void m_helpBtn_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Closing without Done discards the pending lists and in-memory default; changes from Add,
        /// Edit and Delete are not undone.
        /// </summary>
        private void m_cancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Double-clicking an active routing makes it default, then applies the same button limits
        /// as focusing the active grid.
        /// </summary>
        private void m_activeRoutingGridControl_DoubleClick(object sender, EventArgs e)
        {
                m_defaultBtn_Click(this, e);
                SetButtonState();
                m_editBtn.Enabled = false;
                m_deleteBtn.Enabled = false;
        }

        /// <summary>
        /// Memorize the original default routing before user activate his operation.
        /// </summary>
        private void SaveDefaultRoutingMemo()
        {
            // Reads the default routing from the working list after loading, without calling the
            // manager again.
            if(m_Routings != null)
            {
                m_defaultRoutingMemo = GetUncomittedDefaultRouting();
            }
        }

        /// <summary>
        /// Returns the first routing marked default in the working list, including changes not yet
        /// committed, or null when none is marked.
        /// </summary>
        private Routing GetUncomittedDefaultRouting()
        {
            return m_Routings.Find(delegate(Routing routing) { return routing.IsDefault; });
        }
    }
}
