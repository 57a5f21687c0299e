// Stand-in for the 3D CAD program's API: an add-in known to the program.
namespace Inventor
{
    public class ApplicationAddIn
    {
        public ApplicationAddIn(string clientId, string displayName, AddInTypeEnum addInType)
        {
            ClientId = clientId;
            DisplayName = displayName;
            AddInType = addInType;
        }

        public string ClientId { get; }

        public string DisplayName { get; }

        public AddInTypeEnum AddInType { get; }
    }
}
