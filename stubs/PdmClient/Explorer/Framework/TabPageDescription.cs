// Stand-in for the PDM desktop client's explorer framework: one registered extension tab, made on demand.
using System;

namespace Connectivity.Explorer.Framework
{
    public class TabPageDescription
    {
        public TabPageDescription(Type controlType)
        {
            ControlType = controlType;
        }

        public Type ControlType { get; private set; }

        public object CreateInstance()
        {
            return Activator.CreateInstance(ControlType);
        }
    }
}
