// Stand-in for the 2D CAD program's attribute that names an assembly's command class.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
