/*
 * Shows a change order's status fields as label and value rows in a two-column list with no
 * headers. The ChangeOrder setter only stores the object. Nothing appears until Populate clears
 * the list and adds one row per field. The list stays empty when no change order is set.
 */
using System;
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The status tab of a change order: its workflow, its state and since when, who submitted it
    /// and when it is due.
    /// </summary>
    public class COStatusControl : UserControl
    {
        private ListView m_statusList;
        private ChangeOrder m_changeOrder;

        public COStatusControl()
        {
            m_statusList = new ListView();
            m_statusList.Dock = DockStyle.Fill;
            m_statusList.View = View.Details;
            m_statusList.FullRowSelect = true;
            m_statusList.HeaderStyle = ColumnHeaderStyle.None;
            // The first column holds labels and the wider second column holds values.
            m_statusList.Columns.Add(string.Empty, 160);
            m_statusList.Columns.Add(string.Empty, 320);
            Controls.Add(m_statusList);
        }

        public ChangeOrder ChangeOrder
        {
            set { m_changeOrder = value; }
        }

        /// <summary>
        /// The tab only shows, so every mode fills it the same way.
        /// </summary>
        public void Populate(ComponentMode mode)
        {
            // Clearing first lets Populate run again without duplicating rows.
            m_statusList.Items.Clear();
            if (m_changeOrder == null)
            {
                return;
            }
            AddRow(Resource.SelectChangeOrderNumberCaption, m_changeOrder.Number);
            // With no workflow, the row is shown with an empty value.
            AddRow("Workflow", m_changeOrder.Workflow != null ? m_changeOrder.Workflow.Name : string.Empty);
            AddRow(Resource.SelectChangeOrderStateCaption, m_changeOrder.StateDisplayName);
            AddRow("State entered", DateText(m_changeOrder.StateEnteredDate));
            AddRow("Submitted by", m_changeOrder.SubmittedByUserName);
            AddRow("Submitted", DateText(m_changeOrder.SubmitEnteredDate));
            AddRow("Approval deadline", DateText(m_changeOrder.ApprovalDeadline));
        }

        private void AddRow(string label, string value)
        {
            // A null value becomes empty text, so every row has both cells.
            m_statusList.Items.Add(new ListViewItem(new string[] { label, value ?? string.Empty }));
        }

        private static string DateText(DateTime date)
        {
            // Any time on the DateTime.MinValue day counts as unset and shows blank; other dates
            // use the current culture's default format.
            return date.Date == DateTime.MinValue.Date ? string.Empty : date.ToString();
        }
    }
}
