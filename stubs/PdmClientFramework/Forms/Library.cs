// Stand-in for the PDM client framework's forms library: message boxes shown as WinForms boxes, and the application preferences.
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Services;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static class Library
    {
        private static IApplicationPreferencesService s_applicationPreferences = new ApplicationPreferencesService();

        public static IApplicationPreferencesService ApplicationPreferences
        {
            get { return s_applicationPreferences; }
        }

        public static DialogResult ShowMessage(string text, string msgBoxTitle)
        {
            return ShowMessage(text, msgBoxTitle, ButtonConfiguration.OK);
        }

        public static DialogResult ShowMessage(string text, string msgBoxTitle, ButtonConfiguration msgBoxButton)
        {
            MessageBoxButtons buttons;
            switch (msgBoxButton)
            {
                case ButtonConfiguration.YesNo:
                    buttons = MessageBoxButtons.YesNo;
                    break;
                case ButtonConfiguration.YesNoCancel:
                    buttons = MessageBoxButtons.YesNoCancel;
                    break;
                case ButtonConfiguration.OkCancel:
                    buttons = MessageBoxButtons.OKCancel;
                    break;
                default:
                    buttons = MessageBoxButtons.OK;
                    break;
            }
            return MessageBox.Show(text, msgBoxTitle, buttons);
        }

        public static DialogResult ShowWarning(string text, string msgBoxTitle, ButtonConfiguration msgBoxButton)
        {
            // In this stub only YesNo is honoured: every other button configuration, YesNoCancel
            // and OkCancel included, shows a single OK button. The framework's ShowWarning instead
            // shows the buttons that were asked for.
            return MessageBox.Show(text, msgBoxTitle, msgBoxButton == ButtonConfiguration.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);
        }

        public static DialogResult ShowError(string text, string msgBoxTitle)
        {
            return MessageBox.Show(text, msgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowError(Exception exception)
        {
            return ShowError(exception, null);
        }

        /// <summary>The message of the exception, under the given title or the exception's own.</summary>
        public static DialogResult ShowError(Exception exception, string msgBoxTitle)
        {
            return ShowError(Framework.Library.ExceptionParser.GetMessage(exception),
                             msgBoxTitle ?? Framework.Library.ExceptionParser.GetTitle(exception));
        }
    }
}
