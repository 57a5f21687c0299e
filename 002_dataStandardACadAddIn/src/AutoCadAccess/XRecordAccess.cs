using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.TitleBlock;

namespace dataStandard.ACadAddIn.AutoCadAccess
{
    /// <summary>
    /// Dictionary entry whose key is the property name and whose record holds the value as its
    /// first text.
    /// </summary>
    public class XRecordAccess : IXRecord
    {
        /// <summary>
        /// Type code of a text value.
        /// </summary>
        private const int Text = 1;

        private readonly Xrecord _xrecord;

        public XRecordAccess(string property, Xrecord xrecord)
        {
            Property = property;
            _xrecord = xrecord;
        }

        public string Property { get; }

        public string Value
        {
            get { return _xrecord.Data?.AsArray().Where(v => v.TypeCode == Text).Select(v => v.Value as string).FirstOrDefault(); }
            set
            {
                _xrecord.UpgradeOpen();
                _xrecord.Data = new ResultBuffer(new TypedValue(Text, value));
            }
        }
    }
}
