// Stand-in for the PDM desktop client's ownership dialogs: the result of an ownership transfer, one row per entity.
using System.Data;
using System.Windows.Forms;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class ManageOwnershipStatusDialog : Form
    {
        public ManageOwnershipStatusDialog(int successCount, string header, DataTable results)
            : this(successCount, header, results, false)
        {
        }

        /// <summary>The results; grouped rows show their group column.</summary>
        public ManageOwnershipStatusDialog(int successCount, string header, DataTable results, bool grouped)
        {
            Text = "Manage Ownership";
            SuccessCount = successCount;
            Results = results;
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = results, ReadOnly = true, AllowUserToAddRows = false };
            Label label = new Label { Dock = DockStyle.Top, Text = string.Format(header ?? string.Empty, successCount, results.Rows.Count) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public int SuccessCount { get; private set; }

        public DataTable Results { get; private set; }
    }
}
