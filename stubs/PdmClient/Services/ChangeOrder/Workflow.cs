// Stand-in for the PDM desktop client's change-order services: a change-order workflow.
namespace Connectivity.Services.ChangeOrder
{
    public class Workflow
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
