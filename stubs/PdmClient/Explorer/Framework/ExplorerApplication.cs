// Stand-in for the PDM desktop client's application object: main form, commands, active controls, object types and data-change events.
using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderObjects;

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
            ExplorerTypeManager[typeof(ChangeOrderExplorerObject)] = new ChangeOrderObjectType();
        }

        private readonly Dictionary<Type, IExplorerControl> m_previewControls = new Dictionary<Type, IExplorerControl>();
        private readonly List<AdminTab> m_adminTabs = new List<AdminTab>();

        /// <summary>The pages modules added to the settings dialogs.</summary>
        public IList<AdminTab> AdminTabs
        {
            get { return m_adminTabs; }
        }

        public void RegisterAdminTab(AdminTab adminTab)
        {
            m_adminTabs.Add(adminTab);
        }

        /// <summary>Makes the control the preview of explorer objects of the type.</summary>
        public void RegisterPreviewControl(Type explorerObjectType, IExplorerControl previewControl)
        {
            m_previewControls[explorerObjectType] = previewControl;
        }

        /// <summary>Shows the preview registered for the object's type, activated on the object; false when there is none.</summary>
        public bool ShowPreview(IExplorerObject explorerObject)
        {
            IExplorerControl previewControl;
            if (explorerObject == null || !m_previewControls.TryGetValue(explorerObject.GetType(), out previewControl))
            {
                return false;
            }
            if (ExplorerForm.PreviewControl != null && ExplorerForm.PreviewControl != previewControl)
            {
                ExplorerForm.PreviewControl.Deactivate();
            }
            ExplorerForm.PreviewControl = previewControl;
            previewControl.Activate(explorerObject);
            return true;
        }

        public string Title { get; set; }

        public ExplorerForm ExplorerForm { get; set; }

        public CommandConfiguration CommandConfiguration { get; private set; }

        public ActiveControlManager ActiveControlManager { get; private set; }

        public ExplorerTypeManager ExplorerTypeManager { get; private set; }

        public event EventHandler<DataChangeEventArgs> DataChange;

        /// <summary>The object the explorer went to last.</summary>
        public IExplorerObject NavigatedObject { get; private set; }

        /// <summary>Selects the object in the view and activates the preview on it.</summary>
        public void Navigate(IExplorerObject explorerObject)
        {
            NavigatedObject = explorerObject;
            if (ExplorerForm.ViewControl != null)
            {
                ExplorerForm.ViewControl.SetSelection(explorerObject, null);
            }
            ShowPreview(explorerObject);
        }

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

        /// <summary>
        /// The commands offered for the context: those of the menu, which are bound by their ids, and
        /// those bound by [AssociatedObjectType] to the type of a selected object; an association
        /// that applies to the preview view only counts in a preview context.
        /// </summary>
        public List<string> GetCommandIds(ExplorerCommandContext context, string menuId)
        {
            List<string> ids = new List<string>(CommandConfiguration.GetMenuCommands(menuId));
            System.Collections.IEnumerable selected = context.CurrentSelectionSet != null ? context.CurrentSelectionSet.Objects : new object[0];
            foreach (KeyValuePair<string, ExplorerCommand> entry in CommandConfiguration.Commands)
            {
                foreach (AssociatedObjectTypeAttribute binding in entry.Value.GetType().GetCustomAttributes(typeof(AssociatedObjectTypeAttribute), true))
                {
                    bool bound = false;
                    foreach (object obj in selected)
                    {
                        bound |= binding.Type.IsInstanceOfType(obj);
                    }
                    if (bound && (context.IsPreview || !binding.AppliesToPreviewViewOnly) && !ids.Contains(entry.Key))
                    {
                        ids.Add(entry.Key);
                    }
                }
            }
            return ids;
        }
    }
}
