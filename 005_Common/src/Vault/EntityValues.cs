/*
 * Gathers one entity's property values, keyed by property-definition id, and turns them into a
 * PropInstParamArray with one PropInstParam per entry. Each subclass keeps the entity it wraps and
 * takes Id from it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace Common.Vault
{
    public class EntityPropertyValues
    {
        public long Id;

        public Dictionary<long, object> PropertyValues = new Dictionary<long, object>();

        /// <summary>
        /// Items follows the dictionary's enumeration order. An empty dictionary yields an empty
        /// Items array, not null.
        /// </summary>
        internal PropInstParamArray ToPropInstParamArray()
        {
            var result = new PropInstParamArray()
            {
                Items = PropertyValues.Select(pv => new PropInstParam()
                {
                    PropDefId = pv.Key,
                    Val = pv.Value
                }).ToArray()
            };
            return result;
        }
    }
    public sealed class FilePropertyValues : EntityPropertyValues
    {
        public File File;

        public FilePropertyValues(File file)
        {
            File = file;
            // Uses the file's MasterId, not the Id of the file version that was passed in, so
            // every version of a file maps to the same Id.
            this.Id = File.MasterId;
        }
    }
    public sealed class FolderPropertyValues : EntityPropertyValues
    {
        public Folder Folder;

        public FolderPropertyValues(Folder folder)
        {
            Folder = folder;
            this.Id = Folder.Id;
        }
    }
    public sealed class CustomEntityPropertyValues : EntityPropertyValues
    {
        public CustEnt CustEnt;

        public CustomEntityPropertyValues(CustEnt custEnt)
        {
            CustEnt = custEnt;
            Id = custEnt.Id;
        }
    }
}
