/*
 * Shows a grid of change orders for one file and lets the user choose one, which is returned
 * through SelectedCO. Each change order is wrapped in a ChangeOrderRow whose public properties
 * supply the grid's columns; AdjustColumnStatus then captions, orders and locks those columns
 * against editing. OK, or a left double-click on a data row, takes the focused row and closes the
 * dialog with OK. Cancel closes through the Cancel result set in the designer and leaves
 * SelectedCO null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;

using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class SelectChangeOrder : ExplorerDialog
    {
        System.ComponentModel.IContainer components;
        System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_helpButton;
        /// <summary>
        /// These strings must match ChangeOrderRow property names, because the grid names its
        /// generated columns after the bound properties and AdjustColumnStatus looks the columns up
        /// by these names.
        /// </summary>
        private const string ImageColumnFieldName = "COImage";
        private const string NumberColumnFieldName = "Number";
        private const string TitleColumnFieldName = "Title";
        private const string StateColumnFieldName = "State";

        public SelectChangeOrder(List<Services.ChangeOrder.ChangeOrder> changeOrders, FileExplorerObject file)
        {
            this.InitializeComponent();
            // file must not be null, since its file name fills the title format.
            this.Text = string.Format(Resource.SelectChangeOrderForFileTitle, file.File.Name);
            List<ChangeOrderRow> cos = new List<ChangeOrderRow>();
            foreach (Services.ChangeOrder.ChangeOrder co in changeOrders)
            {
                cos.Add(new ChangeOrderRow(co));
            }
            // Columns are generated from the bound row type, so AdjustColumnStatus has to run
            // after binding; before it, the lookups by field name have nothing to find.
            m_gridControl.DataSource = cos;
            m_gridControl.RefreshDataSource();
            AdjustColumnStatus();
        }
        /// <summary>
        /// Set only when a row was chosen with OK; it stays null after Cancel or after closing the
        /// window.
        /// </summary>
        public Services.ChangeOrder.ChangeOrder SelectedCO { get; private set; }

        private void AdjustColumnStatus()
        {
            // Image column 
            m_gridView.Columns[ImageColumnFieldName].ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            m_gridView.Columns[ImageColumnFieldName].Caption = string.Empty;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.ShowCaption = false;
            // The width equals the row height, so the icon cell is square, and FixedWidth together
            // with AllowSize false keep it that way.
            m_gridView.Columns[ImageColumnFieldName].Width = m_gridView.RowHeight;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.FixedWidth = true;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.AllowSize = false;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.AllowMove = false;
            // The VisibleIndex values 1 to 4 set the left-to-right order: icon, number, title,
            // state.
            m_gridView.Columns[ImageColumnFieldName].VisibleIndex = 1;

            // number column
            m_gridView.Columns[NumberColumnFieldName].Caption = Resource.SelectChangeOrderNumberCaption;
            m_gridView.Columns[NumberColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[NumberColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[NumberColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[NumberColumnFieldName].VisibleIndex = 2;

            // Title column
            m_gridView.Columns[TitleColumnFieldName].Caption = Resource.SelectChangeOrderTitleCaption;
            m_gridView.Columns[TitleColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[TitleColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[TitleColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[TitleColumnFieldName].VisibleIndex = 3;

            // state column
            m_gridView.Columns[StateColumnFieldName].Caption = Resource.SelectChangeOrderStateCaption;
            m_gridView.Columns[StateColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[StateColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[StateColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[StateColumnFieldName].VisibleIndex = 4;
        }
        private void m_okButton_Click(object sender, EventArgs e)
        {
            SetSelectedCOAndClose();
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void m_gridView_DoubleClick(object sender, EventArgs e)
        {
            // The handler is attached to the whole view. We want the event on a row.
            MouseEventArgs mea = e as MouseEventArgs;
            // Double-clicks that carry no mouse coordinates are ignored.
            if (mea == null) return;
            if (mea.Button != MouseButtons.Left) return;        // some other button
            System.Drawing.Point pt = new System.Drawing.Point(mea.X, mea.Y);
            var hi = m_gridView.CalcHitInfo(pt);
            // A double-click on a header, on empty space or on a non-data row, which has a
            // negative handle, is ignored; otherwise SetSelectedCOAndClose takes the focused row.
            if (!hi.InRow || hi.RowHandle < 0) return;

            this.SetSelectedCOAndClose();
        }
        /// <summary>
        /// Setting DialogResult on a modal form closes it. When no row is focused, for example with
        /// an empty list, the result is set to None and the dialog stays open.
        /// </summary>
        private void SetSelectedCOAndClose()
        {
            ChangeOrderRow row = m_gridView.GetRow(m_gridView.FocusedRowHandle) as ChangeOrderRow;
            if (row != null)
            {
                this.SelectedCO = row.ChangeOrder;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectChangeOrder));
            this.label1 = new System.Windows.Forms.Label();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_gridControl
            // 
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            // 
            // m_gridControl.EmbeddedNavigator
            // 
            this.m_gridControl.EmbeddedNavigator.Name = "";
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsFilter.AllowFilterEditor = false;
            this.m_gridView.OptionsMenu.EnableColumnMenu = false;
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.DoubleClick += new System.EventHandler(this.m_gridView_DoubleClick);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // SelectChangeOrder
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectChangeOrder";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }

    /// <summary>
    /// Read-only view of one change order for the grid. The internal ChangeOrder property is not
    /// public, so the grid makes no column for it, yet it lets SetSelectedCOAndClose get the
    /// wrapped object back.
    /// </summary>
    public class ChangeOrderRow
    {
        Services.ChangeOrder.ChangeOrder m_co;
        public ChangeOrderRow(Services.ChangeOrder.ChangeOrder co)
        {
            m_co = co;
        }
        public System.Drawing.Image COImage
        {
            // Every row shows the same change-order icon.
            get { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.CO); }
        }
        public string Number
        {
            get { return m_co.Number; }
        }
        public string Title
        {
            get { return m_co.Title; }
        }
        public string State
        {
            get { return m_co.StateDisplayName; }
        }
        internal Services.ChangeOrder.ChangeOrder ChangeOrder
        {
            get { return m_co; }
        }
    }
}
