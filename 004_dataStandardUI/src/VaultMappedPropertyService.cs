/*
 * Links server file property definitions to local properties for each category, using the content
 * source the caller names. AddVaultMappings fetches all file property definitions and picks or
 * reuses the provider. For each category it walks the definitions assigned by that category's
 * first behaviour config. A definition already mapped in this call just gains the category;
 * otherwise the matching local property is found, or created, from a Read mapping.
 * InitialValueForProperty and ToTypeCode turn server types into defaults and TypeCodes for new
 * custom properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using dataStandard.Interfaces.Interfaces;
using log4net;

namespace dataStandard.UI
{
    /// <summary>
    /// Referenced from SDK Sample - http://adndevblog.typepad.com/manufacturing/2014/11/filling-the-standard-tab-with-vault-mapped-properties.html
    /// </summary>
    public class VaultMappedPropertyService : IVaultMappedPropertyService
    {
        private readonly IVaultServices _vaultServices;
        /// <summary>
        /// Kept between calls and replaced only when the requested name differs, ignoring case,
        /// from its display name.
        /// </summary>
        private CtntSrc _ctntSrcProvider;
        /// <summary>
        /// Server option read on each AddVaultMappings call; the string "1" turns on date-only
        /// handling of DateTime properties.
        /// </summary>
        private string _dateOnly;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public VaultMappedPropertyService(IVaultServices vaultServices)
        {
            _vaultServices = vaultServices;
        }

        public void AddVaultMappings(IEnumerable<CatCfg> catCfgs, IPropertyCollection properties, string providerName)
        {
            //only process file mappings
            var propDefInfos = _vaultServices.GetAllPropertyDefinitionInfosByEntityClassId("FILE", true).ToList();

            if (_ctntSrcProvider == null || !_ctntSrcProvider.DispName.Equals(providerName, StringComparison.OrdinalIgnoreCase))
            {
                _ctntSrcProvider = GetProviderByName(providerName);
            }

            // Keyed by property definition Id and local to one call, so later categories are
            // appended to an already matched property.
            var mappedProps = new Dictionary<long, IProperty>();
            _dateOnly = _vaultServices.GetVaultOption("Autodesk.EDM.UpdateProperties.DateMappingOption");
            foreach (var catCfg in catCfgs)
            {
                // Only the first behaviour config of each category is read; a null config, or one
                // without behaviours, skips the category.
                var bhvCfg = catCfg.BhvCfgArray[0];

                if (bhvCfg == null || bhvCfg.BhvArray == null)
                {
                    continue;
                }
                var assignedIds = bhvCfg.BhvArray.Select(a => a.Id);

                // Keeps the server definitions whose Id appears among the category's behaviour
                // Ids; for example, behaviours 5 and 9 select only definitions 5 and 9.
                var assigned = propDefInfos.Where(a => assignedIds.Contains(a.PropDef.Id));

                foreach (var propDefInfo in assigned)
                {
                    if (propDefInfo.EntClassCtntSrcPropCfgArray == null)
                    {
                        continue;
                    }
                    // Ignore system and inactive properties.
                    if (propDefInfo.PropDef.IsSys || !propDefInfo.PropDef.IsAct)
                    {
                        continue;
                    }

                    if (mappedProps.ContainsKey(propDefInfo.PropDef.Id))
                    {
                        var property = mappedProps[propDefInfo.PropDef.Id];
                        // A stored null, or a category already recorded, means nothing to add.
                        // Otherwise the category is added to the mapping, the category list and
                        // the name list together.
                        if (property == null || property.CategoryNames.Contains(catCfg.Cat.Name))
                        {
                            continue;
                        }
                        property.AddPropDefInfoMapping(catCfg.Cat.Id, propDefInfo);
                        property.Categories.Add(catCfg.Cat);
                        property.CategoryNames.Add(catCfg.Cat.Name);
                    }
                    else
                    {
                        // An empty mapping array yields no local property, so the definition stays
                        // out of mappedProps and is tried again for later categories.
                        if (propDefInfo.EntClassCtntSrcPropCfgArray.Length == 0)
                        {
                            continue;
                        }

                        foreach (var entClassCtntSrc in propDefInfo.EntClassCtntSrcPropCfgArray)
                        {
                            // only add file entities.
                            if (entClassCtntSrc.EntClassId != "FILE" || entClassCtntSrc.CtntSrcPropDefArray == null)
                            {
                                continue;
                            }

                            for (int i = 0; i < entClassCtntSrc.CtntSrcPropDefArray.Length; i++)
                            {
                                // The mapping must come from the chosen provider and have the Read
                                // direction. MapDirectionArray is indexed in step with
                                // CtntSrcPropDefArray.
                                if (entClassCtntSrc.CtntSrcPropDefArray[i].CtntSrcId == _ctntSrcProvider.Id
                                    && entClassCtntSrc.MapDirectionArray[i] == MappingDirection.Read)
                                {
                                    // The moniker splits on '!'. A local property matches when its
                                    // ParentId equals tokens[1] and either its Id or, ignoring
                                    // case, its Name equals tokens[0].
                                    var tokens = entClassCtntSrc.CtntSrcPropDefArray[i].Moniker.Split('!');

                                    var property = properties.Properties.FirstOrDefault(
                                        a => a.ParentId.Equals(tokens[1]) &&
                                             (a.Id.ToString() == tokens[0] ||
                                              a.Name.Equals(tokens[0], StringComparison.OrdinalIgnoreCase)));

                                  // A missing property is created as custom only for this parent
                                  // Id. It is seeded with the definition's default value, its type
                                  // code and its list values as strings.
                                  if (property == null && tokens[1].Equals("{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"))
                                    {
                                        property = properties.AddCustomProperty(tokens[0],
                                            InitialValueForProperty(propDefInfo.PropDef.DfltVal, propDefInfo.PropDef.Typ.ToString()),
                                            ToTypeCode(propDefInfo.PropDef.Typ),
                                            propDefInfo.ListValArray != null
                                                ? Array.ConvertAll(propDefInfo.ListValArray, ConvertObjectToString)
                                                : null);
                                    }

                                    if (property != null)
                                    {
                                        // Applies to found and newly created properties alike:
                                        // DateTime definitions get the DateTime type code and,
                                        // when the option is "1", the DateOnly flag.
                                        if (propDefInfo.PropDef.Typ == DataType.DateTime)
                                        {
                                            if (_dateOnly == "1")
                                            {
                                                property.DateOnly = true;
                                            }
                                            property.Typ = ToTypeCode(propDefInfo.PropDef.Typ);
                                        }

                                        // Already in this category, so it moves to the next
                                        // mapping index without recording the definition in
                                        // mappedProps.
                                        if (property.CategoryNames.Contains(catCfg.Cat.Name))
                                        {
                                            continue;
                                        }

                                        property.AddPropDefInfoMapping(catCfg.Cat.Id, propDefInfo);
                                        property.Categories.Add(catCfg.Cat);
                                        property.CategoryNames.Add(catCfg.Cat.Name);
                                        mappedProps.Add(propDefInfo.PropDef.Id, property);
                                        // Once the definition is recorded, leaves the index loop
                                        // for this entity class entry.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Picks a starting value by the type's enum name. A null default gives "", false or 0 for
        /// String, Bool and Numeric, Numeric converts to Int32, and any other name gives null. With
        /// date-only on, a DateTime becomes its short date string, and a null DateTime becomes "".
        /// </summary>
        private object InitialValueForProperty(object initialValue, string dataType)
        {
            object value = null;

            switch (dataType)
            {
                case "String":
                    value = initialValue == null ? string.Empty : Convert.ChangeType(initialValue, TypeCode.String);
                    break;
                case "Bool":
                    value = initialValue == null ? false : Convert.ChangeType(initialValue, TypeCode.Boolean);
                    break;
                case "DateTime":
                    value = initialValue == null ? null : Convert.ChangeType(initialValue, TypeCode.DateTime);
                    if (_dateOnly == "1")
                        value = value == null ? string.Empty : Convert.ToDateTime(value).ToShortDateString();
                    break;
                case "Numeric":
                    value = initialValue == null ? 0 : Convert.ChangeType(initialValue, TypeCode.Int32);
                    break;
            }
            return value;
        }

        private string ConvertObjectToString(object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// Numeric maps to Double; unknown types fall back to String.
        /// </summary>
        private TypeCode ToTypeCode(DataType dataType)
        {
            TypeCode typeCode;
            switch (dataType)
            {
                case DataType.Bool:
                    typeCode = TypeCode.Boolean;
                    break;
                case DataType.DateTime:
                    typeCode = TypeCode.DateTime;
                    break;
                case DataType.Numeric:
                    typeCode = TypeCode.Double;
                    break;
                case DataType.String:
                    typeCode = TypeCode.String;
                    break;
                default:
                    typeCode = TypeCode.String;
                    break;
            }
            return typeCode;
        }

        private CtntSrc GetProviderByName(string providerName)
        {
            var serverConfiguration = _vaultServices.GetServerConfiguration();

            // The display name match here is exact and case-sensitive. If nothing matches, the
            // source whose system name is "IFilter" is used, and null comes back when neither
            // exists.
            var ctntSrcProvider = serverConfiguration.CtntSrcArray.FirstOrDefault(a => a.DispName.Equals(providerName));

            if (ctntSrcProvider == null)
            {
                ctntSrcProvider =
                    serverConfiguration.CtntSrcArray.FirstOrDefault(a => a.SysName.Equals("IFilter"));
            }
            return ctntSrcProvider;
        }
    }
}
