// Stand-in for the 2D CAD program's attribute of an inserted block: a tag and its text.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public class AttributeReference : Entity
    {
        private string _tag;
        private string _textString;

        public string Tag
        {
            get { return _tag; }
            set { AssertWriteEnabled(); _tag = value; }
        }

        public string TextString
        {
            get { return _textString; }
            set { AssertWriteEnabled(); _textString = value; }
        }
    }
}
