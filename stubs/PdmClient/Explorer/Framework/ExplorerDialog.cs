// Stand-in for the PDM desktop client's dialog base: help provider, help keyword, location memory and a message bar.
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Common;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerDialog : Form
    {
        protected HelpProvider m_helpProviderDialog;
        private readonly PopupMessageBar m_popupMessageBar;
        private static Point? s_lastLocation;

        public ExplorerDialog()
        {
            m_helpProviderDialog = new HelpProvider();
            m_popupMessageBar = new PopupMessageBar(this);
            m_popupMessageBar.Hide();
        }

        public PopupMessageBar PopupMessageBarControl
        {
            get { return m_popupMessageBar; }
        }

        public bool PersistLocation { get; set; }

        public string HelpKeyword { get; set; }

        /// <summary>Opens the dialog's help topic, where a help file is set.</summary>
        public void ShowHelp()
        {
            if (!string.IsNullOrEmpty(m_helpProviderDialog.HelpNamespace))
            {
                Help.ShowHelp(this, m_helpProviderDialog.HelpNamespace, HelpNavigator.Topic, HelpKeyword);
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (PersistLocation && s_lastLocation.HasValue)
            {
                StartPosition = FormStartPosition.Manual;
                Location = s_lastLocation.Value;
            }
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (PersistLocation)
            {
                s_lastLocation = Location;
            }
            base.OnFormClosed(e);
        }
    }
}
