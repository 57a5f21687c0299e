// Stand-in for the PDM desktop client's explorer framework: lists what an operation was refused for, one reason per object.
using System.Collections;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class RestrictionsDialog : Form
    {
        public class RestrictionReasonPair
        {
            public RestrictionReasonPair(string name, string reason)
            {
                Name = name;
                Reason = reason;
            }

            public string Name { get; private set; }

            public string Reason { get; private set; }
        }

        private readonly Label m_info = new Label();
        private readonly ListView m_list = new ListView();

        public RestrictionsDialog(ArrayList restrictions)
        {
            Restrictions = restrictions;
            Text = "Restrictions";
            m_info.Dock = DockStyle.Top;
            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.Columns.Add("Name", 200);
            m_list.Columns.Add("Reason", 300);
            foreach (RestrictionReasonPair pair in restrictions)
            {
                m_list.Items.Add(new ListViewItem(new[] { pair.Name, pair.Reason }));
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_list);
            Controls.Add(m_info);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public ArrayList Restrictions { get; private set; }

        /// <summary>Whether the objects are listed by name.</summary>
        public bool ItemsDisplay
        {
            get { return m_list.Columns[0].Width > 0; }
            set { m_list.Columns[0].Width = value ? 200 : 0; }
        }

        /// <summary>Whether the reasons are listed.</summary>
        public bool ShowDetails
        {
            get { return m_list.Visible; }
            set { m_list.Visible = value; }
        }

        public void SetMessagesExplicit(string title, string information, string detailsTitle, string footer)
        {
            Text = title;
            m_info.Text = string.IsNullOrEmpty(footer) ? information : information + " " + footer;
        }
    }
}
