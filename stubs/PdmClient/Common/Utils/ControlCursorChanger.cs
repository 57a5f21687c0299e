// Stand-in for the PDM desktop client's common utilities: sets a form's cursor until disposed.
using System;
using System.Windows.Forms;

namespace Connectivity.Common.Utils
{
    public class ControlCursorChanger : IDisposable
    {
        private readonly Control m_control;
        private readonly Cursor m_previous;

        public ControlCursorChanger(Cursor cursor, Control control)
        {
            m_control = control;
            m_previous = control.Cursor;
            control.Cursor = cursor;
        }

        public void Dispose()
        {
            m_control.Cursor = m_previous;
        }
    }
}
