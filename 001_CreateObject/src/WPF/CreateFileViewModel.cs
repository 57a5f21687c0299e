/*
 * View model for creating a file from a template. It exposes the templates from an
 * IFileTemplateReader and the folder they come from. It also keeps the "_FileName" and "_FileExt"
 * properties in step with the typed name and the chosen template. The mode flags are fixed to
 * create mode.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CreateObject.WPF
{
    public class CreateFileViewModel : FileViewModel
    {
        private IFileTemplate _selectedTemplate;
        private readonly IFileTemplateReader _fileTemplateReader;

        public List<IFileTemplate> Templates
        {
            // Each get makes the reader query its source again and returns a new list.
            get { return _fileTemplateReader.FileTemplates.ToList(); }
            set
            {
                _fileTemplateReader.FileTemplates = value;
                OnPropertyChanged("Templates");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
                // Copies the typed name into "_FileName" so the property collection matches the
                // dialog.
                UpdateSpecialNameProperty();
            }
        }

        private void UpdateSpecialNameProperty()
        {
            var pName = Prop["_FileName"];
            // If the collection has no "_FileName" entry, the name stays only in the view model.
            if (pName == null)
                return;
            pName.Value = _name;
        }

        /// <summary>
        /// These fixed flags tell shared bindings that the dialog creates a new file and never
        /// edits one.
        /// </summary>
        public override bool CreateMode
        {
            get { return true; }
        }

        public override bool NotCreateMode
        {
            get { return false; }
        }

        public override bool EditMode
        {
            get { return false; }
        }

        public override bool NotEditMode
        {
            get { return true; }
        }

        public override bool IsEditDialog
        {
            get { return false; }
        }

        public override bool IsNewEntryDialog
        {
            get { return true; }
        }

        public CreateFileViewModel(string name, string type, IFileTemplateReader fileTemplateReader, IPropertyCollection properties, System.Collections.Generic.Dictionary<string, string> uiString, IDynamicProperties dynamicProperties)
            : base(name, type, properties, false, uiString, dynamicProperties)
        {
            _fileTemplateReader = fileTemplateReader;
        }

        public IFileTemplate SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");
                // A null selection leaves "_FileExt" at its earlier value.
                if (_selectedTemplate != null)
                    UpdateSpecialExtensionProperty();
            }
        }

        public string TemplatePath
        {
            get { return _fileTemplateReader.TemplateFolderName; }
            set
            {
                _fileTemplateReader.TemplateFolderName = value;
                OnPropertyChanged("TemplatePath");
                // Raises Templates as well, so bound views read the list again from the new
                // folder.
                OnPropertyChanged("Templates");
            }
        }


        private void UpdateSpecialExtensionProperty()
        {
            // Includes the dot: a template named "Part.ipt" gives ".ipt", and a name without an
            // extension gives an empty string.
            var extension = Path.GetExtension(_selectedTemplate.Name);
            var extensionProperty = Prop["_FileExt"];
            // If the collection has no "_FileExt" entry, the template choice changes nothing else.
            if (extensionProperty == null)
                return;
            extensionProperty.Value = extension;
        }
    }
}
