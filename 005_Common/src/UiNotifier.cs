/*
 * Shows message lines to the user in an OK-only WPF message box, with an information icon for
 * notices and an error icon plus an optional title for errors.
 */
using System.Collections.Generic;
using System.Windows;
using static System.Environment;

namespace Common
{
    public class UiNotifier: INotifier
    {
        public void InformUser(IEnumerable<string> messageLines)
        {
            MessageBox.Show(BuildMessageBoxText(messageLines),
                "DataStandard",
                MessageBoxButton.OK,
                MessageBoxImage.Asterisk);
        }

        public void ReportError(IEnumerable<string> messageLines, string title = "DataStandard")
        {
            MessageBox.Show(BuildMessageBoxText(messageLines),
                title,
                MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }

        string BuildMessageBoxText(IEnumerable<string> msgLines)
        {
            // Lines are joined with the platform newline, e.g. ["Saved", "3 files"] shows as two
            // lines, and an empty sequence shows an empty box.
            return string.Join(NewLine, msgLines);
        }

    }
}
