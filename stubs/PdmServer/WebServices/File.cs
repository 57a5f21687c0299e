// Stand-in for the PDM server's web-service data type.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public class File
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public string Name { get; set; }
        public long FileSize { get; set; }
        public int Cksum { get; set; }
        public int VerNum { get; set; }
        public bool Hidden { get; set; }
        public bool Cloaked { get; set; }
        public bool Locked { get; set; }
        public long FolderId { get; set; }
        public CatInfo Cat { get; set; }
        public string Comm { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModDate { get; set; }
        public FileClassification FileClass { get; set; }
        public bool CheckedOut { get; set; }
        public long CkOutUserId { get; set; }
        public string CkOutSpec { get; set; }
        public string CkOutMach { get; set; }
        public string LfCycStateName { get; set; }
    }
}
