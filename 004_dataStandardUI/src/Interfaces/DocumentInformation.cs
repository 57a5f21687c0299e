/*
 * An immutable holder of one document's path handler, properties, host document and interest,
 * handed to the dialog. The two-argument constructor leaves document and interest null.
 */
namespace dataStandard.Interfaces.Interfaces
{
    public class DocumentInformation : IDocumentInformation
    {
        public DocumentInformation(IPathAndFileNameHandler handler, IPropertyCollection properties)
            : this(handler, properties, null, null)
        {
        }

        public DocumentInformation(IPathAndFileNameHandler handler, IPropertyCollection properties, object document, string interest)
        {
            Handler = handler;
            Properties = properties;
            Document = document;
            Interest = interest;
        }

        public IPathAndFileNameHandler Handler { get; }
        public IPropertyCollection Properties { get; }
        /// <summary>
        /// Typed dynamic, so members of the host document are bound at run time.
        /// </summary>
        public dynamic Document { get; }
        public string Interest { get; }
    }
}
