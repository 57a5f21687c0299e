/*
 * Keeps the folder being edited, loaded by id when the dialog is built, and the id of the folder
 * it sits in, then writes changes back through VaultServices.Instance. UpdateProperties wraps the
 * values for the current folder and reports success only when the update gave no exception.
 * UpdateFolderCategory makes no call when no category is chosen or the category is unchanged, and
 * treats both cases as success.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Common.Vault;

namespace CreateObject.Dialogs.FolderDialogs
{
    /// <summary>
    /// Base of the folder dialogs: the folder, its parent and saving its properties and category.
    /// </summary>
    public abstract class FolderDialog : EntityDialog
    {
        private readonly long? _parentFolderId;
        protected Folder _currentFolder;

        protected FolderDialog(long? parentFolderId, long folderId)
        {
            _parentFolderId = parentFolderId;
            _currentFolder = VaultServices.Instance.GetFolderById(folderId);
        }

        protected override string EntityClassId => "FLDR";

        protected override string XamlFileName => "Folder.xaml";

        public Folder CurrentFolder
        {
            get { return _currentFolder; }
            set { _currentFolder = value; }
        }

        internal string GetParentFolderPath()
        {
            // When no parent id was given, the folder's own ParId names the parent, so the path is
            // the same either way for an existing folder.
            return VaultServices.Instance.GetFolderById(_parentFolderId ?? CurrentFolder.ParId).FullName;
        }

        protected override bool UpdateProperties(Dictionary<long, object> values)
        {
            var folderValues = new FolderPropertyValues(CurrentFolder) { PropertyValues = values };
            VaultServices.Instance.TryUpdateFolderProperties(new[] { folderValues }, out var ex);
            return ex == null;
        }

        internal bool UpdateFolderCategory()
        {
            var category = SelectedCategory();
            if (category == null || category.Id == CurrentFolder.Cat.CatId)
                return true;
            var folders = VaultServices.Instance.TryUpdateFolderCategories(new[] { CurrentFolder.Id }, new[] { category.Id }, out var ex);
            if (ex != null)
                return false;
            // The folder returned by the update replaces the held one, so later reads of Cat.CatId
            // see the new category and a repeated call with the same choice returns early.
            CurrentFolder = folders[0];
            return true;
        }
    }
}
