// Stand-in for the 3D CAD program's API: handler asked for names and properties of files a design command creates.
namespace Inventor
{
    public delegate void FileUIEventsSink_OnPopulateFileMetadataEventHandler(ObjectCollection DocumentObjects, string FormulaName, NameValueMap Context, out HandlingCodeEnum HandlingCode);
}
