namespace dataStandard.UI.ViewModel
{
    /// <summary>
    /// What the error view shows: title, description, file, message and stack trace.
    /// </summary>
    public class ErrorViewModel : ViewModelBase
    {
        public ErrorViewModel() : this(false)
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

        public bool Visible { get; set; }
    }
}
