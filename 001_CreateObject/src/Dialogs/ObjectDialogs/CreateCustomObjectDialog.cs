/*
 * Drives the dialog that creates a new custom object of a given definition. InitializeProperties
 * gives each active non-system property definition an instance holding its default value. It wraps
 * these with create-mode flags into the property set and builds the view model around it. On
 * confirm, DoPostDialogActions generates numbers and takes the name from the view model's script
 * value. It then adds the entity on the server and writes properties, category properties and the
 * category; cancelling only cleans up the runspace.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Common;
using Common.Vault;
using Common.Wpf;

namespace CreateObject.Dialogs.ObjectDialogs
{
    public class CreateCustomObjectDialog : CustomObjectDialog
    {
        public CreateCustomObjectDialog(long customEntityDefinitionId)
            : base(customEntityDefinitionId)
        {
        }

        protected override bool IsNewEntity => true;

        internal override void DoCancelActions()
        {
            CleanupRunspace();
        }

        /// <summary>
        /// Steps run in order, and a false from either of the first two returns at once, so
        /// category writing, UpdateCategory and CleanupRunspace are skipped in that case.
        /// </summary>
        internal override bool DoPostDialogActions()
        {
            if (!AddCustomEntity()) return false;
            if (!AddProperties()) return false;

            _dynamicProperties.WriteCategoryProperties(ViewModel.CollectionViewFilteredProperties);

            var success = UpdateCategory();

            CleanupRunspace();

            return success;
        }

        private bool AddCustomEntity()
        {
            var vm = (WPF.CreateCustomObjectViewModel) ViewModel;
            GenerateNumbers(vm);

            // A null or empty name from the script value stops creation before any server call is
            // made.
            var name = GetNewCustomObjectNameFromVm(vm);
            if (string.IsNullOrEmpty(name)) return false;

            // CurrentEntity is replaced by the call's result even when the call fails; success is
            // judged only by whether the out exception is null.
            CurrentEntity = VaultServices.Instance.TryAddCustomEntity(CurrentEntity.CustEntDefId, name, out var exception);
            return exception == null;
        }

        internal string GetNewCustomObjectNameFromVm(WPF.CreateCustomObjectViewModel vm)
        {
            // The null-conditional yields null when the script value is missing, which
            // AddCustomEntity treats as failure.
            return vm.PsVal["GetNewCustomObjectName"]?.ToString();
        }

        internal override bool InitializeProperties()
        {
            LoadPropertyDefinitions();

            // Only active, non-system definitions get an instance; each uses EntityId -1 because
            // no entity exists yet, and takes the definition's default value and type.
            var nonSystemProperties = PropDefInfos.Where(a => a.PropDef.IsSys == false && a.PropDef.IsAct);

            // create cleared propInsts;
            AllPropInsts = nonSystemProperties.Select(a => new PropInst
            {
                EntityId = -1L,
                PropDefId = a.PropDef.Id,
                Val = a.PropDef.DfltVal,
                ValTyp = a.PropDef.Typ
            });

            _vaultProperties = new WPF.VaultProperties(PropDefInfos, AllPropInsts,
                GetSpecialProperties(), _catCfgs);

            _vaultProperties.Add(_categoryProperty);
            _vaultProperties.RegisterHandlers();

            CreateViewModel();
            return true;
        }

        private IEnumerable<WPF.IProperty> GetSpecialProperties()
        {
            var properties = new List<WPF.IProperty>();

            properties.Add(new WPF.SpecialProperty("_NumSchm", ""));
            properties.Add(new WPF.SpecialProperty("_CustomObjectName", string.Empty));
            // The definition name flag is added only when the current definition is known; the
            // name flag starts empty because the name comes from the script.
            if (_currentCustEntDef != null)
                properties.Add(new WPF.SpecialProperty("_CustomObjectDefName",_currentCustEntDef.DispName ?? string.Empty));
            properties.Add(new WPF.SpecialProperty("_CreateMode", true));
            properties.Add(new WPF.SpecialProperty("_EditMode", false));
            properties.Add(new WPF.SpecialProperty("_ReadOnly", false));

            return properties;
        }

        private void CreateViewModel()
        {
            // The view model starts with an empty name and is never read-only; Prop reads go
            // through GetOrCreateProperty, while writes through the indexer are discarded.
            ViewModel = new WPF.CreateCustomObjectViewModel(string.Empty, "CustomObject",
                VaultProperties, false, Common.Localization.DataStandardLocalization.Instance.UIString, _dynamicProperties)
            {
                Runspace = Common.Powershell.VaultPowerShell.Instance().GetRunspace(),
                Prop = new IndexerForwarder<string, WPF.IProperty>(VaultProperties.GetOrCreateProperty,
                    (key, value) => { })
            };
        }
    }
}
