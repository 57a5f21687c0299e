// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class Item
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public string ItemNum { get; set; }
        public string Title { get; set; }

        /// <summary>The lifecycle state, e.g. "Work in Progress" or "Released".</summary>
        public string LfCycStateName { get; set; }

        /// <summary>The file versions the item stands for (primary links).</summary>
        public long[] FileIds { get; set; }

        /// <summary>The file versions attached to the item.</summary>
        public long[] AttachmentIds { get; set; }

        /// <summary>The item masters of the item's bill of materials.</summary>
        public long[] ChildMasterIds { get; set; }
    }
}
