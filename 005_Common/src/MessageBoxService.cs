/*
 * Routes message boxes through IMessageBoxService, passing text, title, buttons and icon to the
 * WPF MessageBox and returning the button the user pressed.
 */
using System.Windows;

namespace Common
{
    public class MessageBoxService : IMessageBoxService
    {
        public MessageBoxResult
            ShowMessageBox(string text, string msgBoxTitle, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage)
        {
            return MessageBox.Show(text, msgBoxTitle, msgBoxButton, msgBoxImage);
        }
    }
}
