// Stand-in for the visual-tree inspector that scripts open on their dialog: traces the tree of the runspace's dsWindow.
using System.Diagnostics;
using System.Management.Automation.Runspaces;
using System.Windows;
using System.Windows.Media;

namespace PSInspector
{
    public class Inspector
    {
        private readonly Runspace _runspace;

        public Inspector(Runspace runspace)
        {
            _runspace = runspace;
        }

        /// <summary>
        /// Traces each element under the dialog window, marking the one named elementToHighlight.
        /// </summary>
        public void Inspect(string elementToHighlight)
        {
            if (_runspace?.SessionStateProxy.GetVariable("dsWindow") is DependencyObject window)
                Trace(window, elementToHighlight, 0);
        }

        private static void Trace(DependencyObject element, string elementToHighlight, int depth)
        {
            var name = (element as FrameworkElement)?.Name;
            System.Diagnostics.Trace.WriteLine(new string(' ', depth * 2) + element.GetType().Name + " " + name + (name == elementToHighlight ? " <==" : ""));
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                Trace(VisualTreeHelper.GetChild(element, i), elementToHighlight, depth + 1);
        }
    }
}
