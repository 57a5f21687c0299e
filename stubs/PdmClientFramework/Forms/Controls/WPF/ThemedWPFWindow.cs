// Stand-in for the PDM client framework's themed WPF window: a plain WPF window.
using System.Windows;

namespace Autodesk.DataManagement.Client.Framework.Forms.Controls.WPF
{
    public class ThemedWPFWindow : Window
    {
    }
}
