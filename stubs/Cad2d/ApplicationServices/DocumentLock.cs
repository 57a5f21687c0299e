// Stand-in for the 2D CAD program's document lock; the stand-in runs on one thread, so there is nothing to hold.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
