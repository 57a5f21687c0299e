using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using DevExpress.Utils.Drawing;
using Library = Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Singleton that keeps the signed-in user's change-order work list. A timer starts a
	/// background load. After the first full load, each pass compares a lightweight list against
	/// the previous one and refetches only the orders that are new or were modified. A toast is
	/// shown for each order that was added or moved to a new state.
	/// </summary>
	public class WorkListManager
	{
		#region Declarations

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_0                                   31.11.2006
		private static WorkListManager m_manager = null;

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_1                                   31.11.2006
		private ChangeOrderMgr m_dataMgr = new ChangeOrderMgr();

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_2                                   31.11.2006
		private Dictionary<long, ChangeOrder> m_changeOrderList = new Dictionary<long, ChangeOrder>();

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_3                                   02.02.2007
		private Dictionary<long, ChangeOrderLite> m_changeOrdersLiteList = new Dictionary<long, ChangeOrderLite>();

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_4                                   02.02.2007
		private bool m_changeOrdersLoaded = false;
		
		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_5                                   22.04.2010
		private System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_6                                   04.05.2010
		BackgroundWorker m_workerThread;

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_7                                   04.05.2010
		const int DEFAULT_REFRESH = 300000;

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_8                                   04.05.2010
		ImageList m_imageList = new ImageList();

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_9                                   04.05.2010
		public event	System.EventHandler Reloaded = null;

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_10                                   04.05.2010
		private delegate void DisplayToastWindowDelegate(string message, ChangeOrder order);
		#endregion

		#region Constructors

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_11                                  31.11.2006
		private WorkListManager() 
		{
			// Asynchronous work list refresh
			m_timer.Interval = Library.ApplicationPreferences.Get("WorkListManager", "RefreshInterval", DEFAULT_REFRESH);
			// Writing the value back stores the default of 300000 ms (five minutes) as a
			// preference when none existed yet.
			Library.ApplicationPreferences.Set("WorkListManager", "RefreshInterval", m_timer.Interval);
			m_timer.Enabled = true;
			// A Windows Forms timer raises Tick on the thread that runs the message loop, so each
			// refresh is started from there.
			m_timer.Tick += new EventHandler(TimerTicked);

			// Create the presentation items for the toast
			m_imageList.ImageSize = new Size(32, 32);
			m_imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds32.FourBlades));

			// Sign-out stops the timer and clears the cache. Sign-in restarts the timer and loads
			// again.
			VaultExplorerAppBase.AppSignin += new EventHandler(OnVaultSignIn);
			VaultExplorerAppBase.AppSignout += new EventHandler(OnVaultSignOut);
			
			// Precache the work list
			Reload();
		}

		#endregion

		#region Properties
		/// <summary>
		/// Returns the VaultBase.ApplicationClass
		/// </summary>
		private ApplicationClass VaultExplorerAppBase
		{
			get 
			{
				return Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance;
			}
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_12                                  31.11.2006
		public static WorkListManager Instance
		{
			get
			{
				// The first access builds the manager, which also starts the timer and the first
				// load.
				if (m_manager == null) 
				{
					// only create the instance when first requested
					m_manager = new WorkListManager();
				}
				return m_manager;
			}
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_13                                  10.03.2008
		public Dictionary<long, ChangeOrder> ChangeOrders
		{
			// The worker assigns a new dictionary on a first load or on failure, and edits this
			// one in place on later passes. A held reference may therefore go stale, so read it
			// again after Reloaded.
			get { return m_changeOrderList; }
		}

		#endregion

		#region Public Methods

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_14                                  31.11.2006
		public void Reload() 
		{
			// Without a connection, change-order support or access, the full list is emptied and
			// Reloaded is raised at once on the caller's thread, and no worker starts. The next
			// load is a full one again, so the list fills once the connection is back.
			if(!ConnectionManager.Instance.Connection.IsConnected || !ItemCOUIEnablementCache.Instance.COEnabled || !ItemCOUIEnablementCache.Instance.UserHasChangeOrderAccess)
			{
				m_changeOrderList = new Dictionary<long, ChangeOrder>();
				m_changeOrdersLoaded = false;
				if (Reloaded != null)
					Reloaded(this, null);

				return;
			}

			// If worker thread is not running, load the work list
			if(m_workerThread == null)
			{
				// Create the worker thread
				m_workerThread = new BackgroundWorker();
				m_workerThread.WorkerReportsProgress = false;
				// Needed so that sign-out can call CancelAsync; BackgroundWorker throws if
				// cancellation is not supported.
				m_workerThread.WorkerSupportsCancellation = true;  
				m_workerThread.DoWork += new DoWorkEventHandler(m_workerThread_LoadWorkList);
				m_workerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_workerThread_LoadWorkListCompleted);
				// Only one load runs at a time. A Reload while m_workerThread is set does nothing
				// until the completion handler clears it.
				m_workerThread.RunWorkerAsync();
			}
		}

		#endregion

		#region Private Methods		

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_20                                  04.05.2010
		void m_workerThread_LoadWorkList(object sender, DoWorkEventArgs e)
		{
			// Runs on a pool thread. Any exception empties the full list, and the next load is a
			// full one again. A load cancelled at sign-out stops before it writes its lists.
			BackgroundWorker worker = (BackgroundWorker)sender;
			try
			{
				// Save the existing work list so new change orders can be be determined and displayed in the toast
				Dictionary<long, ChangeOrderLite> oldChangeOrdersLite = new Dictionary<long, ChangeOrderLite>(m_changeOrdersLiteList);
			
				// Load the lite versions of the change orders to determine if any new change orders are present or if any existing change orders have been modified.
				Dictionary<long, ChangeOrderLite> changeOrdersLite = m_dataMgr.GetChangeOrderLiteWorklist();
				if (worker.CancellationPending)
				{
					return;
				}
				m_changeOrdersLiteList.Clear();
				// oldChangeOrdersLite is a separate copy, so the Clear above does not empty it.
				m_changeOrdersLiteList = changeOrdersLite;

				// If the change orders have been already loaded check the last mod dates on the change orders for updates
				if (m_changeOrdersLoaded)
				{
					// Only orders whose lite entry is new or has a later LastModDate are fetched
					// on this pass.
					ProcessNewChangeOrders(oldChangeOrdersLite, m_changeOrdersLiteList);
				}
				// Otherwise, load the full change orders
				else
				{
					List<long> ids = new List<long>(m_changeOrdersLiteList.Keys);
					// An empty work list skips the server call.
					if (ids.Count > 0)
					{
						m_changeOrderList = m_dataMgr.GetChangeOrderWorklistByIds(ids.ToArray());
					}
					else
					{
						m_changeOrderList = new Dictionary<long, ChangeOrder>();
					}
				}

				// From here on, passes are incremental until sign-out or a failure resets this flag.
				m_changeOrdersLoaded = !worker.CancellationPending;
			}
			catch
			{
				if (!worker.CancellationPending)
				{
					m_changeOrderList = new Dictionary<long, ChangeOrder>();
					m_changeOrdersLoaded = false;
				}
			}
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_21                                  04.05.2010
		void m_workerThread_LoadWorkListCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Cleared so that the next Reload can start a new worker, unless sign-out already
			// dropped this one and sign-in started another. Reloaded is raised even after a
			// failed load, because DoWork swallows its exceptions.
			if (m_workerThread == sender)
			{
				m_workerThread = null;
			}
			if (Reloaded != null)
				Reloaded(this, null);
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_22                                  22.04.2010
		private void ProcessNewChangeOrders(Dictionary<long, ChangeOrderLite> oldChangeOrdersLite, Dictionary<long, ChangeOrderLite> newChangeOrdersLite)
		{
			// Without notices the list is still brought up to date, only no toast is shown.
			if(!ToastWindow.GetEnableToastNotifications())
			{
				UpdateChangeOrderList(oldChangeOrdersLite, newChangeOrdersLite);
				return;
			}

			// This list is important because we need to remember all of the change orders we had before
			// we update the list. If a change order is there now but wasn't there before
			// we should display a new change order message.
			List<ChangeOrder> oldChangeOrders = new List<ChangeOrder>(m_changeOrderList.Values);

			// The snapshot above must be taken before this call, because the update changes
			// m_changeOrderList in place.
			bool changeOrderListUpdated = UpdateChangeOrderList(oldChangeOrdersLite, newChangeOrdersLite);

			// if the change order list has any updates
			// send notification to the user that they have a new change order
			// A change order has been updated since it was last loaded.
			if (changeOrderListUpdated)
			{
				// Every order is walked, including unchanged ones. Those produce no message
				// because their StateEnteredDate has not advanced.
				List<ChangeOrder> updatedChangeOrders = new List<ChangeOrder>(m_changeOrderList.Values);

				foreach (ChangeOrder currentChangeOrder in updatedChangeOrders)
				{
					string newMessage = string.Empty;

					// Contains and Equals rely on ChangeOrder's own equality. A refetched order is
					// a new object, so "added" versus "changed" depends on that equality matching
					// the same order.
					if (!oldChangeOrders.Contains(currentChangeOrder))
					{
						string message = Resource.IDS_WORKLIST_ITEM_ADDED_MESSAGE;
						newMessage = String.Format(message, currentChangeOrder.Number);
					}
					else
					{
						foreach (ChangeOrder oldChangeOrder in oldChangeOrders)
						{
							if (oldChangeOrder.Equals(currentChangeOrder))
							{
								// A toast only appears when the state-entered date is strictly
								// later. An edit with LastModDate 10:00 -> 10:05 but the same
								// state refetches the order silently.
								if (oldChangeOrder.StateEnteredDate < currentChangeOrder.StateEnteredDate)
								{
	
									string message = Resource.IDS_WORKLIST_ITEM_CHANGED_MESSAGE;
									newMessage = String.Format(message, currentChangeOrder.Number);
								}
								break;
							}
						}
					}

					// if a new change order was found, show a toast
					if (newMessage != string.Empty)
					{
						// The toast is a window, so when called from the worker it is created on
						// the form's thread. Without a form it is created on the calling thread.
						if ((ExplorerApp.Application.ExplorerForm != null) && ExplorerApp.Application.ExplorerForm.InvokeRequired)
						{
							// Invoke blocks the worker until the toast has been shown.
							ExplorerApp.Application.ExplorerForm.Invoke(new DisplayToastWindowDelegate(DisplayToastWindow), new object[] { newMessage, currentChangeOrder });
						}
						else
						{
							DisplayToastWindow(newMessage, currentChangeOrder);
						}
					}
				}
			}
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_23                                  03.06.2010
		private void DisplayToastWindow(string message, ChangeOrder order)
		{
			ToastWindow toastWindow = new ToastWindow();
			toastWindow.Blend = new BlendFill(BlendStyle.DiagonalDown, Office2003Colors.Default[Office2003Color.Button1], Office2003Colors.Default[Office2003Color.Button2]);
			toastWindow.ForeColor = Office2003Colors.Default[Office2003Color.Text];
			toastWindow.Image = m_imageList.Images[0];
			toastWindow.ImageAlign = ContentAlignment.MiddleLeft;
			toastWindow.Text = message;
			toastWindow.HorizontalTextAlignment = StringAlignment.Near;
			toastWindow.VerticalTextAlignment = StringAlignment.Center;
			// The click handler reads the order back from the Tag to open it.
			toastWindow.Tag = order;
			toastWindow.ToastClicked += new EventHandler<ToastEventArgs>(OnToastClicked);

			toastWindow.ShowNoActivate();   
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_24                                  03.02.2007
		private bool UpdateChangeOrderList(Dictionary<long, ChangeOrderLite> oldChangeOrdersLite, Dictionary<long, ChangeOrderLite> newChangeOrdersLite)
		{
			bool listUpdated = false;

			foreach (long id in oldChangeOrdersLite.Keys)
			{
				// The ContainsKey check sets listUpdated only when something was actually removed.
				if (!newChangeOrdersLite.ContainsKey(id) && m_changeOrderList.ContainsKey(id))
				{
					m_changeOrderList.Remove(id);
					listUpdated = true;
				}
			}

			List<long> idsToBeProcessed = new List<long>();

			// Example: an old LastModDate of 10:00 and a new one of 10:05 refetch the order; equal
			// dates skip it.
			foreach (long id in newChangeOrdersLite.Keys)
			{
				// if the change order doesn't exist in the old list, add it to the list of change orders to process
				if (!oldChangeOrdersLite.ContainsKey(id))
				{
					idsToBeProcessed.Add(id);
				}
				else
				{
					ChangeOrderLite oldChangeOrder = oldChangeOrdersLite[id];
					ChangeOrderLite newChangeOrder = newChangeOrdersLite[id];

					// if the last modified date is older than what was cached, add it to the list of change orders to process
					if (oldChangeOrder.Id == newChangeOrder.Id && oldChangeOrder.LastModDate < newChangeOrder.LastModDate)
					{
						idsToBeProcessed.Add(id);
					}
				}
			}

			if (idsToBeProcessed.Count > 0)
			{
				// One batched server call for all ids.
				Dictionary<long, ChangeOrder> updatedChangeOrders = m_dataMgr.GetChangeOrderWorklistByIds(idsToBeProcessed.ToArray());

				foreach (long id in idsToBeProcessed)
				{
					if (updatedChangeOrders.ContainsKey(id))
					{
						if (m_changeOrderList.ContainsKey(id))
						{
							m_changeOrderList[id] = updatedChangeOrders[id];
						}
						else
						{
							m_changeOrderList.Add(id, updatedChangeOrders[id]);
						}
					}
					else if (m_changeOrderList.ContainsKey(id))
					{
						m_changeOrderList.Remove(id);
					}
				}

				listUpdated = true;
			}

			return listUpdated;
		}
		#endregion

		#region Signal Handlers

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_25                                  10.08.2010
		private void TimerTicked(object sender, EventArgs e)
		{
			// Skipped if a load is still running.
			Reload();
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_26                                  03.06.2010
		private void OnToastClicked(object sender, ToastEventArgs args)
		{
			// A minimized form is restored first so that Activate actually brings it into view.
			if (ExplorerApp.Application.ExplorerForm.WindowState == FormWindowState.Minimized)
				ExplorerApp.Application.ExplorerForm.WindowState = FormWindowState.Normal;

			ExplorerApp.Application.ExplorerForm.Activate();

			ChangeOrder currentCO = args.Tag as ChangeOrder;
			if (currentCO != null)
			{
				Connectivity.Explorer.Framework.AutomationOperation ao = new Connectivity.Explorer.Framework.AutomationOperation();
				ao.ObjectID = currentCO.Number;
				// The order number and the "ECO" type tell the automation operation which order to
				// open.
				ao.ObjectType = "ECO";

				AutomationOperations.Execute(ao);
			}
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_27                                  04.05.2010
		void OnVaultSignIn(object sender, EventArgs e)
		{
			// Enable after refresh timer
			m_timer.Enabled = true;

			Reload();
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl WorkListManager_28                                  04.05.2010
		void OnVaultSignOut(object sender, EventArgs e)
		{
			// Stop the worker thread if it's running
			if(m_workerThread != null)
			{
				// Dropping the reference lets the next Reload start a new worker without waiting
				// for this one to complete.
				m_workerThread.CancelAsync();
				m_workerThread = null;
			}

			// Clear the change order cache
			m_changeOrdersLiteList.Clear();
			m_changeOrderList.Clear();
			// The next load is a full one again, so existing orders raise no toasts.
			m_changeOrdersLoaded = false;

			// Stop after refresh timer
			m_timer.Enabled = false;
		}
		#endregion
	}
}
