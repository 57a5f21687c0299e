// Stand-in for the PDM server's replication service: workgroups and which workgroup owns which entity.
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class ReplicationService : WebServiceBase
    {
        public Wkgrp[] GetAllWorkgroups()
        {
            return Store.Workgroups.ToArray();
        }

        public Wkgrp GetLocalWorkgroup()
        {
            return Store.LocalWorkgroup;
        }

        /// <summary>The owner of each entity; an entity no workgroup took belongs to the local workgroup.</summary>
        public EntOwn[] GetOwnershipByEntityId(long[] entityIds)
        {
            return entityIds.Select(id => Store.EntOwns.FirstOrDefault(o => o.EntId == id)
                                          ?? new EntOwn { EntId = id, WkgrpId = Store.LocalWorkgroup == null ? 0 : Store.LocalWorkgroup.Id, ExpDate = DateTime.MaxValue })
                            .ToArray();
        }

        /// <summary>
        /// Gives each group of entities to the workgroup for the given minutes. A group fails when one of its
        /// entities is owned by another workgroup whose lease has not run out.
        /// </summary>
        public XferStatus[] TransferEntityGroupOwnership(long workgroupId, LongArray[] entityGroups, int minutes)
        {
            if (Store.Workgroups.All(w => w.Id != workgroupId))
                throw new VaultServiceErrorException(1000, "Workgroup " + workgroupId + " does not exist");
            var localId = Store.LocalWorkgroup == null ? 0 : Store.LocalWorkgroup.Id;
            var statuses = new System.Collections.Generic.List<XferStatus>();
            foreach (var group in entityGroups)
            {
                var owners = GetOwnershipByEntityId(group.Items);
                var blocked = owners.FirstOrDefault(o => o.WkgrpId != localId && o.WkgrpId != workgroupId && o.ExpDate > DateTime.Now);
                foreach (var id in group.Items)
                {
                    if (blocked != null)
                    {
                        statuses.Add(new XferStatus { EntId = id, IsSuccess = false, ErrorCode = 1001, ErrorParam = blocked.EntId.ToString() });
                        continue;
                    }
                    Store.EntOwns.RemoveAll(o => o.EntId == id);
                    Store.EntOwns.Add(new EntOwn { EntId = id, WkgrpId = workgroupId, ExpDate = DateTime.Now.AddMinutes(minutes) });
                    statuses.Add(new XferStatus { EntId = id, IsSuccess = true, IsComplete = true });
                }
            }
            return statuses.ToArray();
        }
    }
}
