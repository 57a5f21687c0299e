/*
 * Contract for sharing selection among registered WPF ListBoxes and naming the initial selection
 * type.
 */
using System.Windows.Controls;

namespace dataStandard.Interfaces.Interfaces
{
    public interface IMultiSelectViewModel
    {
        void RegisterSharedSelection(ListBox list);
        void SharedSelectionChanged(ListBox list);
        string GetInitialSelectionType();
    }
}
