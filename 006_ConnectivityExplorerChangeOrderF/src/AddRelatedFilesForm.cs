/*
 * Shows a grid of files related to one selected file version and lets the user check extra files
 * to add. The constructor builds a relationship gatherer from the data model's initial versions,
 * loads stored view options, attaches two read-only columns and a nested customizer, and then
 * starts the grid. The customizer colours checked-out and restricted rows, locks the check boxes
 * of files that cannot be changed, and pre-checks the selected and already added files. On OK, the
 * checked entities that were not already added are stored in the model's NewAddedFileVersions, and
 * the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using DevExpress.Utils;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Document;
using Connectivity.Services.Document;
using Connectivity.Request.Foundation.Shared;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class AddRelatedFilesForm : ExplorerDialog
    {
        AddRelatedFilesDataModel m_dataModel = null;
        FileRelationshipGatherer m_gather = null;
        /// <summary>
        /// A single restriction manager is passed to the customizer, so row colours and tooltips
        /// read restrictions from the same instance.
        /// </summary>
        EntityRestrictionManager m_restrictionManager = new EntityRestrictionManager();

        private IContainer components = null;
        private GroupBox groupBox1;
        private FileRelationshipGrid m_fileRelationshipGrid;
        private Button m_okButton;
        private Button m_cancelButton;
        private Button m_helpButton;

        public AddRelatedFilesForm(AddRelatedFilesDataModel dataModel)
        {
            InitializeComponent();

            HelpKeyword = "ID_ADDRELATEDFILE";
            m_dataModel = dataModel;
            // The gatherer starts from the model's one-item list, and its GetLatest and
            // ReleasedBiased flags are copied from the model before the grid is started with it.
            m_gather = new RevisionRelationshipGatherer(dataModel.InitFileVersions);
            m_gather.GetLatest = dataModel.GetLatest;
            m_gather.ReleasedBiased = m_dataModel.ReleasedBiased;
            // Stored options are looked up under this key, and the model's configuration is passed
            // along with it.
            m_fileRelationshipGrid.SetDefaultSettings(RelationshipOptionsPreferences.Get("Add  Related Files Dialog RelationshipOptions", dataModel.RelationshipConfiguration, false));
            AddRelatedFilesCustomizer customizer = new AddRelatedFilesCustomizer(m_restrictionManager, dataModel.InitFileVersions, dataModel.AlreadyAddedFileVersions);
			m_fileRelationshipGrid.Context = "Add Related Files";
            // StartUp comes last, after the default settings and Context have been set on the
            // grid.
            m_fileRelationshipGrid.StartUp(m_gather, CreateExtraColumns(), customizer);
        }

        /// <summary>
        /// The same two column instances go into all three view lists, so the design, folder and
        /// list views show the same revision and lifecycle state columns.
        /// </summary>
        RelationshipGridColumns CreateExtraColumns()
        {
            RelationshipGridColumns extraColumns = new RelationshipGridColumns();

            // Create the extra grid columns for the Revision and Lifecycle State
            // Readonly Revision Column
            ReadonlyRevisionColumn coRevisionColumn = new ReadonlyRevisionColumn();
            extraColumns.DesignViewColumns.Add(coRevisionColumn);
            extraColumns.FolderViewColumns.Add(coRevisionColumn);
            extraColumns.ListViewColumns.Add(coRevisionColumn);

            // Readonly Lifecycle State Column
            ReadonlyLifecycleStateColumn coReadonlyLifecycleStateColumn = new ReadonlyLifecycleStateColumn();
            extraColumns.DesignViewColumns.Add(coReadonlyLifecycleStateColumn);
            extraColumns.FolderViewColumns.Add(coReadonlyLifecycleStateColumn);
            extraColumns.ListViewColumns.Add(coReadonlyLifecycleStateColumn);

            return extraColumns;
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Versions that were already added are filtered out, so the model always receives a list,
        /// empty if nothing new was checked. For example, if A, B and C are checked and A was
        /// already added, the model gets B and C.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            List<FileVersion> files = new List<FileVersion>();
            foreach (FileVersion file in m_fileRelationshipGrid.CheckedEntities)
            {
                if (!m_dataModel.AlreadyAddedFileVersions.Contains(file))
                {
                    files.Add(file);
                }
            }
            m_dataModel.NewAddedFileVersions = files;
            // Setting DialogResult closes a modal form. The cancel button gets the same effect
            // through the DialogResult set on it in InitializeComponent.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddRelatedFilesForm));
            this.groupBox1 = new GroupBox();
            this.m_fileRelationshipGrid = new FileRelationshipGrid();
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            this.m_helpButton = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_fileRelationshipGrid);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_fileRelationshipGrid
            // 
            resources.ApplyResources(this.m_fileRelationshipGrid, "m_fileRelationshipGrid");
            this.m_fileRelationshipGrid.IsIncludeDependentsButtonVisible = true;
            this.m_fileRelationshipGrid.IsIncludeParentsButtonVisible = true;
            this.m_fileRelationshipGrid.IsSettingsButtonVisible = true;
            this.m_fileRelationshipGrid.IsStatusInfoVisible = true;
            this.m_fileRelationshipGrid.Name = "m_fileRelationshipGrid";
            this.m_fileRelationshipGrid.StatusInfo = "";
            this.m_fileRelationshipGrid.ViewControl = null;
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new EventHandler(this.m_helpButton_Click);
            // 
            // AddRelatedFilesForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddRelatedFilesForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = SizeGripStyle.Show;
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


        #region AddRelatedFilesCustomizer implementation

        private class AddRelatedFilesCustomizer : IEntityLookAndFeelCustomizer
        {
            /// <summary>
            /// The current user's ID is read once, when the customizer is created, and is later
            /// compared with each checked-out file's owner.
            /// </summary>
            long UserID = ConnectionManager.Instance.Connection.UserID;
            EntityRestrictionManager m_restrictionManager = null;
            private List<FileVersion> m_selectedFileVersions;
            private List<FileVersion> m_addedFileVersions;

            public AddRelatedFilesCustomizer(EntityRestrictionManager restrictionMgr, List<FileVersion> selectedFileVersions, List<FileVersion> addedFileVersions)
            {
                m_restrictionManager = restrictionMgr;
                m_selectedFileVersions = selectedFileVersions;
                m_addedFileVersions = addedFileVersions;
            }

            /// <summary>
            /// Checked-out files return early, so they never get the red restriction colour even
            /// when they are restricted. A focused checked-out row keeps the grid's colours and
            /// only turns bold.
            /// </summary>
            public void CustomizeAppearance(Request.Foundation.Currency.IEntity entity, bool isFileFocused, DevExpress.Utils.AppearanceObject appearance, RelationshipGridColumn column)
            {
                FileVersion fileVersion = entity as FileVersion;

                if (fileVersion.File.CheckedOut)
                {
                    appearance.Font = FontUtils.CreateDerivativeFont(appearance.Font, FontStyle.Bold);
                    if (!isFileFocused) // if no colors are set, the dev-ex coloring in combintion with the normal colloring does not look good
                    {
                        // Blue marks files checked out by the current user, and gray marks files
                        // checked out by anyone else.
                        appearance.ForeColor = (fileVersion.File.CheckedOutUserId == UserID) ? Color.Blue : Color.Gray; 
                    }
                    return;
                }

                // A restriction counts only when it exists and is not suppressed. GetToolTip
                // applies the same test and returns an empty string when it fails.
                EntityRestrictionManager.EntityRestriction entityRestriction = m_restrictionManager.GetRestriction(fileVersion);
                if (null != entityRestriction && !entityRestriction.Suppressed)
                {
                    appearance.ForeColor = Color.Red;
                }
            }

            public string GetToolTip(Request.Foundation.Currency.IEntity entity)
            {
                FileVersion fileVersion = entity as FileVersion;
                EntityRestrictionManager.EntityRestriction entityRestriction = m_restrictionManager.GetRestriction(fileVersion);
                if (null != entityRestriction && !entityRestriction.Suppressed)
                {
                    return entityRestriction.RestrictionMessage;
                }
                return String.Empty;
            }

            /// <summary>
            /// One condition is enough to lock the check box: already added, controlled by a change
            /// order, cloaked, checked out, or one of the selected versions.
            /// </summary>
            public bool IsCheckStateLocked(Request.Foundation.Currency.IEntity entity)
            {
                FileVersion oFileVersion = entity as FileVersion;
                bool retVal = false;

                if ((m_addedFileVersions.Contains(oFileVersion)) 
                    || (oFileVersion.File.ControlledByChangeOrder)
                    || (oFileVersion.File.Cloaked)
                    || (oFileVersion.File.CheckedOut)
                    || (m_selectedFileVersions.Contains(oFileVersion)))
                {
                    retVal = true;
                }

                return retVal;
            }

            /// <summary>
            /// Cloaked files start unchecked even when they are in the selected or added lists. Any
            /// other file starts checked only if it is in one of those lists. Together with
            /// IsCheckStateLocked, selected and added files start checked and locked. A cloaked
            /// selected file starts unchecked and locked.
            /// </summary>
            public bool GetInitialCheckState(Request.Foundation.Currency.IEntity entity)
            {

                FileVersion oFileVersion = entity as FileVersion;

                if (oFileVersion.File.Cloaked == true )
                {
                    return false;
                }

                return m_selectedFileVersions.Contains(oFileVersion) || m_addedFileVersions.Contains(oFileVersion);
            }

            public bool IsDesignVisualization(Request.Foundation.Currency.IEntity entity)
            {
                FileVersion fv = entity as FileVersion;
                return fv.FileClass == FileClassification.DesignVisualization;
            }

            public virtual EViewOptions GetSupportedViewOptions()
            {
                return EViewOptions.FolderView | EViewOptions.DesignView | EViewOptions.ListView;
            }

            /// <summary>
            /// The dependents, parents, settings and status-info features match the buttons made
            /// visible in InitializeComponent. Showing visualization files is enabled as well.
            /// </summary>
            public virtual RelationshipFeatures GetSupportedRelationshipFeatures()
            {
                ERelationshipFeatures supported =
                    ERelationshipFeatures.IncludeDependents
                    | ERelationshipFeatures.IncludeParents
                    | ERelationshipFeatures.Settings
                    | ERelationshipFeatures.StatusInfo
                    | ERelationshipFeatures.ShowVisualizationFiles;

                return new RelationshipFeatures(supported);
            }

            /// <summary>
            /// Returning null supplies no image code for any entity.
            /// </summary>
            public string GetImageCode(Request.Foundation.Currency.IEntity entity)
            {
                return null;
            }
        }

        #endregion AddRelatedFilesCustomizer implementation
    }
}
