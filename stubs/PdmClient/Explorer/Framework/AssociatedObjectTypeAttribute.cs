// Stand-in for the PDM desktop client's binding of a command to the explorer object types it acts on.
using System;

namespace Connectivity.Explorer.Framework
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class AssociatedObjectTypeAttribute : Attribute
    {
        public Type Type { get; set; }

        public bool AppliesToPreviewViewOnly { get; set; }
    }
}
