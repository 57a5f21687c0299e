// Stand-in for the PDM server's administration: what no web-service member creates (categories, property definitions, numbering schemes, custom object definitions). Used by examples and tests only.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace PdmServer.Store
{
    public static class PdmSeed
    {
        public static Cat AddCategory(this PdmStore store, string name, string entityClassId)
        {
            var cat = new Cat { Id = store.NewId(), Name = name, SysName = name };
            store.Cats.Add(cat);
            store.CatEntityClasses[cat.Id] = entityClassId;
            return cat;
        }

        public static PropDef AddPropertyDefinition(this PdmStore store, string sysName, string dispName, DataType type, object defaultValue, params string[] entityClassIds)
        {
            var def = new PropDef { Id = store.NewId(), SysName = sysName, DispName = dispName, Typ = type, DfltVal = defaultValue, IsAct = true };
            store.PropDefs.Add(def);
            store.PropDefEntityClasses[def.Id] = entityClassIds.ToList();
            return def;
        }

        /// <summary>
        /// Adds a behaviour (e.g. a property definition under "UserDefinedProperty") to a category.
        /// </summary>
        public static void AddBehavior(this PdmStore store, long catId, string behaviorName, long id, string name)
        {
            if (!store.CatBehaviors.TryGetValue(catId, out var cfgs))
                store.CatBehaviors[catId] = cfgs = new List<BhvCfg>();
            var cfg = cfgs.FirstOrDefault(c => c.Name == behaviorName);
            if (cfg == null)
                cfgs.Add(cfg = new BhvCfg { Name = behaviorName, BhvArray = new Bhv[0] });
            cfg.BhvArray = cfg.BhvArray.Concat(new[] { new Bhv { Id = id, Name = name } }).ToArray();
        }

        public static NumSchm AddNumberingScheme(this PdmStore store, string name, string entityClassId, params NumSchmField[] fields)
        {
            var scheme = new NumSchm { SchmID = store.NewId(), Name = name, SysName = name, IsAct = true, FieldArray = fields };
            store.NumSchms.Add(scheme);
            store.NumSchmEntityClasses[scheme.SchmID] = entityClassId;
            return scheme;
        }

        public static CustEntDef AddCustomEntityDefinition(this PdmStore store, string name, string dispName, string dispNamePlural)
        {
            var def = new CustEntDef { Id = store.NewId(), Name = name, DispName = dispName, DispNamePlural = dispNamePlural };
            store.CustEntDefs.Add(def);
            return def;
        }

        public static User AddUser(this PdmStore store, string name, string email, params long[] permissionIds)
        {
            var user = new User { Id = store.NewId(), Name = name, Email = email, PermissionIds = permissionIds };
            store.Users.Add(user);
            return user;
        }

        /// <summary>
        /// Adds a workgroup; the first one added, or one marked local, is the server's own.
        /// </summary>
        public static Wkgrp AddWorkgroup(this PdmStore store, string name, bool isLocal)
        {
            var workgroup = new Wkgrp { Id = store.NewId(), Name = name };
            store.Workgroups.Add(workgroup);
            if (isLocal || store.LocalWorkgroup == null)
                store.LocalWorkgroup = workgroup;
            return workgroup;
        }

        public static CtntSrc AddContentSource(this PdmStore store, string dispName, string sysName)
        {
            var source = new CtntSrc { Id = store.NewId(), DispName = dispName, SysName = sysName };
            store.CtntSrcs.Add(source);
            return source;
        }

        /// <summary>
        /// Maps a property definition to the property a content source reads, e.g. the moniker "Title!{F29F85E0-4FF9-1068-AB91-08002B27B3D9}".
        /// </summary>
        public static void AddPropertyMapping(this PdmStore store, long propDefId, string entityClassId, long ctntSrcId, string moniker, MappingDirection direction)
        {
            if (!store.PropDefMappings.TryGetValue(propDefId, out var mappings))
                store.PropDefMappings[propDefId] = mappings = new List<EntClassCtntSrcPropCfg>();
            var cfg = mappings.FirstOrDefault(m => m.EntClassId == entityClassId);
            if (cfg == null)
                mappings.Add(cfg = new EntClassCtntSrcPropCfg { EntClassId = entityClassId, CtntSrcPropDefArray = new CtntSrcPropDef[0], MapDirectionArray = new MappingDirection[0] });
            cfg.CtntSrcPropDefArray = cfg.CtntSrcPropDefArray.Concat(new[] { new CtntSrcPropDef { CtntSrcId = ctntSrcId, Moniker = moniker } }).ToArray();
            cfg.MapDirectionArray = cfg.MapDirectionArray.Concat(new[] { direction }).ToArray();
        }
    }
}
