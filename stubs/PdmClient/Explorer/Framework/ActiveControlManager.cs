// Stand-in for the PDM desktop client's register of the control that commands act on.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class ActiveControlManager
    {
        private readonly List<ActiveControlObject> m_controls = new List<ActiveControlObject>();

        /// <summary>The control added last and not yet removed.</summary>
        public ActiveControlObject ActiveControl
        {
            get { return m_controls.Count > 0 ? m_controls[m_controls.Count - 1] : null; }
        }

        public void AddControl(ActiveControlObject control)
        {
            m_controls.Remove(control);
            m_controls.Add(control);
        }

        public void RemoveControl(ActiveControlObject control)
        {
            m_controls.Remove(control);
        }
    }
}
