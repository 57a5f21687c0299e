using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Common.Vault;

namespace CreateObject.Dialogs.ObjectDialogs
{
    /// <summary>
    /// Base of the custom object dialogs: the object (a new one of a definition when creating),
    /// its definition and saving its properties and category.
    /// </summary>
    public abstract class CustomObjectDialog : EntityDialog
    {
        protected CustEntDef _currentCustEntDef;

        /// <summary>
        /// The id names the custom object, or its definition when a new one is created.
        /// </summary>
        protected CustomObjectDialog(long id)
        {
            CurrentEntity = IsNewEntity
                ? new CustEnt { Id = -1, CustEntDefId = id, Cat = new CatInfo() }
                : VaultServices.Instance.GetCustomEntityById(id);
            _currentCustEntDef = VaultServices.Instance.GetAllCustomEntityDefinitions().FirstOrDefault(d => d.Id == CurrentEntity.CustEntDefId);
        }

        protected virtual bool IsNewEntity => false;

        protected override string EntityClassId => "CUSTENT";

        protected override string XamlFileName => "CustomObject.xaml";

        public CustEnt CurrentEntity { get; set; }

        protected override bool UpdateProperties(Dictionary<long, object> values)
        {
            var entityValues = new CustomEntityPropertyValues(CurrentEntity) { PropertyValues = values };
            VaultServices.Instance.TryUpdateCustomEntityProperties(new[] { entityValues }, out var ex);
            return ex == null;
        }

        internal bool UpdateCategory()
        {
            var category = SelectedCategory();
            if (category == null || category.Id == CurrentEntity.Cat.CatId)
                return true;
            var entities = VaultServices.Instance.TryUpdateCustomEntityCategories(new[] { CurrentEntity.Id }, new[] { category.Id }, out var ex);
            if (ex != null)
                return false;
            CurrentEntity = entities.First();
            return true;
        }
    }
}
