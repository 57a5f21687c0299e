// Stand-in for the PDM desktop client's request layer: why an entity may not be used, e.g. a file another change order controls.
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Request.Foundation.Shared
{
    public class EntityRestrictionManager
    {
        public class EntityRestriction
        {
            public EntityRestriction(string restrictionMessage, bool suppressed)
            {
                RestrictionMessage = restrictionMessage;
                Suppressed = suppressed;
            }

            public string RestrictionMessage { get; private set; }

            public bool Suppressed { get; private set; }
        }

        /// <summary>The restriction of the entity, or null when there is none.</summary>
        public EntityRestriction GetRestriction(IEntity entity)
        {
            var connection = ConnectionManager.Instance.Connection;
            ChangeOrder controlling = COServices.Instance.GetOpenChangeOrdersOfFile(connection.WebServiceManager.Store, entity.EntityMasterId).FirstOrDefault();
            return controlling == null ? null : new EntityRestriction(entity.EntityName + " is controlled by change order " + controlling.Number + ".", false);
        }
    }
}
