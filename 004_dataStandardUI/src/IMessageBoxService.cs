/*
 * Puts message boxes behind an interface; every call returns a Windows Forms DialogResult, and
 * warnings and messages take a Vault ButtonConfiguration while errors take only text and title.
 */
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using System.Windows.Forms;

namespace dataStandard.UI
{
    public interface IMessageBoxService
    {
        DialogResult ShowWarning(string text, string msgBoxTitle, ButtonConfiguration msgBoxButton);

        DialogResult ShowMessage(string text, string msgBoxTitle, ButtonConfiguration msgBoxButton);
        DialogResult ShowError(string text, string msgBoxTitle);
    }
}
