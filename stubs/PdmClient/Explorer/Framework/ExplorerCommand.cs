// Stand-in for the PDM desktop client's command base: the host calls OnUpdate and then, when enabled, OnExecute.
namespace Connectivity.Explorer.Framework
{
    public abstract class ExplorerCommand
    {
        public struct CommandState
        {
            public bool Visible;
            public bool Enabled;
        }

        /// <summary>Runs the command as the host does, on the active control's selection.</summary>
        public void Execute()
        {
            ExplorerApplication application = ExplorerApp.Application;
            application.RunCommand(this, application.CreateCommandContext());
        }

        public abstract void OnExecute(ExplorerCommandContext context);

        public virtual void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
        }
    }
}
