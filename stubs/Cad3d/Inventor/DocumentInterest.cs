// Stand-in for the 3D CAD program's API: a note that an add-in or a design function owns a document.
namespace Inventor
{
    public class DocumentInterest
    {
        internal DocumentInterest(string clientId, string name, DocumentInterestTypeEnum interestType)
        {
            ClientId = clientId;
            Name = name;
            InterestType = interestType;
        }

        public string ClientId { get; }

        public string Name { get; }

        public DocumentInterestTypeEnum InterestType { get; }
    }
}
