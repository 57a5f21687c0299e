/*
 * WPF window that shows timestamped trace lines; closing it only hides it, so the same instance
 * can be shown again.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Common.Powershell
{
    /// <summary>
    /// Interaction logic for LogWindow.xaml
    /// </summary>
    public partial class LogWindow : Window
    {
        private readonly VaultDiag _diag;

        internal LogWindow(VaultDiag diag)
        {
            InitializeComponent();

            _diag = diag;
        }

        internal void Log(string logtext)
        {
            // Appends one line, e.g. "14:03:07:042: done".
            logText.Text += string.Format("{0:HH:mm:ss:fff}: {1}\n", DateTime.Now, logtext);
        }

        internal void Clear()
        {
            logText.Text = string.Empty;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window reusable through VaultDiag.LogWindow.
            Visibility = Visibility.Hidden;
            e.Cancel = true;
        }
    }
}
