// Stand-in for the 3D CAD program's API: events of the file dialogs.
namespace Inventor
{
    public class FileUIEvents
    {
        public event FileUIEventsSink_OnFileSaveAsDialogEventHandler OnFileSaveAsDialog;

        public event FileUIEventsSink_OnPopulateFileMetadataEventHandler OnPopulateFileMetadata;

        /// <summary>
        /// The first handler that handles or cancels decides; its file name is used.
        /// </summary>
        internal HandlingCodeEnum FireOnFileSaveAsDialog(bool saveCopyAs, NameValueMap context, out string fileName)
        {
            fileName = null;
            if (OnFileSaveAsDialog == null) return HandlingCodeEnum.kEventNotHandled;
            var fileTypes = new string[0];
            // FileTypes is always an empty array and ParentHWND is always 0 here, while Inventor
            // passes the dialog's file type filters and its parent window handle.
            foreach (FileUIEventsSink_OnFileSaveAsDialogEventHandler handler in OnFileSaveAsDialog.GetInvocationList())
            {
                handler(ref fileTypes, saveCopyAs, 0, out fileName, context, out var code);
                if (code != HandlingCodeEnum.kEventNotHandled) return code;
            }
            return HandlingCodeEnum.kEventNotHandled;
        }

        internal HandlingCodeEnum FireOnPopulateFileMetadata(ObjectCollection documents, NameValueMap context)
        {
            var result = HandlingCodeEnum.kEventNotHandled;
            if (OnPopulateFileMetadata == null) return result;
            foreach (FileUIEventsSink_OnPopulateFileMetadataEventHandler handler in OnPopulateFileMetadata.GetInvocationList())
            {
                handler(documents, string.Empty, context, out var code);
                if (code != HandlingCodeEnum.kEventNotHandled) result = code;
            }
            return result;
        }
    }
}
