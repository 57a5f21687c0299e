// Stand-in for the PDM desktop client's settings dialogs: base of a page of the settings dialogs.
using System.Windows.Forms;

namespace Connectivity.Explorer.Admin
{
    public class AdminTab : UserControl
    {
        /// <summary>The caption of the page's tab.</summary>
        public virtual string Label
        {
            get { return Name; }
        }

        public virtual string HelpKeyword
        {
            get { return string.Empty; }
        }

        public virtual AdminToolRightsTypeEnum AdminTabType
        {
            get { return AdminToolRightsTypeEnum.VAULTSETTINGS; }
        }

        /// <summary>Whether the page's settings may be kept; the dialog asks before it closes.</summary>
        public virtual bool Valid(bool messagesOn)
        {
            return true;
        }
    }
}
