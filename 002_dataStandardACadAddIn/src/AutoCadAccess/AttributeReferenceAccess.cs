/*
 * Exposes an AutoCAD attribute reference's tag and text to title block code through
 * IAttributeReference. The object stays open in the caller's transaction. If it was opened for
 * read, UpgradeOpen must be called before setting Tag or TextString.
 */
using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.TitleBlock;

namespace dataStandard.ACadAddIn.AutoCadAccess
{
    /// <summary>
    /// Title block attribute of the drawing, as opened by the caller's transaction.
    /// </summary>
    public class AttributeReferenceAccess : IAttributeReference
    {
        private readonly AttributeReference _attributeReference;

        public AttributeReferenceAccess(AttributeReference attributeReference)
        {
            _attributeReference = attributeReference;
        }

        public string Tag
        {
            get { return _attributeReference.Tag; }
            set { _attributeReference.Tag = value; }
        }

        public string TextString
        {
            get { return _attributeReference.TextString; }
            set { _attributeReference.TextString = value; }
        }

        public void UpgradeOpen()
        {
            _attributeReference.UpgradeOpen();
        }
    }
}
