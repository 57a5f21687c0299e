// Stand-in for the PDM desktop client's item services: a file link of an item.
namespace Connectivity.Services.Item
{
    public class FileAssociation
    {
        public enum AssociationType
        {
            Native,
            Attachment
        }

        public FileAssociation(long fileIterationId, bool fileCloaked, AssociationType type)
        {
            FileIterationID = fileIterationId;
            FileCloaked = fileCloaked;
            Type = type;
        }

        public long FileIterationID { get; private set; }

        public bool FileCloaked { get; private set; }

        public AssociationType Type { get; private set; }
    }
}
