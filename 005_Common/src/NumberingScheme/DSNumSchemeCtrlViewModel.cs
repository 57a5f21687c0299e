using System.Collections.ObjectModel;
using Common.Wpf;

namespace Common.NumberingScheme
{
    /// <summary>
    /// View model of a numbering-scheme control: the chosen scheme and its fields, whose values
    /// the user fills in.
    /// </summary>
    public class DSNumSchemeCtrlViewModel : ViewModelBase
    {
        private long _numberingSchemeId;

        public ObservableCollection<INumSchmField> NumSchmFields { get; } = new ObservableCollection<INumSchmField>();

        public long NumberingSchemeId
        {
            get { return _numberingSchemeId; }
            set
            {
                _numberingSchemeId = value;
                OnPropertyChanged("NumberingSchemeId");
            }
        }
    }
}
