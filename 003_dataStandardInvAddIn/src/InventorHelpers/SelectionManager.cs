/*
 * Reads the active document's selection set and lets the user pick an assembly occurrence.
 */
using dataStandard.InvAddIn.Properties;
using Inventor;

namespace dataStandard.InvAddIn.InventorHelpers
{
    /// <summary>
    /// The component occurrence selected in the active document, or picked by the user.
    /// </summary>
    internal class SelectionManager
    {
        private readonly Application _application;

        public SelectionManager(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Read on each use, so it follows whichever document is active.
        /// </summary>
        private SelectSet SelectSet => _application.ActiveDocument.SelectSet;

        public bool IsSingleValidComponentSelected()
        {
            // SelectSet indexing starts at 1.
            return SelectSet.Count == 1 && SelectSet[1] is ComponentOccurrence;
        }

        public ComponentOccurrence GetSelectedComponent()
        {
            // Gives null when the first selected item is not an occurrence.
            return SelectSet[1] as ComponentOccurrence;
        }

        public ComponentOccurrence Select()
        {
            // Pick waits for the user. The cast gives null when the result is not an occurrence.
            return _application.CommandManager.Pick(SelectionFilterEnum.kAssemblyOccurrenceFilter, Resources.SelectComponentPrompt) as ComponentOccurrence;
        }

        public void Clear()
        {
            SelectSet.Clear();
        }
    }
}
