// Stand-in for the 3D CAD program's API: commands and interactive picking.
using System.Linq;

namespace Inventor
{
    public class CommandManager
    {
        private readonly Application _application;

        internal CommandManager(Application application)
        {
            _application = application;
        }

        public ControlDefinitions ControlDefinitions { get; } = new ControlDefinitions();

        /// <summary>
        /// Stands for the user picking in the graphics window: gives the first selected object the
        /// filter allows, or null as if the user pressed Escape.
        /// </summary>
        public object Pick(SelectionFilterEnum filter, string prompt)
        {
            var selected = _application.ActiveDocument?.SelectSet;
            return selected?.FirstOrDefault(o => filter == SelectionFilterEnum.kAssemblyOccurrenceFilter && o is ComponentOccurrence);
        }
    }
}
