// Stand-in for the PDM server's property service over the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class PropertyService : WebServiceBase
    {
        public PropDef[] GetPropertyDefinitionsByEntityClassId(string entityClassId)
        {
            return Store.PropDefsOf(entityClassId).ToArray();
        }

        /// <summary>
        /// All definitions of the class when propertyDefIds is null, else those named.
        /// </summary>
        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefIds)
        {
            // PropConstrArray is never filled in this stub, so it always comes back null, unlike
            // the Vault API, which returns each definition's constraints.
            return Store.PropDefsOf(entityClassId).Where(d => propertyDefIds == null || propertyDefIds.Contains(d.Id))
                        .Select(d => new PropDefInfo
                        {
                            PropDef = d,
                            EntClassCtntSrcPropCfgArray = Store.PropDefMappings.TryGetValue(d.Id, out var mappings) ? mappings.ToArray() : null,
                            ListValArray = Store.PropDefListValues.TryGetValue(d.Id, out var listValues) ? listValues : null
                        }).ToArray();
        }

        public PropInst[] GetPropertiesByEntityIds(string entityClassId, long[] entityIds)
        {
            var defIds = Store.PropDefsOf(entityClassId).Select(d => d.Id).ToList();
            return entityIds.SelectMany(Store.PropertiesOf).Where(p => defIds.Contains(p.PropDefId)).ToArray();
        }

        /// <summary>
        /// A failure for each property that the entity's category assigns and the entity holds no value for.
        /// </summary>
        public PropCompFail[] GetPropertyComplianceFailuresByEntityIds(string entityClassId, long[] entityIds, bool filterPending)
        {
            // The filterPending flag is ignored here. The only failure reported is an empty value
            // for a property that the category assigns, whereas the Vault API also reports values
            // that break the property's constraints.
            return entityIds.SelectMany(id =>
            {
                var catId = Store.Folders.FirstOrDefault(f => f.Id == id)?.Cat?.CatId
                            ?? Store.CustEnts.FirstOrDefault(c => c.Id == id)?.Cat?.CatId
                            ?? Store.Files.FirstOrDefault(f => f.Id == id)?.Cat?.CatId ?? 0;
                Store.CatBehaviors.TryGetValue(catId, out var cfgs);
                return (cfgs ?? new System.Collections.Generic.List<BhvCfg>()).SelectMany(c => c.BhvArray)
                    .Where(b => Store.PropDefs.Any(d => d.Id == b.Id)
                                && string.IsNullOrEmpty(Store.PropertiesOf(id).FirstOrDefault(p => p.PropDefId == b.Id)?.Val?.ToString()))
                    .Select(b => new PropCompFail { EntityId = id, PropDefId = b.Id });
            }).ToArray();
        }
    }
}
