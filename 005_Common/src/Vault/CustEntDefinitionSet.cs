/*
 * Bundles a server name and a vault name with a list of custom entity definitions, and serializes
 * them as a data contract, either alone or in the CustEntDefinitionSets list. Two sets are equal
 * when their server, vault and definitions all match, with the definitions compared in order
 * through CustEntDefCompare.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Autodesk.Connectivity.WebServices;

namespace Common.Vault
{
    [DataContract]
    public class CustEntDefinitionSet
    {
        /// <summary>
        /// Creates an empty definition list so the public constructor, which chains here, always
        /// starts with a non-null list. DataContractSerializer does not run constructors, so after
        /// deserialization the list comes from the data.
        /// </summary>
        protected CustEntDefinitionSet()
        {
            EntityDefinitions = new List<CustEntDef>();
        }

        public CustEntDefinitionSet(string server, string vault) : this()
        {
            this.Server = server;
            this.Vault = vault;
        }

        [DataMember(Order = 1)]
        public string Server { get; set; }

        [DataMember(Order = 2)]
        public string Vault { get; set; }

        [DataMember(Order = 3)]
        public List<CustEntDef> EntityDefinitions { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a subclass never equals a
            // base instance, even with identical data.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((CustEntDefinitionSet)obj);
        }

        protected bool Equals(CustEntDefinitionSet other)
        {
            // The static string.Equals treats two null names as equal. SequenceEqual needs the
            // same count and the same order, so [A, B] and [B, A] are unequal.
            return string.Equals(Server, other.Server)
                   && string.Equals(Vault, other.Vault)
                   && EntityDefinitions.SequenceEqual(other.EntityDefinitions, new CustEntDefCompare());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    [CollectionDataContract]
    public class CustEntDefinitionSets : List<CustEntDefinitionSet>
    {
    }

    public class CustEntDefCompare : IEqualityComparer<CustEntDef>
    {
        public bool Equals(CustEntDef x, CustEntDef y)
        {
            // Only Id, DispName, DispNamePlural and Name are compared, so two definitions that
            // differ in any other member still count as equal.
            return x.Id == y.Id
                   && string.Equals(x.DispName, y.DispName)
                   && string.Equals(x.DispNamePlural, y.DispNamePlural)
                   && string.Equals(x.Name, y.Name);
        }

        public int GetHashCode(CustEntDef obj)
        {
            return 0;
        }
    }
}
