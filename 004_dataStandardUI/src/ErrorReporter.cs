/*
 * Turns exceptions into an ErrorViewModel and shows it in the Error control. The control is either
 * placed in a modal, topmost tool window or returned to the caller to host. PowerShell runtime
 * errors, XAML parse errors and all other exceptions get different titles, descriptions and detail
 * fields. The value argument names the PowerShell function or the XAML file. The okVisible flag
 * set at construction is passed to every view model built.
 */
using System;
using System.Management.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Common.Wpf;
using dataStandard.UI.ViewModel;

namespace dataStandard.UI
{
    internal class ErrorReporter : IErrorReporter
    {
        /// <summary>
        /// Passed to each ErrorViewModel; the parameterless constructor sets it to true.
        /// </summary>
        private readonly bool _okVisible;

        public ErrorReporter()
            : this(true)
        {
        }

        public ErrorReporter(bool okVisible)
        {
            _okVisible = okVisible;
        }
        public void ReportError(ErrorViewModel errorViewModel)
        {
            ShowErrorDialog(errorViewModel);
        }

        public void ReportError(Exception exception, string value)
        {
            var ev = GetErrorViewModel(value, exception);
            ShowErrorDialog(ev);
        }

        private void ShowErrorDialog(ErrorViewModel errorViewModel)
        {
            var win = new Window
                      {
                          WindowStyle = WindowStyle.ToolWindow,
                          Height = 360,
                          Width = 600,
                          Topmost = true,
                          Content = new Error
                                    {
                                        DataContext = errorViewModel
                                    }
                      };

            // Runs ShowDialog through the window's dispatcher at ApplicationIdle priority; the
            // call returns only after the dialog is closed.
            win.Dispatcher.Invoke(new Action(() => win.ShowDialog()), DispatcherPriority.ApplicationIdle);
        }

        public UserControl GetErrorControl(Exception exception, string value)
        {
            var ev = GetErrorViewModel(value, exception);
            return new Error {DataContext = ev};
        }

        private ErrorViewModel GetErrorViewModel(string value, Exception exception)
        {
            var ev = new ErrorViewModel(_okVisible);
            // For PowerShell errors, the script name and position text from the error record fill
            // the file and trace fields, and value names the failing function.
            if (exception is RuntimeException)
            {
                var ex = (RuntimeException)exception;
                ev.Description = String.Format("Error occured while executing powershell function {0}", value);
                ev.Message = ex.Message;
                ev.MessageTitle = "DataStandard Powershell Error";
                ev.FileName = ex.ErrorRecord.InvocationInfo.ScriptName;
                ev.StrackTrace = ex.ErrorRecord.InvocationInfo.PositionMessage;
            }
            else if (exception is XamlParseException)
            {
                var ex = (XamlParseException)exception;
                var message = ex.Message;
                // Appends the inner message only when it differs, so a repeated message is shown
                // once.
                if (ex.InnerException != null && !message.Equals(ex.InnerException.Message))
                    message += Environment.NewLine + ex.InnerException.Message;

                ev.Message = message;
                ev.Description = "Error occured while parsing the XAML file:";
                ev.MessageTitle = "DataStandard XAML Error";
                ev.FileName = value;
                ev.StrackTrace = ex.StackTrace;
            }
            else
            {
                // Any other exception gets no file name, and value is not used.
                ev.Description = "An error occured";
                ev.Message = exception.Message;
                ev.MessageTitle = "DataStandard Error";
                ev.StrackTrace = exception.StackTrace;
            }
            return ev;
        }
    }
}
