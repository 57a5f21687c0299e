// Stand-in for the 3D CAD program's API: the interests of a document.
namespace Inventor
{
    public class DocumentInterests : ItemList<DocumentInterest>
    {
        public DocumentInterest Add(string clientId, string name, DocumentInterestTypeEnum interestType)
        {
            var interest = new DocumentInterest(clientId, name, interestType);
            Items.Add(interest);
            return interest;
        }
    }
}
