// Stand-in for the PDM server's category service over the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class CategoryService : WebServiceBase
    {
        public Cat GetCategoryById(long categoryId)
        {
            return Store.GetCat(categoryId);
        }

        public Cat[] GetCategoriesByEntityClassId(string entityClassId, bool bAssignableOnly)
        {
            return Store.Cats.Where(c => Store.CatEntityClasses[c.Id] == entityClassId).ToArray();
        }

        public CatCfg GetCategoryConfigurationById(long categoryId, string[] behaviorNames)
        {
            return Store.CatCfgOf(Store.GetCat(categoryId), behaviorNames);
        }

        public CatCfg[] GetCategoryConfigurationsByBehaviorNames(string entityClassId, bool bAssignableOnly, string[] behaviorNames)
        {
            return GetCategoriesByEntityClassId(entityClassId, bAssignableOnly).Select(c => Store.CatCfgOf(c, behaviorNames)).ToArray();
        }

        /// <summary>
        /// The store has no category rules: each file keeps the category it has.
        /// </summary>
        public long[] ApplyCategoryRules(long[] fileMasterIds)
        {
            return fileMasterIds.Select(id => Store.GetLatestFile(id).Cat.CatId).ToArray();
        }
    }
}
