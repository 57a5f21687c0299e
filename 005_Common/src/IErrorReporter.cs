using System;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// Sends exceptions to a reporting service and builds WPF controls that display them.
    /// </summary>
    public interface IErrorReporter
    {
        /// <summary>
        /// Reports an exception to error reporting service
        /// </summary>
        /// <param name="exception">Exception to report</param>
        /// <param name="value">Additional text</param>
        void ReportError(Exception exception, string value);

        /// <summary>
        /// Returns error control for exception and additional text
        /// </summary>
        /// <param name="exception">Exception for which the control will be shown</param>
        /// <param name="value">Aditional text</param>
        /// <returns>Control with error UI</returns>
        UserControl GetErrorControl(Exception exception, string value);
    }
}
