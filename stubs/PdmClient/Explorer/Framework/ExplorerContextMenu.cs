// Stand-in for the PDM desktop client's explorer framework: a context menu of the configured commands that apply to a control's selection.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerContextMenu : IDisposable
    {
        private readonly ActiveControlObject m_control;
        private readonly List<KeyValuePair<string, ExplorerCommand>> m_commands;
        private readonly ContextMenuStrip m_menu = new ContextMenuStrip();

        public ExplorerContextMenu(ActiveControlObject control, List<KeyValuePair<string, ExplorerCommand>> commands)
        {
            m_control = control;
            m_commands = commands;
            m_menu.Closed += delegate
            {
                EventHandler handler = CloseUp;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
        }

        public event EventHandler CloseUp;

        /// <summary>The first command of the menu that is visible and enabled for the control's selection, or null.</summary>
        public ExplorerCommand GetDefaultCommand()
        {
            foreach (KeyValuePair<string, ExplorerCommand> command in m_commands)
            {
                ExplorerCommand.CommandState state = ExplorerApp.Application.GetCommandState(command.Value, ContextOf(m_control.SelectionSet));
                if (state.Visible && state.Enabled)
                {
                    return command.Value;
                }
            }
            return null;
        }

        /// <summary>Shows the visible commands for the selection, the one under the mouse first; a click runs the command.</summary>
        public void ShowPopup(Point screenPoint, ExplorerSelectionSet selectionSet, IExplorerObject clickedObject)
        {
            if (selectionSet != null)
            {
                selectionSet.OverrideSelection = clickedObject;
            }
            m_menu.Items.Clear();
            foreach (KeyValuePair<string, ExplorerCommand> command in m_commands)
            {
                ExplorerCommandContext context = ContextOf(selectionSet);
                ExplorerCommand.CommandState state = ExplorerApp.Application.GetCommandState(command.Value, context);
                if (!state.Visible)
                {
                    continue;
                }
                ToolStripItem item = m_menu.Items.Add(command.Key);
                item.Enabled = state.Enabled;
                ExplorerCommand toRun = command.Value;
                item.Click += delegate { ExplorerApp.Application.RunCommand(toRun, context); };
            }
            m_menu.Show(screenPoint);
        }

        private ExplorerCommandContext ContextOf(ExplorerSelectionSet selectionSet)
        {
            ExplorerCommandContext context = new ExplorerCommandContext(false);
            context.ActiveControl = m_control;
            context.CurrentSelectionSet = selectionSet ?? m_control.SelectionSet;
            return context;
        }

        public void Dispose()
        {
            m_menu.Dispose();
        }
    }
}
