// Stand-in for the PDM desktop client's extension framework: an error an extension raises to stop an operation, with its own message.
using System;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    public class ExtensionException : Exception
    {
        public ExtensionException(string message)
            : base(message)
        {
        }
    }
}
