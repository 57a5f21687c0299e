// Stand-in for the 3D CAD program's API: handler that may replace the program's Save As dialog.
namespace Inventor
{
    public delegate void FileUIEventsSink_OnFileSaveAsDialogEventHandler(ref string[] FileTypes, bool SaveCopyAs, int ParentHWND, out string FileName, NameValueMap Context, out HandlingCodeEnum HandlingCode);
}
