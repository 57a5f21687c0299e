using System.Windows;

namespace Common
{
    /// <summary>
    /// Wraps the WPF MessageBox so callers can work without a real dialog.
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// Shows MessageBox
        /// </summary>
        /// <param name="text">Text to show</param>
        /// <param name="msgBoxTitle">Text title</param>
        /// <param name="msgBoxButton">Buttons to show</param>
        /// <param name="msgBoxImage">Icon to show</param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string text, string msgBoxTitle, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage);
    }
}
