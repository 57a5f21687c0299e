/*
 * Turns exceptions into an error view model and shows it, either in a modal topmost tool window or
 * as a bare control for the caller to host. The model's description, message, title, file name and
 * trace depend on the exception type: PowerShell runtime errors, XAML parse errors, or anything
 * else. The okVisible flag chosen at construction is passed to every model this reporter builds.
 */
using System;
using System.Management.Automation;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using Common.Wpf;

namespace Common
{
    public class ErrorReporter : IErrorReporter
    {
        private readonly bool _okVisible;

        /// <summary>
        /// The parameterless form passes true for okVisible.
        /// </summary>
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
            var errorViewModel = GetErrorViewModel(value, exception);
            ShowErrorDialog(errorViewModel);
        }

        /// <summary>
        /// Builds a fresh window for each report; ShowDialog blocks until the user closes it and
        /// Dispatcher.Invoke waits for that, so ReportError returns only after the dialog is gone.
        /// </summary>
        void ShowErrorDialog(ErrorViewModel errorViewModel)
        {
            var window = new Window
            {
                WindowStyle = WindowStyle.ToolWindow,
                Height = 360,
                Width = 600,
                Topmost = true,
                Content = new Common.Wpf.Error {DataContext = errorViewModel}
            };

            window.Dispatcher.Invoke(
                () => window.ShowDialog()
                , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        public UserControl GetErrorControl(Exception exception, string value)
        {
            var errorViewModel = GetErrorViewModel(value, exception);
            return new Common.Wpf.Error {DataContext = errorViewModel};
        }

        /// <summary>
        /// The value argument means different things per branch: the PowerShell function name for
        /// runtime errors, the XAML file path for parse errors, and it is unused otherwise. The
        /// exception must not be null, since the fallback branch reads its Message.
        /// </summary>
        ErrorViewModel GetErrorViewModel(string value, Exception exception)
        {
            var errorViewModel = new ErrorViewModel(_okVisible);
            if (exception is RuntimeException)
            {
                var runtimeException = (RuntimeException)exception;
                errorViewModel.Description =
                    $"Error occured while executing powershell function {value}";
                errorViewModel.Message = runtimeException.Message;
                errorViewModel.MessageTitle = "DataStandard Powershell Error";
                // For PowerShell errors the script name and the script position text stand in for
                // the file name and the stack trace.
                errorViewModel.FileName = runtimeException.ErrorRecord.InvocationInfo.ScriptName;
                errorViewModel.StrackTrace = runtimeException.ErrorRecord.InvocationInfo.PositionMessage;

            }
            else if (exception is XamlParseException)
            {
                var xamlParseException = (XamlParseException)exception;
                string message = xamlParseException.Message;
                // The inner message is appended only when it differs, e.g. an outer "Cannot create
                // X" with an inner "File not found" gives two lines, while identical texts give
                // one.
                if (xamlParseException.InnerException != null && !message.Equals(xamlParseException.InnerException.Message))
                {
                    message += System.Environment.NewLine + xamlParseException.InnerException.Message;
                }
                errorViewModel.Message = message;
                errorViewModel.Description = "Error occured while parsing the XAML file:";
                errorViewModel.MessageTitle = "DataStandard XAML Error";
                errorViewModel.FileName = value;
                errorViewModel.StrackTrace = xamlParseException.StackTrace;
            }
            else
            {
                // FileName stays unset for other exception types.
                errorViewModel.Description = "An error occured";
                errorViewModel.Message = exception.Message;
                errorViewModel.MessageTitle = "DataStandard Error";
                errorViewModel.StrackTrace = exception.StackTrace;
            }
            return errorViewModel;
        }
    }
}
