// Stand-in for the PDM server's document service extensions: categories and properties of files and folders over the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class DocumentServiceExtensions : WebServiceBase
    {
        public File[] UpdateFileCategories(long[] masterIds, long[] categoryIds, string comment)
        {
            return masterIds.Select((id, i) =>
            {
                var file = Store.GetLatestFile(id);
                file.Cat = Store.CatInfoOf(categoryIds[i]);
                return file;
            }).ToArray();
        }

        public Folder[] UpdateFolderCategories(long[] folderIds, long[] categoryIds)
        {
            return folderIds.Select((id, i) =>
            {
                var folder = Store.GetFolder(id);
                folder.Cat = Store.CatInfoOf(categoryIds[i]);
                return folder;
            }).ToArray();
        }

        public void UpdateFolderProperties(long[] folderIds, PropInstParamArray[] propInstParamArrays)
        {
            for (var i = 0; i < folderIds.Length; i++)
                Store.SetProperties(Store.GetFolder(folderIds[i]).Id, propInstParamArrays[i].Items);
        }

        public RestrictLifecycleChange GetRestrictFileLifeCycleStateChangeToChangeOrder()
        {
            return Store.Options.TryGetValue("File.RestrictLifecycleChange", out var value) ? (RestrictLifecycleChange)value : RestrictLifecycleChange.Unrestricted;
        }

        public void SetRestrictFileLifeCycleStateChangeToChangeOrder(RestrictLifecycleChange restrict)
        {
            Store.Options["File.RestrictLifecycleChange"] = restrict;
        }
    }
}
