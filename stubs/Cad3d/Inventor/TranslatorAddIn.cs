// Stand-in for the 3D CAD program's API: an export add-in; writes the document's properties as a plain text file.
using System.IO;
using System.Linq;

namespace Inventor
{
    public class TranslatorAddIn : ApplicationAddIn
    {
        private readonly string[] _optionNames;

        public TranslatorAddIn(string clientId, string displayName, string fileExtensions, string[] supportsSaveCopyAsFrom, params string[] optionNames)
            : base(clientId, displayName, AddInTypeEnum.kTranslationApplicationAddIn)
        {
            FileExtensions = fileExtensions;
            SupportsSaveCopyAsFrom = supportsSaveCopyAsFrom;
            _optionNames = optionNames;
            HasSaveCopyAsOptions = new SaveCopyAsOptionsQuery(this);
        }

        /// <summary>
        /// The extensions written, the first one leading, e.g. ".stp;*.ste;*.step".
        /// </summary>
        public string FileExtensions { get; }

        /// <summary>
        /// Extensions of the documents it can export.
        /// </summary>
        public string[] SupportsSaveCopyAsFrom { get; }

        public bool SupportsSaveCopyAs => SupportsSaveCopyAsFrom.Length > 0;

        /// <summary>
        /// Indexed by document, context and options.
        /// </summary>
        public SaveCopyAsOptionsQuery HasSaveCopyAsOptions { get; }

        internal bool HasOptions => _optionNames.Length > 0;

        /// <summary>
        /// The options dialog: keeps what the options map already holds and adds each missing
        /// option switched off.
        /// </summary>
        public void ShowSaveCopyAsOptions(object sourceObject, TranslationContext context, NameValueMap options)
        {
            foreach (var name in _optionNames.Where(n => Enumerable.Range(1, options.Count).All(i => options.Name(i) != n)))
                options.Add(name, false);
        }

        public void SaveCopyAs(object sourceObject, TranslationContext context, NameValueMap options, DataMedium targetData)
        {
            var document = (Document)sourceObject;
            var lines = new[] { DisplayName + " of " + document.FullFileName }
                .Concat(Enumerable.Range(1, options.Count).Select(i => options.Name(i) + "=" + options[i]))
                .Concat(document.FilePropertySets.SelectMany(s => s).Select(p => p.Name + ": " + p.Value));
            File.WriteAllLines(targetData.FileName, lines);
        }
    }
}
