/*
 * Declares error reporting from an exception with a string value or from an ErrorViewModel, and
 * building a WPF UserControl that shows such an error.
 */
using Common.Wpf;
using dataStandard.UI.ViewModel;
using System;
using System.Windows.Controls;

namespace dataStandard.UI
{
    public interface IErrorReporter
    {
        void ReportError(Exception exception, string value);
        UserControl GetErrorControl(Exception exception, string value);
        void ReportError(ErrorViewModel errorViewModel);
    }
}
