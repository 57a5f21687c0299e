// Stand-in for the PDM desktop client's change-order services: a routing, the set of users who take roles in a change order's workflow.
namespace Connectivity.Services.ChangeOrder
{
    public class Routing
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long WorkflowId { get; set; }

        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }

        public bool IsInUse { get; set; }

        /// <summary>Whether every approver must approve.</summary>
        public bool ReqAllApproval { get; set; }

        public Routing Clone()
        {
            return (Routing)MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
