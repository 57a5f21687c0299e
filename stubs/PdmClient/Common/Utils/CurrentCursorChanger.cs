// Stand-in for the PDM desktop client's common utilities: sets the application's cursor until disposed.
using System;
using System.Windows.Forms;

namespace Connectivity.Common.Utils
{
    public class CurrentCursorChanger : IDisposable
    {
        private readonly Cursor m_previous;

        public CurrentCursorChanger(Cursor cursor)
        {
            m_previous = Cursor.Current;
            Cursor.Current = cursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_previous;
        }
    }
}
