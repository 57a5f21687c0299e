// Stand-in for the PDM desktop client's application object: main form, commands, active controls, object types and data-change events.
using System;
using System.IO;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerApplication
    {
        public ExplorerApplication()
        {
            Title = "PDM Explorer";
            ExplorerForm = new ExplorerForm();
            CommandConfiguration = new CommandConfiguration();
            ActiveControlManager = new ActiveControlManager();
            ExplorerTypeManager = new ExplorerTypeManager();
        }

        public string Title { get; set; }

        public ExplorerForm ExplorerForm { get; set; }

        public CommandConfiguration CommandConfiguration { get; private set; }

        public ActiveControlManager ActiveControlManager { get; private set; }

        public ExplorerTypeManager ExplorerTypeManager { get; private set; }

        public event EventHandler<DataChangeEventArgs> DataChange;

        public void RaiseDataChange(ExplorerChangeList changeList)
        {
            EventHandler<DataChangeEventArgs> handler = DataChange;
            if (handler != null)
            {
                handler(this, new DataChangeEventArgs(changeList));
            }
        }

        /// <summary>The folder where the application keeps preferences of the given kind.</summary>
        public string GetPreferenceLocation(EPreferenceLocationType type)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(root))
            {
                root = Path.GetTempPath();
            }
            return Path.Combine(Path.Combine(root, "PdmExplorer"), type.ToString());
        }

        /// <summary>
        /// The context of a command: the active control and its selection, or else the selection of the main view.
        /// </summary>
        public ExplorerCommandContext CreateCommandContext()
        {
            ActiveControlObject active = ActiveControlManager.ActiveControl;
            if (active == null)
            {
                active = ExplorerForm.ViewControl;
            }
            ExplorerCommandContext context = new ExplorerCommandContext(false);
            context.ActiveControl = active;
            context.CurrentSelectionSet = active != null ? active.SelectionSet : null;
            return context;
        }

        /// <summary>
        /// Runs a command as the host does: OnUpdate with the default state visible and enabled, then
        /// OnExecute when it stays so, then hands the change list on to the data-change listeners.
        /// </summary>
        public bool RunCommand(ExplorerCommand command, ExplorerCommandContext context)
        {
            ExplorerCommand.CommandState state = GetCommandState(command, context);
            if (!state.Visible || !state.Enabled)
            {
                return false;
            }
            command.OnExecute(context);
            if (context.ChangeList.Updates.Count > 0)
            {
                RaiseDataChange(context.ChangeList);
            }
            return true;
        }

        public ExplorerCommand.CommandState GetCommandState(ExplorerCommand command, ExplorerCommandContext context)
        {
            ExplorerCommand.CommandState state = new ExplorerCommand.CommandState();
            state.Visible = true;
            state.Enabled = true;
            command.OnUpdate(context, ref state);
            return state;
        }
    }
}
