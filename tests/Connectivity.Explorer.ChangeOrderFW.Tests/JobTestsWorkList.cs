using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Services.ChangeOrder;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    [Collection("Jobs")]
    public class JobTestsWorkList
    {
        [Fact]
        public void WorkList_NoticesANewChangeOrderOfTheUser()
        {
            JobHost.Store.ToString();
            WorkListManager workList = WorkListManager.Instance;
            WaitForReload(workList);

            ChangeOrder co = JobHost.NewChangeOrder("Work list job");
            WaitForReload(workList);

            Assert.True(workList.ChangeOrders.ContainsKey(co.Id));
            Assert.Contains(System.Windows.Forms.Application.OpenForms.OfType<ToastWindow>(), toast => toast.Text.Contains(co.Number));
        }

        [Fact]
        public void WorkList_FillsAgainAfterALostConnectionAndAfterAFailedPass()
        {
            JobHost.Store.ToString();
            WorkListManager workList = WorkListManager.Instance;
            ChangeOrder co = JobHost.NewChangeOrder("Work list after failures");
            WaitForReload(workList);

            // A tick while the connection is lost empties the list; the first one after it is back fills it.
            ConnectionManager.Instance.Connection.IsConnected = false;
            workList.Reload();
            ConnectionManager.Instance.Connection.IsConnected = true;
            WaitForReload(workList);
            Assert.True(workList.ChangeOrders.ContainsKey(co.Id));

            // A pass whose server call fails (a new change order records a file that is not there), then a good one.
            ChangeOrder broken = ChangeOrderStore.For(JobHost.Store).AddChangeOrder("CO-BROKEN", "Broken", JobHost.Admin.Name);
            broken.AssociatedFileMasterIds.Add(-1);
            WaitForReload(workList);
            broken.AssociatedFileMasterIds.Clear();
            WaitForReload(workList);
            Assert.True(workList.ChangeOrders.ContainsKey(co.Id));
        }

        /// <summary>Starts a load and lets the message loop run until the work list says it reloaded.</summary>
        private static void WaitForReload(WorkListManager workList)
        {
            bool reloaded = false;
            EventHandler onReloaded = delegate { reloaded = true; };
            workList.Reloaded += onReloaded;
            workList.Reload();
            for (int i = 0; i < 250 && !reloaded; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            workList.Reloaded -= onReloaded;
        }
    }
}
