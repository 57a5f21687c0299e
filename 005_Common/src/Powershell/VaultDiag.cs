/*
 * Diagnostics object placed into PowerShell runspaces. It lets scripts write trace lines to a
 * shared log window and to log4net, show, hide or clear that window, and open an inspector on
 * their runspace.
 */
using System.Collections.Generic;
using System.Management.Automation.Runspaces;
using System.Reflection;
using log4net;
using PSInspector;

namespace Common.Powershell
{
    public class VaultDiag
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This property is static, so every VaultDiag instance, including the two set per
        /// runspace, writes to the same window.
        /// </summary>
        public static LogWindow LogWindow { get; set; }

        public void Trace(object s)
        {
            if (LogWindow == null)
            {
                LogWindow = new LogWindow(this);
            }

            // A null argument is logged as the text "null".
            if (s == null) s = "null";

            LogWindow.Log(s.ToString());
            log.Debug(s.ToString());
        }

        public void ShowLog()
        {
            if (LogWindow == null)
            {
                LogWindow = new LogWindow(this);
            }

            LogWindow.Visibility = System.Windows.Visibility.Visible;
        }

        public void HideLog()
        {
            if (LogWindow != null)
            {
                LogWindow.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        public void Trace(IEnumerable<object> objs)
        {
            foreach (var o in objs)
            {
                // Each element becomes its own timestamped line.
                Trace(o.ToString());
            }
        }

        public void Clear()
        {
            if (LogWindow != null)
            {
                LogWindow.Clear();
            }
        }

        internal Runspace CurrentRunspace { get; set; }

        public void Inspect(string elementToHighlight = "")
        {
            // Inspects the runspace assigned when this object was created.
            var inspector = new Inspector(CurrentRunspace);

            inspector.Inspect(elementToHighlight);
        }
    }
}
