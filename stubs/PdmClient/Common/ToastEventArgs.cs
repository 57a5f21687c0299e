// Stand-in for the PDM desktop client's common controls: the notice a click came from.
using System;

namespace Connectivity.Common
{
    public class ToastEventArgs : EventArgs
    {
        public ToastEventArgs(object tag)
        {
            Tag = tag;
        }

        /// <summary>The Tag of the notice.</summary>
        public object Tag { get; private set; }
    }
}
