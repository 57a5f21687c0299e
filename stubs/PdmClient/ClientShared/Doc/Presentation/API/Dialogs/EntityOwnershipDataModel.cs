// Stand-in for the PDM desktop client's ownership dialogs: one entity with its owner and whether this site may give it away.
using System.Drawing;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class EntityOwnershipDataModel
    {
        public EntityOwnershipDataModel(long entityId, string name, Image image, string imageToolTip, string currentOwner, string leasedUntil, bool canAssignOwnership)
        {
            EntityId = entityId;
            Name = name;
            Image = image;
            ImageToolTip = imageToolTip;
            CurrentOwner = currentOwner;
            LeasedUntil = leasedUntil;
            CanAssignOwnership = canAssignOwnership;
        }

        public long EntityId { get; private set; }

        public string Name { get; private set; }

        public Image Image { get; private set; }

        public string ImageToolTip { get; private set; }

        public string CurrentOwner { get; set; }

        public string LeasedUntil { get; set; }

        public bool CanAssignOwnership { get; set; }
    }
}
