using System.Collections.Generic;

namespace CreateObject.WPF
{
    /// <summary>
    /// A dialog value that is no property of the server ("_Category", "_FolderName", "_CreateMode", ...),
    /// or one that a script or view asked for by name.
    /// </summary>
    public class SpecialProperty : Property
    {
        public SpecialProperty(string name, object value, IEnumerable<object> listValues = null, string typ = null)
            : base(name, value, listValues, typ)
        {
        }

        public override bool IsUserProperty => false;

        public override bool IsSysProperty => false;
    }
}
