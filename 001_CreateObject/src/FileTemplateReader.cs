/*
 * Lists the templates in a Vault folder, by default "$/Templates", as VaultFileTemplate objects,
 * leaving out hidden and cloaked files. A lookup error or a cloaked folder gives an empty
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Connectivity.WebServices;

using Common;

using Common.Vault;

namespace CreateObject
{
    public class FileTemplateReader : IFileTemplateReader
    {
        private string _templateFolderName = "$/Templates";

        private IEnumerable<IFileTemplate> _fileTemplates;
        public IEnumerable<IFileTemplate> FileTemplates
        {
            get
            {
                // Each get queries Vault again and overwrites the backing field, so a value
                // assigned through the setter is replaced on the next read.
                _fileTemplates = ReadTemplatesFromVault();
                return _fileTemplates;
            }
            set { _fileTemplates = value; }
        }

        public string TemplateFolderName
        {
            get { return _templateFolderName; }
            set { _templateFolderName = value; }
        }

        private IEnumerable<IFileTemplate> ReadTemplatesFromVault()
        {
            IEnumerable<IFileTemplate> templates = Enumerable.Empty<IFileTemplate>();
            System.Exception ex;
            Folder templateFolder = VaultServices.Instance.TryFindFolderByPath(TemplateFolderName, out ex);
            // Errors come back through the out parameter, not as exceptions. Each error returns
            // the empty sequence.
            if (ex != null)
                return templates;
            if (templateFolder.Cloaked)
                return templates;

            IEnumerable<File> files =
                VaultServices.Instance.TryGetLatestFilesByFolderId(templateFolder.Id, true, out ex);

            if (ex != null)
                return templates;
            if (files == null)
                return templates;

            // ToList builds the template objects once here, not again on every enumeration.
            return
                files.Where(a => a.Hidden == false && a.Cloaked == false)
                    .Select(a => new VaultFileTemplate(a))
                    .ToList();
        }
    }
}
