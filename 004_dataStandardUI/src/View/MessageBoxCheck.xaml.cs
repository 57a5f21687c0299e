/*
 * Shows a message with two labelled buttons and a checkbox, and keeps which button was pressed for
 * the caller to read once the window closes. The constructor stores the texts and wraps the two
 * handlers in commands, which the window's bindings reach through its own properties. Each handler
 * records Yes or No and then closes the window.
 */
using System.Windows;
using System.Windows.Input;

namespace dataStandard.UI.View
{
    /// <summary>
    /// Interaktionslogik für MessageBoxCheck.xaml
    /// </summary>
    public partial class MessageBoxCheck : Window
    {
        private readonly ICommand _btn1Command;
        private readonly ICommand _btn2Command;
        /// <summary>
        /// Starts as Cancel, so closing the window by any way other than the two commands reports
        /// Cancel.
        /// </summary>
        private MessageBoxResult _msgBoxResult = MessageBoxResult.Cancel;

        public MessageBoxCheck(string title, string msgTxt, string btn1Txt = "Yes", string btn2Txt = "No", string chkBoxTxt = "Don't show message again")
        {
            InitializeComponent();
            Title = title;
            MsgTxt = msgTxt;
            Btn1Txt = btn1Txt;
            Btn2Txt = btn2Txt;
            ChkBoxTxt = chkBoxTxt;
            _btn1Command = new RelayCommand(Btn1Execute);
            _btn2Command = new RelayCommand(Btn2Execute);
            // The XAML binds to this window's own properties, which raise no change notice: set
            // last, so the bindings read the texts and commands already in place.
            DataContext = this;
        }

        public MessageBoxResult MsgBoxResult => _msgBoxResult;
        public string MsgTxt { get; private set; }

        public string Btn1Txt { get; private set; }

        public string Btn2Txt { get; private set; }
        public string ChkBoxTxt { get; private set; }

        public ICommand Btn1Command => _btn1Command;

        public ICommand Btn2Command => _btn2Command;

        /// <summary>
        /// Its public setter lets a binding write the checkbox state back, so the caller can read
        /// it alongside MsgBoxResult.
        /// </summary>
        public bool ChkBoxChecked { get; set; }

        private void Btn1Execute(object param)
        {
            // The result is set before Close, so it is already in place when code that runs on
            // closing reads MsgBoxResult.
            _msgBoxResult = MessageBoxResult.Yes;
            this.Close();
        }

        private void Btn2Execute(object param)
        {
            _msgBoxResult = MessageBoxResult.No;
            this.Close();
        }
    }
}
