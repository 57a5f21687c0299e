/*
 * Shows a running, timestamped log in a themed WPF window. Log appends one line per call and Clear
 * empties the text. Closing only hides the window, so the same instance can be shown again.
 */
using System;
using System.Windows;
using Autodesk.DataManagement.Client.Framework.Forms.Controls.WPF;

namespace dataStandard.UI.Powershell
{
    /// <summary>
    /// Interaction logic for LogWindow.xaml
    /// </summary>
    public partial class LogWindow : ThemedWPFWindow
    {
        private VaultDiag _diag;

        internal LogWindow(VaultDiag diag)
        {
            InitializeComponent();
            _diag = diag;
        }

        internal void Log(string logtext)
        {
            // Each entry gets the local time to the millisecond and ends with a newline, for
            // example "09:15:02:047: started".
            logText.Text += string.Format("{0:HH:mm:ss:fff}: {1}\n", DateTime.Now, logtext);
        }

        internal void Clear()
        {
            logText.Text = string.Empty;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
            // Cancelling the close keeps the window object alive after it is hidden.
            e.Cancel = true;
        }
    }
}
