/*
 * View model for the dialog that creates a folder. Setting Name also copies the value into the
 * "_FolderName" property. The mode flags are fixed to create mode.
 */
namespace CreateObject.WPF
{
    public class CreateFolderViewModel : FileViewModel
    {
        public CreateFolderViewModel(string name, string type, IPropertyCollection vaultProperties,
            bool readonlyMode, System.Collections.Generic.Dictionary<string, string> uiString, IDynamicProperties dynamicProperties)
            : base(name, type, vaultProperties, readonlyMode, uiString, dynamicProperties)
        {
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
                // Runs after the change notification, keeping the property collection in step with
                // the typed folder name.
                UpdateSpecialNameProperty();
            }
        }

        private void UpdateSpecialNameProperty()
        {
            var pName = Prop["_FolderName"];
            // If the collection has no "_FolderName" entry, the name stays only in the view model.
            if (pName == null)
                return;
            pName.Value = _name;
        }

        /// <summary>
        /// Fixed values let bindings shared with the edit dialogs show the create-mode layout.
        /// </summary>
        public override bool CreateMode { get { return true; } }
        public override bool NotCreateMode { get { return false; } }
        public override bool EditMode { get { return false; } }
        public override bool NotEditMode { get { return true; } }
        public override bool IsEditDialog { get { return false; } }
        public override bool IsNewEntryDialog { get { return true; } }
    }
}
