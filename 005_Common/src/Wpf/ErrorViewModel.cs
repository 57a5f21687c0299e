/*
 * Holds the parts of an error report for binding, plus a flag set at construction: false from the
 * parameterless constructor. None of the setters raises PropertyChanged.
 */
namespace Common.Wpf
{
    public class ErrorViewModel : ViewModelBase
    {
        public ErrorViewModel():this(false)
        {

        }

        public ErrorViewModel(bool okVisible)
        {
            Visible = okVisible;
        }

        public string Message { get; set; }

        public string FileName { get; set; }

        public string MessageTitle { get; set; }

        public string Description { get; set; }

        public string StrackTrace { get; set; }

        public bool Visible { get;  set; }
    }
}
