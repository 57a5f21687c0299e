/*
 * Drives the dialog that edits an existing custom object. InitializeProperties merges the entity's
 * stored property instances with default-valued instances for each active non-system definition.
 * It builds the property set with edit-mode flags and marks definitions that fail compliance. It
 * then creates a view model that is read-only when the entity is locked. On confirm it writes
 * properties, category properties and the category, then cleans up the runspace; cancelling only
 * cleans up.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Common;
using Common.Vault;
using Common.Wpf;
using VDF = Autodesk.DataManagement.Client.Framework.Vault;

namespace CreateObject.Dialogs.ObjectDialogs
{
    public class EditCustomObjectDialog : CustomObjectDialog
    {
        public EditCustomObjectDialog(long customEntityId) 
            : base(customEntityId)
        {
        }

        internal override void DoCancelActions()
        {
            CleanupRunspace();
        }

        internal override bool DoPostDialogActions()
        {
            // No entity is added here; a failed property write returns false before the category
            // steps and the runspace cleanup.
            if (!AddProperties()) return false;
            _dynamicProperties.WriteCategoryProperties(ViewModel.CollectionViewFilteredProperties);

            var success = UpdateCategory();

            CleanupRunspace();

            return success;
        }

        internal override bool InitializeProperties()
        {
            LoadPropertyDefinitions();
         
            var nonSystemProperties = PropDefInfos.Where(a => a.PropDef.IsSys == false && a.PropDef.IsAct);

            var currentPropInsts = VaultServices.Instance.GetAllCustomEntityProperties(CurrentEntity.Id);
            // Union yields the first sequence's elements first and drops later duplicates, so
            // stored values win over defaults wherever PropInstComparer treats two instances as
            // equal, and defaults fill in the rest.
            AllPropInsts = currentPropInsts.Union(nonSystemProperties.Select(a => new PropInst
            {
                EntityId = -1L,
                PropDefId = a.PropDef.Id,
                Val = a.PropDef.DfltVal,
                ValTyp = a.PropDef.Typ
            }), new PropInstComparer());

            VaultProperties = new WPF.VaultProperties(PropDefInfos, AllPropInsts,
                GetSpecialProperties(), _catCfgs);

            VaultProperties.Add(_categoryProperty);
            VaultProperties.RegisterHandlers();
            // Definitions are marked by PropDefId; an empty set marks nothing.
            MarkNonCompliant(GetNonCompliantProperties());

            CreateViewModel();
            return true;
        }

        private IEnumerable<WPF.IProperty> GetSpecialProperties()
        {
            var properties = new List<WPF.IProperty>();

            properties.Add(new WPF.SpecialProperty("_NumSchm", ""));
            properties.Add(new WPF.SpecialProperty("_CustomObjectName", CurrentEntity.Name ?? string.Empty));
            if (_currentCustEntDef != null)
                properties.Add(new WPF.SpecialProperty("_CustomObjectDefName", _currentCustEntDef.DispName ?? string.Empty));
            properties.Add(new WPF.SpecialProperty("_CreateMode", false));
            properties.Add(new WPF.SpecialProperty("_EditMode", true));
            // _ReadOnly mirrors the entity's lock, matching the read-only argument passed to the
            // view model.
            properties.Add(new WPF.SpecialProperty("_ReadOnly", CurrentEntity.Locked));

            return properties;
        }

        private void CreateViewModel()
        {
            ViewModel = new WPF.FileViewModel(CurrentEntity.Name, "CustomObject",
                VaultProperties, CurrentEntity.Locked, Common.Localization.DataStandardLocalization.Instance.UIString, _dynamicProperties)
            {
                Runspace = Common.Powershell.VaultPowerShell.Instance().GetRunspace(),
                Prop = new IndexerForwarder<string, WPF.IProperty>(VaultProperties.GetOrCreateProperty,
                    (key, value) => { })
            };
            // The category display value is set after the view model exists, from the entity's
            // current category id.
            _categoryProperty.Value = GetCategoryName();
        }

        private string GetCategoryName()
        {
            var categoryId = CurrentEntity.Cat.CatId;
            var category = VaultServices.Instance.TryGetCategoryById(categoryId, out var exception);
            // Any lookup failure shows the literal "None" instead of a category name.
            if (exception != null) return "None";
            return category.Name;
        }

        private HashSet<long> GetNonCompliantProperties()
        {
            // Queries compliance failures for this single entity under the CUSTENT class; only a
            // null result is checked, and it yields an empty set, while the out exception is not
            // read. Several failures on one definition collapse to one id in the set.
            var nonCompliantProperties = VaultServices.Instance.TryGetPropertyComplianceFailuresByEntityIds("CUSTENT", new long[] { CurrentEntity.Id }, false, out var ex);
            if (nonCompliantProperties == null) return new HashSet<long>();

            return new HashSet<long>(nonCompliantProperties.Select(a => a.PropDefId));
        }
    }
}
