using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    [CollectionDefinition("Jobs", DisableParallelization = true)]
    public class JobCollection
    {
    }

    /// <summary>
    /// The client as the example joins it: one server with users and a default routing, the module
    /// loaded and the administrator signed in. Each test makes its own change orders.
    /// </summary>
    internal static class JobHost
    {
        private static PdmStore s_store;

        public static User Admin, Engineer, Reviewer;

        public static PdmStore Store
        {
            get
            {
                if (s_store == null)
                {
                    s_store = PdmStore.ForServer("jobs");
                    Admin = s_store.AddUser("Administrator", "administrator@localhost", 222);
                    Engineer = s_store.AddUser("Engineer", "engineer@localhost", 222);
                    Reviewer = s_store.AddUser("Reviewer", "reviewer@localhost");
                    ChangeOrderStore changeOrders = ChangeOrderStore.For(s_store);
                    changeOrders.AddRouting(changeOrders.Workflows.Find(w => w.IsDefault).Id, "Standard", true, new List<RoutingMember>
                    {
                        new RoutingMember { UserId = Admin.Id, UserName = Admin.Name, RoleIds = new long[] { 1 } },
                        new RoutingMember { UserId = Engineer.Id, UserName = Engineer.Name, RoleIds = new long[] { 2 } }
                    });
                    new ChangeOrderModule().Load(ExplorerApp.Application);
                    VaultExplorerAppBase.Instance.SignIn(new Connection("jobs", "Vault", Admin.Id, Admin.Name));
                    s_store.AddWorkgroup("Here", true);
                    s_store.AddWorkgroup("Elsewhere", false);
                    ExplorerApp.Application.ExplorerForm.Show();
                }
                return s_store;
            }
        }

        /// <summary>The preview the module registered for change orders.</summary>
        public static COPreviewTabControl Preview
        {
            get
            {
                ExplorerApp.Application.ShowPreview(new ChangeOrderExplorerObject(NewChangeOrder("Any")));
                return (COPreviewTabControl)ExplorerApp.Application.ExplorerForm.PreviewControl;
            }
        }

        public static Folder Folder
        {
            get { return Store.Folders.FirstOrDefault(f => f.Name == "Jobs") ?? Store.AddFolder("Jobs", Store.Root.Id, false); }
        }

        /// <summary>A change order on the server, set up there, then read back as the client reads it.</summary>
        public static ChangeOrder NewChangeOrder(string title, Action<ChangeOrder> setUp = null)
        {
            ChangeOrderStore changeOrders = ChangeOrderStore.For(Store);
            ChangeOrder changeOrder = changeOrders.AddChangeOrder("CO-" + (changeOrders.ChangeOrders.Count + 1).ToString("0000"), title, Admin.Name);
            if (setUp != null)
            {
                setUp(changeOrder);
            }
            return ChangeOrderMgr.Instance.GetChangeOrderById(changeOrder.Id, true);
        }

        public static File NewFile(string name)
        {
            return Store.AddFile(Folder.Id, name, "", DateTime.Now, null, FileClassification.None, false, new byte[] { 1 });
        }

        public static Autodesk.Connectivity.WebServices.Item NewItem(string number, params long[] fileIds)
        {
            var item = new Autodesk.Connectivity.WebServices.Item { Id = Store.NewId(), ItemNum = number, Title = number, LfCycStateName = "Work in Progress",
                                   FileIds = fileIds, AttachmentIds = new long[0], ChildMasterIds = new long[0] };
            item.MasterId = item.Id;
            Store.Items.Add(item);
            return item;
        }

        public static ExplorerCommandContext Select(params object[] objects)
        {
            ExplorerCommandContext context = new ExplorerCommandContext(false);
            context.CurrentSelectionSet = new ExplorerSelectionSet(objects);
            return context;
        }

        /// <summary>
        /// The change order in the preview with its records tab shown, and a context of the preview
        /// with the records whose names are given selected, as a click in that tab makes it.
        /// </summary>
        public static ExplorerCommandContext SelectRecords(ChangeOrder co, params string[] names)
        {
            ExplorerApp.Application.ShowPreview(new ChangeOrderExplorerObject(co));
            COPreviewTabControl preview = (COPreviewTabControl)ExplorerApp.Application.ExplorerForm.PreviewControl;
            Field<TabControl>(preview, "m_tabControl").SelectedIndex = 1;
            ExplorerCommandContext context = Select(Field<List<ICOAssociatedRecord>>(preview.RecordsTabControl, "m_associatedCORecords")
                .Where(r => names.Contains(r.Name)).ToArray());
            context.ActiveControl = preview;
            return context;
        }

        /// <summary>A step for the search dialog: finds the text and picks the first found.</summary>
        public static Action<Form> FindAndPick(string text)
        {
            return search =>
            {
                ((AdvancedSearchForm)search).Search(text);
                Field<ListView>(search, "m_results").Items[0].Selected = true;
                search.DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Runs the registered command as the host does; false when its OnUpdate left it disabled.</summary>
        public static bool Run(string commandId, ExplorerCommandContext context, params Action<Form>[] dialogSteps)
        {
            DialogScript.Captions.Clear();
            // The client's UI thread has the WinForms context, so background work reports back on it.
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (new DialogScript(dialogSteps))
                {
                    return ExplorerApp.Application.RunCommand(ExplorerApp.Application.CommandConfiguration.GetCommand(commandId), context);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testContext);
            }
        }

        /// <summary>Selects the rows that match, as a click and control-clicks on them do.</summary>
        public static void SelectRows(GridView view, Func<object, bool> match)
        {
            List<int> rows = Enumerable.Range(0, view.RowCount).Where(r => match(view.GetRow(r))).ToList();
            view.ClearSelection();
            view.FocusedRowHandle = rows[0];
            rows.ForEach(view.SelectRow);
        }

        /// <summary>Runs Edit on the change order and acts on its dialog.</summary>
        public static bool Edit(ChangeOrder co, Action<CODetailForm> step)
        {
            return Run("CO.Edit", Select(new ChangeOrderExplorerObject(co)), f => step((CODetailForm)f));
        }

        /// <summary>A control or value the object keeps in a field of its own.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }

    /// <summary>
    /// Acts on the windows a job opens, in the order they open, on the thread that shows them: each
    /// step gets the window and then the window is closed unless the step closed it. Windows beyond
    /// the steps are closed at once; progress windows close by themselves. Captions holds the
    /// caption of every window seen. A script started inside a step acts alone until it ends.
    /// </summary>
    internal sealed class DialogScript : IDisposable
    {
        public static readonly List<string> Captions = new List<string>();

        /// <summary>The first failure of a step; the script's end throws it on the test's side.</summary>
        private static Exception Failure;
        private static readonly Stack<DialogScript> s_running = new Stack<DialogScript>();
        private readonly Queue<Action<Form>> m_steps;
        private readonly HashSet<Form> m_seen = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 50 };

        public DialogScript(Action<Form>[] steps)
        {
            s_running.Push(this);
            m_steps = new Queue<Action<Form>>(steps);
            m_timer.Tick += Tick;
            m_timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !m_seen.Contains(f) && !(f is CommonProgressDlg));
            if (form == null || s_running.Peek() != this)
            {
                return;
            }
            m_seen.Add(form);
            Captions.Add(form.Text);
            Action<Form> step = m_steps.Count > 0 ? m_steps.Dequeue() : null;
            try
            {
                if (step != null)
                {
                    step(form);
                }
            }
            catch (Exception failure)
            {
                Failure = Failure ?? failure;
            }
            if (!form.IsDisposed && form.Visible)
            {
                form.Close();
            }
        }

        public void Dispose()
        {
            s_running.Pop();
            m_timer.Dispose();
            Exception failure = Failure;
            Failure = null;
            if (failure != null)
            {
                throw new Exception("A dialog step failed", failure);
            }
        }
    }
}
