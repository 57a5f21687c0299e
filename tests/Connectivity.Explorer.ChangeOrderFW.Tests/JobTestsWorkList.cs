using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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
            // A first reload sets the baseline, so the reload after the new change order is the
            // one that notices it.
            WaitForReload(workList);

            ChangeOrder co = JobHost.NewChangeOrder("Work list job");
            WaitForReload(workList);

            Assert.True(workList.ChangeOrders.ContainsKey(co.Id));
            Assert.Contains(System.Windows.Forms.Application.OpenForms.OfType<ToastWindow>(), toast => toast.Text.Contains(co.Number));
        }

        /// <summary>Starts a load and lets the message loop run until the work list says it reloaded.</summary>
        private static void WaitForReload(WorkListManager workList)
        {
            bool reloaded = false;
            EventHandler onReloaded = delegate { reloaded = true; };
            workList.Reloaded += onReloaded;
            workList.Reload();
            // The loop waits at most 250 × 20 ms, about 5 s, and then returns without failing. A
            // reload that never comes shows up in the asserts that follow.
            for (int i = 0; i < 250 && !reloaded; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            // The handler is removed, so later reloads do not set a flag nobody reads.
            workList.Reloaded -= onReloaded;
        }
    }
}
