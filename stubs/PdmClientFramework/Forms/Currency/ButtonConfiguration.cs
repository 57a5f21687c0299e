// Stand-in for the PDM client framework's message-box buttons, with every spelling its callers use.
namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    public enum ButtonConfiguration
    {
        OK,
        Ok = OK,
        OkCancel,
        YesNo,
        YESNO = YesNo,
        YesNoButton = YesNo,
        YesNoCancel
    }
}
