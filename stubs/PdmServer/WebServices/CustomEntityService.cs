// Stand-in for the PDM server's custom entity service over the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class CustomEntityService : WebServiceBase
    {
        public CustEntDef[] GetAllCustomEntityDefinitions()
        {
            return Store.CustEntDefs.ToArray();
        }

        public CustEnt[] GetCustomEntitiesByIds(long[] customEntityIds)
        {
            return customEntityIds.Select(id => Store.CustEnts.FirstOrDefault(c => c.Id == id) ?? throw PdmServer.Store.PdmStore.Fault("Custom entity " + id + " does not exist")).ToArray();
        }

        public CustEnt AddCustomEntity(long custEntDefId, string name)
        {
            if (Store.CustEntDefs.All(d => d.Id != custEntDefId))
                throw PdmServer.Store.PdmStore.Fault("Custom entity definition " + custEntDefId + " does not exist");
            if (string.IsNullOrEmpty(name) || Store.CustEnts.Any(c => c.CustEntDefId == custEntDefId && c.Name == name))
                throw PdmServer.Store.PdmStore.Fault("Custom entity name '" + name + "' is empty or taken");
            var entity = new CustEnt { Id = Store.NewId(), CustEntDefId = custEntDefId, Name = name, Num = name, Cat = new CatInfo() };
            Store.CustEnts.Add(entity);
            return entity;
        }

        public void UpdateCustomEntityProperties(long[] customEntityIds, PropInstParamArray[] propInstParamArrays)
        {
            var entities = GetCustomEntitiesByIds(customEntityIds);
            for (var i = 0; i < entities.Length; i++)
                Store.SetProperties(entities[i].Id, propInstParamArrays[i].Items);
        }

        public CustEnt[] UpdateCustomEntityCategories(long[] customEntityIds, long[] categoryIds)
        {
            var entities = GetCustomEntitiesByIds(customEntityIds);
            for (var i = 0; i < entities.Length; i++)
                entities[i].Cat = Store.CatInfoOf(categoryIds[i]);
            return entities;
        }
    }
}
