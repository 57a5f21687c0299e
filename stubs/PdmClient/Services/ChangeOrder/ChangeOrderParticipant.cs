// Stand-in for the PDM desktop client's change-order services: a user who can take part in change orders.
namespace Connectivity.Services.ChangeOrder
{
    public class ChangeOrderParticipant
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
