// Stand-in for the PDM desktop client itself: loads an extension, logs on and off, and runs its commands on a selection.
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public class ExplorerHost : IApplication
    {
        private class Selection : ISelection
        {
            public long Id { get; set; }
            public SelectionTypeId TypeId { get; set; }
        }

        private class Context : ICommandContext
        {
            public IApplication Application { get; set; }
            public IEnumerable<ISelection> CurrentSelectionSet { get; set; }
        }

        private readonly List<CommandSite> _commandSites = new List<CommandSite>();
        private IExplorerExtension _extension;

        public Connection Connection { get; private set; }

        public IEnumerable<CommandItem> Commands => _commandSites.SelectMany(s => s.Commands);

        public void Load(IExplorerExtension extension)
        {
            _extension = extension;
            _commandSites.AddRange(_extension.CommandSites() ?? Enumerable.Empty<CommandSite>());
            _extension.OnStartup(this);
        }

        public void LogOn(Connection connection)
        {
            Connection = connection;
            _extension.OnLogOn(this);
        }

        public void LogOff()
        {
            _extension.OnLogOff(this);
            Connection = null;
        }

        /// <summary>
        /// Runs the command on one selected object, as the client does when the object's type is one the command is shown for.
        /// </summary>
        public bool RunCommand(string commandId, SelectionTypeId typeId, long id)
        {
            var command = Commands.FirstOrDefault(c => c.Id == commandId && (c.NavigationTypes == null || c.NavigationTypes.Contains(typeId)));
            command?.Run(new Context { Application = this, CurrentSelectionSet = new[] { new Selection { Id = id, TypeId = typeId } } });
            return command != null;
        }
    }
}
