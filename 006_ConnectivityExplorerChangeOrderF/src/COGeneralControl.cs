/*
 * Shows one change order's number, state, title, description, due date and submittal details above
 * a properties grid of user-defined properties, and writes edits straight back into that change
 * order. The caller sets ExplorerDataModel, ChangeOrder and Mode, then calls Populate, which fills
 * the fields once and then loads property definitions and values through RefreshUDPControl. Text
 * and date handlers copy each edit into the change order and raise a dirty flag that IsDirty,
 * Clear and GeneralInfoHasSaved read or reset. Splitter positions are kept in application
 * preferences under separate keys for the detail dialog and the preview pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Services.ChangeOrder;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class COGeneralControl : UserControl
    {
        ChangeOrder m_changeOrder = null;
        ChangeOrderMgr m_CODataMgr = null;
        /// <summary>
        /// Set by Populate so that later calls do not reload the fields; only Clear sets it back to
        /// false.
        /// </summary>
        bool m_initialized = false;
        /// <summary>
        /// Covers the core fields only; IsDirty also asks the properties control for its own flag.
        /// </summary>
        bool m_blnDirty = false;
        ComponentMode m_mode = ComponentMode.NEW_MODE;

        private Panel m_PropertiesPanel;
        private bool b_IsResizing = false;
        private DateEdit m_dateTimePicker;
        private Button m_schemesBtn;
        private TextBox m_boxDescription;
        private PropertiesControl m_propItemsControl;
        private TextBox m_txtNumber;
        private SplitContainerControl m_splitContainer;
        private XtraScrollableControl m_ScrollableControl;
        /// <summary>
        /// Earliest due date the picker accepts. Until Populate or InitializeDefaultData assigns
        /// it, it holds DateTime.MinValue, so no date is refused.
        /// </summary>
        private DateTime m_minDate;
        /// <summary>
        /// Spacing unit for the three-column layout in COGeneralControl_SizeChanged.
        /// </summary>
        readonly int X_PADDING = 8;

        #region Properties

        /// <summary>
        /// Preference category and keys under which the two splitter positions are stored.
        /// </summary>
        private const string CATEGORY = "Change Order General Control Options";
        private const string SPLITTER_LOCATION_PREVIEW = "Preview Splitter Location";
        private const string SPLITTER_LOCATION_DIALOG = "Dialog Splitter Location";

        public COGeneralControl()
        {
            InitializeComponent();
            this.SizeChanged += new EventHandler(COGeneralControl_SizeChanged);
            m_splitContainer.Paint += new PaintEventHandler(SplitContainer_OnPaint);
            m_propItemsControl.Category = EntityCategory.EmptyCategory;
        }

        public Connectivity.Explorer.Framework.IExplorerDataModel ExplorerDataModel
        {
            get
            {
                return m_CODataMgr;
            }
            set
            {
                // The cast requires a ChangeOrderMgr; a model of any other type throws
                // InvalidCastException.
                m_CODataMgr = (ChangeOrderMgr)value;
            }
        }

        public ChangeOrder ChangeOrder
        {
            set
            {
                // Populate does not show a newly set change order until Clear has reset the
                // initialized flag.
                m_changeOrder = value;
            }
        }

        public ComponentMode Mode
        {
            get
            {
                return m_mode;
            }

            set
            {
                m_mode = value;
                // Viewing-only modes lock the properties grid; all other modes unlock it.
                if (m_mode == ComponentMode.PREVIEW_MODE ||
                    m_mode == ComponentMode.OPEN_READONLY_MODE ||
                    m_mode == ComponentMode.MARKUP_MODE ||
                    m_mode == ComponentMode.RESPOND_MODE ||
                    m_mode == ComponentMode.ADD_COMMENT_MODE)
                {
                    m_propItemsControl.ReadOnly = true;
                }
                else
                {
                    m_propItemsControl.ReadOnly = false;
                }

                // Only these two modes unlock the number box and show the numbering-scheme button;
                // no branch locks or hides them again for the other modes.
                if (m_mode == ComponentMode.NEW_MODE ||
                    m_mode == ComponentMode.EDIT_MODE)
                {
                    m_txtNumber.ReadOnly = false;
                    m_schemesBtn.Visible = true;
                }
            }
        }

        public PropertiesControl UDPControl
        {
            get
            {
                return m_propItemsControl;
            }
            set
            {
                m_propItemsControl = value;
            }
        }

        public TextBox DescriptionBox
        {
            get
            {
                return m_boxDescription;
            }
        }
        #endregion

        #region Methods

        public void Populate()
        {
            // Runs once per Clear; later calls only log.
            if (!m_initialized && m_changeOrder != null)
            {
                m_txtNumber.Text = m_changeOrder.Number;
                if (m_changeOrder.StateName == null)
                {
                    // A change order with no state and no workflow gets the server's default
                    // workflow before its name is checked below.
                    if (m_changeOrder.Workflow == null)
                    {
                        m_changeOrder.Workflow = COServices.Instance.GetDefaultWorkflow(ConnectionManager.Instance.Connection);
                    }

                    // display "Create" for create change order
                    if (m_changeOrder.Workflow.Name == "PS6 Change Order" ||
                        m_changeOrder.Workflow.Name == "PS6 Change Order Checker" ||
                        m_changeOrder.Workflow.Name == "PS7 Change Order" ||
                        m_changeOrder.Workflow.Name == "PS7 Change Order Checker")
                    {
                        m_txtState.Text = Resource.IDS_CREATE_STATE; // "Create"
                    }
                    else
                    {
                        m_txtState.Text = Resource.IDS_OPEN_STATE; // "Open"
                    }
                }
                else
                {
                    m_txtState.Text = m_changeOrder.StateDisplayName;
                }

                m_txtTitle.Text = m_changeOrder.Title;
                if (m_changeOrder.Description != null)
                {
                    // Both line-break styles become "\r\n" for the TextBox: "a\nb\r\nc" turns into
                    // "a\nb\nc" and then "a\r\nb\r\nc".
                    string desc = m_changeOrder.Description.Replace("\r\n", "\n");
                    m_boxDescription.Text = desc.Replace("\n", "\r\n");
                }
                else
                {
                    m_boxDescription.Text = string.Empty;
                }
                // For a stored change order a past deadline stays allowed: with a deadline three
                // days ago that deadline becomes the minimum, so the user may keep it but not move
                // it earlier; otherwise today is the minimum.
                if( m_changeOrder.StateName != null)
                {
                    if (m_changeOrder.ApprovalDeadline < DateTime.Today)
                    {
                        m_minDate = m_changeOrder.ApprovalDeadline;
                    }
                    else
                    {
                        m_minDate = DateTime.Today;
                    }
                }
                // set up due date controls
                m_txtDueDate.Text = m_changeOrder.ApprovalDeadline.ToShortDateString();
                // Setting the picker raises EditValueChanged, which marks the control dirty like
                // the text assignments above.
                m_dateTimePicker.DateTime = m_changeOrder.ApprovalDeadline;

                // Set up submittal date controls
                m_txtSubmitBy.Text = m_changeOrder.SubmittedByUserName;
                // A submit date on DateTime.MinValue's day means the change order has no submit
                // date, so the box is left empty.
                if (m_changeOrder.SubmitEnteredDate.Date == DateTime.MinValue.Date)
                {
                    m_txtSubmitDate.Text = string.Empty;
                }
                else
                {
                    m_txtSubmitDate.Text = m_changeOrder.SubmitEnteredDate.ToString();
                }

                // Cleared after all fields are filled, because each assignment above fired a
                // change handler that set the flag.
                m_blnDirty = false;
                // Called only after Mode is set, since it chooses between stored values and
                // defaults by mode.
                RefreshUDPControl();
                m_initialized = true;
            }
		    PerformanceLoggingUtil.LogPerformanceMessage("COGeneralControl_Populate_Finished");
        }

        public bool IsDirty()
        {
            // True if a core field or any user-defined property has changed since the last load or
            // save.
            return m_blnDirty || m_propItemsControl.IsDirty;
        }

        public void Clear()
        {
            m_initialized = false;
            m_blnDirty = false;
        }

        public void GeneralInfoHasSaved()
        {
            m_blnDirty = false;
        }

        public void UpdateUserDefinedProperties()
        {
            // Cleared first so that repeated calls replace the list rather than append duplicate
            // items.
            m_changeOrder.PropertyItems.Clear();
            if (m_propItemsControl.PropertyItems != null)
            {
                foreach (PropertyItem item in m_propItemsControl.PropertyItems)
                {
                    m_changeOrder.PropertyItems.Add(item);
                }
            }
        }

        // refresh user defined properties
        public void RefreshUDPControl()
        {
            // Requests only the user-defined property definitions for the "CO" entity class and
            // gives all of them to the grid.
            GetPropertyDefinitions getPropDefs = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "CO");
            getPropDefs.FilterByUserDefinedOnly = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getPropDefs);
            PropertyDefinitionDictionary propDefDict = getPropDefs.Result;
            List<Int64> propDefIds = new List<long>();
            foreach (PropertyDefinition item in propDefDict.Values)
            {
                propDefIds.Add(item.Id);
            }
            m_propItemsControl.PropertyDefinitions = new List<PropertyDefinition>(propDefDict.Values);

            List<Int64> entIds = new List<long>();
            entIds.Add(m_changeOrder.Id);

            if (propDefDict != null && propDefDict.Count != 0)
            {
                // Stored change orders read their current values from the data manager for this
                // one Id; new ones get an item per non-internal definition carrying its default
                // value.
                if (m_mode != ComponentMode.NEW_MODE)
                {
                    m_changeOrder.PropertyItems = m_CODataMgr.GetPropertyItems(entIds, propDefIds);
                }
                else
                {
                    List<PropertyItem> colItems = new List<PropertyItem>();
                    foreach (PropertyDefinition item in propDefDict.Values)
                    {
                        if (!item.IsInternal)
                        {
                            colItems.Add(new PropertyItem(m_changeOrder.Id, item, item.DefaultValue));
                        }
                    }
                    m_changeOrder.PropertyItems = colItems;
                }
            }

            if (propDefDict != null)
            {
                m_propItemsControl.PropertyItems = m_changeOrder.PropertyItems;
            }
        }
        #endregion

        /// <summary>
        /// True when the date editor's ErrorText is empty.
        /// </summary>
        public bool isError { get { return m_dateTimePicker.ErrorText == string.Empty; } }
        #region Scrollable

        public void InitializeDefaultData()
        {
            m_minDate = System.DateTime.Today;
        }

        public void EnableNumberChange(bool bEnable)
        {
            if (bEnable)
            {
                m_schemesBtn.Visible = true;
            }
            else
            {
                m_schemesBtn.Visible = false;
            }
        }

        public void EnableDateModification(bool bEnable)
        {
            if (bEnable)
            {
                m_txtDueDate.Visible = false;
                // Exactly one of the two due-date controls is visible: the editable picker or the
                // read-only text box.
                m_dateTimePicker.Visible = true;
            }
            else
            {
                m_txtDueDate.Visible = true;
                m_dateTimePicker.Visible = false;
            }
        }

        public void EnableCoreAttributesEdit(bool bEnable)
        {
            if (bEnable)
            {
                m_txtTitle.ReadOnly = false;
                m_boxDescription.ReadOnly = false;
                m_boxDescription.Enabled = true;
            }
            else
            {
                m_txtTitle.ReadOnly = true;
                m_boxDescription.ReadOnly = true;
                // The description box stays enabled so that its text can still be scrolled and selected.
                m_boxDescription.Enabled = true;
            }
        }

        public void EnableUDPEdit(bool bEnable)
        {
            m_propItemsControl.ReadOnly = !bEnable;
        }

        // Moves the focus away from the properties control so that a pending edit is committed.
        public void SaveChanges()
        {
            // Giving focus to the parent makes the properties control lose focus, which ends an
            // edit still open in it.
            if (m_propItemsControl.ContainsFocus)
                if (m_propItemsControl.Parent != null)
                {
                    m_propItemsControl.Parent.Focus();
                }
        }
        #endregion

        #region EventHandlers
        private void COGeneralControl_SizeChanged(object sender, EventArgs e)
        {
            // Skips layout in the designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            // Blocks re-entry while the children are being resized.
            if (b_IsResizing) return;
            b_IsResizing = true;

            // Splits the width into three equal columns after padding; at a width of 500 each
            // column is (500 - 80) / 3 = 140.
            int columnWidth = (this.Width - 10 * X_PADDING) / 3;

            m_lblNumber.Width = columnWidth;
            m_txtNumber.Width = columnWidth;
            // Each next column starts 2 * X_PADDING to the right of the previous one; the state
            // field takes the third column.
            m_schemesBtn.Left = m_txtNumber.Left + columnWidth + 2 * X_PADDING;

            m_lblDueDate.Width = columnWidth;
            m_lblSubBy.Width = columnWidth;
            m_lblSubBy.Left = m_lblDueDate.Right + 2 * X_PADDING;
            m_lblSubDate.Width = columnWidth;
            m_lblSubDate.Left = m_lblSubBy.Right + 2 * X_PADDING;

            m_txtDueDate.Width = columnWidth;
            m_dateTimePicker.Width = columnWidth;
            m_txtSubmitBy.Width = columnWidth;
            m_txtSubmitBy.Left = m_lblSubBy.Left;
            m_txtSubmitDate.Width = columnWidth;
            m_txtSubmitDate.Left = m_lblSubDate.Left;

            m_lblState.Width = m_lblSubDate.Width;
            m_lblState.Left = m_lblSubDate.Left;
            m_txtState.Width = m_lblSubDate.Width;
            m_txtState.Left = m_lblSubDate.Left;

            // Title and description span from the first column's left edge to the third column's
            // right edge.
            m_txtTitle.Width = m_lblSubDate.Right - m_lblNumber.Left;
            m_boxDescription.Width = m_txtTitle.Width;

            b_IsResizing = false;
        }

        private void m_txtNumber_TextChanged(object sender, EventArgs e)
        {
            // Every text edit, including those made by Populate and the numbering-scheme dialog,
            // writes into the change order and marks the control dirty.
            m_changeOrder.Number = m_txtNumber.Text;
            m_blnDirty = true;
        }

        private void m_txtTitle_TextChanged(object sender, EventArgs e)
        {
            m_changeOrder.Title = m_txtTitle.Text;
            m_blnDirty = true;
        }

        private void m_boxDescription_TextChanged(object sender, EventArgs e)
        {
            m_changeOrder.Description = m_boxDescription.Text;
            m_blnDirty = true;
        }

        private void m_dateTimePicker_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DateTime newtime = (DateTime)e.NewValue;
                // Cancels any date earlier than m_minDate, so the picker keeps its previous value.
                if (newtime < m_minDate)
                    e.Cancel = true;
            }
            catch
            {
                // A value that cannot be cast to DateTime is let through rather than rejected.
                e.Cancel = false;
            }
        }

        private void m_dateTimePicker_EditValueChanged(object sender, EventArgs e)
        {
            // A date on DateTime.MinValue's day is ignored, so it never overwrites the deadline or
            // marks the control dirty.
            if (m_dateTimePicker.DateTime.Date != DateTime.MinValue.Date)
            {
                m_changeOrder.ApprovalDeadline = m_dateTimePicker.DateTime;
                m_blnDirty = true;
            }
        }

        private void m_schemesBtn_Click(object sender, EventArgs e)
        {
            NumberingSchemesListDialog dlg = new NumberingSchemesListDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Setting the text also triggers m_txtNumber_TextChanged, which marks the control
                // dirty.
                m_txtNumber.Text = dlg.ChangeOrderNumber;
                m_changeOrder.Number = dlg.ChangeOrderNumber;

                // reset the text of the main dialog based on the state of this CO
                // if the state has not been configured, just use the CO number
                // otherwise use the CO number followed by " - " and the state
                if (m_changeOrder.StateName == null)
                {
                    this.ParentForm.Text = m_changeOrder.Number;
                }
                else
                {
                    this.ParentForm.Text = m_changeOrder.Number + " - " + m_changeOrder.StateDisplayName;
                }
            }
        }

        private void m_boxDescription_Enter(object sender, EventArgs e)
        {
            // Moves the caret to the end of the text when the box gets focus.
            m_boxDescription.SelectionStart = m_boxDescription.Text.Length + 1;
        }

        private void SplitContainer_OnPaint(object sender, PaintEventArgs e)
        {
            // Unsubscribes at once so that this setup runs only on the first paint.
            m_splitContainer.Paint -= new PaintEventHandler(SplitContainer_OnPaint);
            if (ParentForm != null)
            {
                m_ScrollableControl.MinimumSize = new System.Drawing.Size(0, 0);
                if (ParentForm is CODetailForm)
                {
                    // In the detail dialog the upper panel scrolls once it is shorter than 270
                    // pixels; the dialog and the preview each restore their own saved splitter
                    // position.
                    m_ScrollableControl.AutoScrollMinSize = new System.Drawing.Size(0, 270);
                    m_splitContainer.SplitterPosition = SplitterLocationDialog;
                }
                else
                {
                    m_splitContainer.SplitterPosition = SplitterLocationPreview;
                }
                m_splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
                m_splitContainer.Invalidate();
            }
        }

        private static Autodesk.DataManagement.Client.Framework.Forms.Services.IApplicationPreferencesService AppPreferences
        {
            get
            {
                return Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences;
            }
        }

        public int SplitterLocationPreview
        {
            get
            {
                // Falls back to the current splitter position when no value has been saved.
                return AppPreferences.Get(CATEGORY, SPLITTER_LOCATION_PREVIEW, m_splitContainer.SplitterPosition);
            }
            set
            {
                AppPreferences.Set(CATEGORY, SPLITTER_LOCATION_PREVIEW, value);
            }
        }

        public int SplitterLocationDialog
        {
            get
            {
                return AppPreferences.Get(CATEGORY, SPLITTER_LOCATION_DIALOG, m_splitContainer.SplitterPosition);
            }
            set
            {
                AppPreferences.Set(CATEGORY, SPLITTER_LOCATION_DIALOG, value);
            }
        }

        /// <summary>
        /// Saves the new position under the dialog key or the preview key, matching the host form,
        /// so each host restores its own layout.
        /// </summary>
        private void splitContainerControl_SplitterMoved(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                if (ParentForm is CODetailForm)
                {
                    SplitterLocationDialog = m_splitContainer.SplitterPosition;
                }
                else
                {
                    SplitterLocationPreview = m_splitContainer.SplitterPosition;
                }
            }
        }
        #endregion
    }
}
