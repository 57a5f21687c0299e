// Stand-in for the 2D CAD program's database object, opened for read or for write.
using System;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class DBObject
    {
        protected DBObject()
        {
            ObjectId = new ObjectId(this);
        }

        public ObjectId ObjectId { get; }

        /// <summary>
        /// A new object is open for write; a transaction opens it in the mode it is asked for.
        /// </summary>
        public bool IsWriteEnabled { get; internal set; } = true;

        public void UpgradeOpen()
        {
            IsWriteEnabled = true;
        }

        protected void AssertWriteEnabled()
        {
            if (!IsWriteEnabled) throw new InvalidOperationException("eNotOpenForWrite");
        }
    }
}
