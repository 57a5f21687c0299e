/*
 * Backs the numbering-scheme control with bindable state. Both setters raise PropertyChanged
 * through ViewModelBase, while field additions and removals reach bindings through the
 * collection's own events.
 */
using System.Collections.ObjectModel;
using dataStandard.UI.NumberingScheme;

namespace dataStandard.UI.ViewModel
{
    /// <summary>
    /// The fields of the numbering scheme chosen in the numbering-scheme control, and where the
    /// generated number goes.
    /// </summary>
    public class DSNumSchemeCtrlViewModel : ViewModelBase
    {
        private long _numberingSchemeId;
        private string _generatedNumberProperty;

        /// <summary>
        /// Get-only and created once, so only its contents change, never the instance.
        /// </summary>
        public ObservableCollection<INumSchmField> NumSchmFields { get; } = new ObservableCollection<INumSchmField>();

        public long NumberingSchemeId
        {
            get { return _numberingSchemeId; }
            // Raises the notification on every set, even when the value is unchanged.
            set
            {
                _numberingSchemeId = value;
                OnPropertyChanged("NumberingSchemeId");
            }
        }

        public string GeneratedNumberProperty
        {
            get { return _generatedNumberProperty; }
            set
            {
                _generatedNumberProperty = value;
                OnPropertyChanged("GeneratedNumberProperty");
            }
        }
    }
}
