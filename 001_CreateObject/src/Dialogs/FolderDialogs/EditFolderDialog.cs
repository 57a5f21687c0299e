/*
 * Lets the user edit an existing Vault folder's properties in a dialog. InitializeProperties
 * merges the folder's current property values with defaults for active, non-system definitions,
 * then adds edit-mode flags and the category. It marks properties that fail compliance checks and
 * builds the view model. On confirm, DoPostDialogActions saves properties, writes category
 * properties from the filtered view and updates the folder category. Both confirm and cancel
 * release the PowerShell runspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using CreateObject.WPF;
using Common;

namespace CreateObject.Dialogs.FolderDialogs
{
    public class EditFolderDialog : FolderDialog
    {
        public EditFolderDialog(long? parentFolderId, long folderId) : base(parentFolderId, folderId)
        {
        }

        internal override void DoCancelActions()
        {
            CleanupRunspace();
        }

        internal override bool DoPostDialogActions()
        {
            // A failed save returns false straight away, so the category is not written.
            if (!AddProperties())
                return false;

            _dynamicProperties.WriteCategoryProperties(ViewModel.CollectionViewFilteredProperties);
            bool success = UpdateFolderCategory();

            CleanupRunspace();
            return success;
        }

        internal override bool InitializeProperties()
        {
            LoadPropertyDefinitions();
            IEnumerable<PropDefInfo> defaultPropDefInfos = PropDefInfos.Where(a => !a.PropDef.IsSys && a.PropDef.IsAct);

            IEnumerable<PropInst> currentPropInsts = Common.Vault.VaultServices.Instance.GetAllProperties("FLDR", CurrentFolder.Id);

            // Union keeps the first occurrence of items that PropInstComparer treats as equal, so
            // the folder's stored values take precedence over defaults. A default (EntityId -1,
            // the definition's default value) appears only when no current instance matches it.
            AllPropInsts = currentPropInsts.Union(defaultPropDefInfos.Select(a => new PropInst { EntityId = -1, PropDefId = a.PropDef.Id, Val = a.PropDef.DfltVal, ValTyp = a.PropDef.Typ }), new PropInstComparer());

            VaultProperties = new VaultProperties(PropDefInfos, AllPropInsts, GetSpecialProperties(), _catCfgs);

            // add categories
            VaultProperties.Add(_categoryProperty);
            VaultProperties.RegisterHandlers(null);
            MarkNonCompliant(GetNonCompliantProperties());
            CreateViewModel();
            return true;
        }

        private IEnumerable<IProperty> GetSpecialProperties()
        {
            List<IProperty> specialProperties = new List<IProperty>();
            specialProperties.Add(new SpecialProperty("_NumSchm", "", Enumerable.Empty<string>(), ""));
            specialProperties.Add(new SpecialProperty("_FolderPath", GetParentFolderPath(), Enumerable.Empty<string>(), ""));
            specialProperties.Add(new SpecialProperty("_FolderName", _currentFolder.Name ?? string.Empty, Enumerable.Empty<string>(), ""));
            specialProperties.Add(new SpecialProperty("_CreateMode", false, Enumerable.Empty<string>(), ""));
            specialProperties.Add(new SpecialProperty("_EditMode", true, Enumerable.Empty<string>(), ""));
            // The lock state also drives the view model's read-only flag in CreateViewModel.
            specialProperties.Add(new SpecialProperty("_ReadOnly", CurrentFolder.Locked, Enumerable.Empty<string>(), ""));
            return specialProperties;
        }

        private void CreateViewModel()
        {
            ViewModel = new WPF.FileViewModel(CurrentFolder.Name, "Folder", VaultProperties, CurrentFolder.Locked, Common.Localization.DataStandardLocalization.Instance.UIString, _dynamicProperties)
            {
                Runspace = Common.Powershell.VaultPowerShell.Instance().GetRunspace(),
                Prop = new Common.Wpf.IndexerForwarder<string, WPF.IProperty>(VaultProperties.GetOrCreateProperty, (key, value) => { }) // setter not used
            };
            // This runs after the view model is built, so the dialog starts on the folder's
            // current category name.
            _categoryProperty.Value = CurrentFolder.Cat.CatName;
        }

        private HashSet<long> GetNonCompliantProperties()
        {
            Exception ex;
            var propCompFail = Common.Vault.VaultServices.Instance.TryGetPropertyComplianceFailuresByEntityIds("FLDR", new long[] { CurrentFolder.Id }, false, out ex);
            // A null result, e.g. when the lookup fails and reports through ex, gives an empty
            // set, so no property is marked non-compliant.
            if (propCompFail == null)
                return new HashSet<long>();
            else
                return new HashSet<long>(propCompFail.Select(a => a.PropDefId));
        }
    }
}
