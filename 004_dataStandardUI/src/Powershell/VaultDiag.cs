/*
 * Gives scripts a diagnostics object that writes trace text to a log window and to log4net, shows,
 * hides or clears that window, and opens an inspector on the current runspace. The window lives in
 * one static property, so every instance shares it, and it is created on first use.
 */
using System.Collections.Generic;
using System.Management.Automation.Runspaces;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using log4net;
using PSInspector;

namespace dataStandard.UI.Powershell
{
	public class VaultDiag
	{

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		public static LogWindow LogWindow { get; set; }
		public void Trace(object s)
		{
			if (LogWindow == null)
			{
				LogWindow = new LogWindow(this);
			}
			// Null is traced as the text "null" so the ToString calls below do not throw.
			if (s == null) s = "null";
			LogWindow.Log(s.ToString());
			log.Debug(s.ToString());
		}

		public void ShowLog()
		{
			if (LogWindow == null) LogWindow = new LogWindow(this);
			LogWindow.Visibility = Visibility.Visible;
		}

		public void HideLog()
		{
			if (LogWindow != null) LogWindow.Visibility = Visibility.Hidden;
		}
		/// <summary>
		/// Each element is traced through the single-object overload as its own entry; a null
		/// element throws at o.ToString().
		/// </summary>
		public void Trace(IEnumerable<object> objs)
		{
			foreach (var o in objs)
			{
				Trace(o.ToString());
			}
		}

		public void Clear()
		{
			if (LogWindow != null) LogWindow.Clear();
		}

		/// <summary>
		/// Must be set before Inspect is called, because Inspect reads dsWindow from it and passes
		/// it to every Inspector.
		/// </summary>
		internal Runspace CurrentRunspace { set; get; }

		public void Inspect(string elementToHighlight = "")
		{
			
			bool worked = false;
			try
			{
				// If the runspace holds a dsWindow variable that is a WPF Window, the inspector is
				// queued on that window's dispatcher thread; otherwise it runs at once on the
				// calling thread.
				if (CurrentRunspace.SessionStateProxy.GetVariable("dsWindow") is Window dsWindow)
				{
					dsWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
					{
						Inspector inspector = new Inspector( CurrentRunspace);
						inspector.Inspect(elementToHighlight);
					}));
					worked = true;

				} else
				{
					Inspector inspector = new Inspector(CurrentRunspace);
					inspector.Inspect(elementToHighlight);
					worked = true;
				}
			}
			catch (System.Management.Automation.PSInvalidOperationException e)
			{
				log.Warn(e);
			}
			// Reached only after the lookup threw PSInvalidOperationException; the inspector is
			// then created directly without the window check.
			if (worked) return;
				Inspector inspectorX = new Inspector(CurrentRunspace);
				inspectorX.Inspect(elementToHighlight);
		}
	}
}
