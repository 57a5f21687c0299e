// Stand-in for the 2D CAD program's record of typed values kept in a dictionary.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Xrecord : DBObject
    {
        private ResultBuffer _data;

        public ResultBuffer Data
        {
            get { return _data; }
            set { AssertWriteEnabled(); _data = value; }
        }
    }
}
