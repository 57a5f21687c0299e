namespace Connectivity.Explorer.ChangeOrderFW
{
    partial class FileAssociatedItemsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileAssociatedItemsControl));
            this.m_messageBar = new Connectivity.Common.PopupMessageBar();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_messageBar
            // 
            this.m_messageBar.AllowCloseButton = true;
            this.m_messageBar.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.m_messageBar, "m_messageBar");
            this.m_messageBar.Image = null;
            this.m_messageBar.Message = "message goes here...";
            this.m_messageBar.Name = "m_messageBar";
            this.m_messageBar.ResizeParent = false;
            this.m_messageBar.ToolTip = null;
            // 
            // m_gridControl
            // 
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            // 
            // FileAssociatedItemsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.m_messageBar);
            this.Name = "FileAssociatedItemsControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            this.ResumeLayout(false);
        }

        private Connectivity.Common.PopupMessageBar m_messageBar;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
    }
}
