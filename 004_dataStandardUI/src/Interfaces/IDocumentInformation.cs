namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// One document handed to the dialog: its path handler, its properties, the document itself
    /// and what kind of document it is.
    /// </summary>
    public interface IDocumentInformation
    {
        IPathAndFileNameHandler Handler { get; }
        IPropertyCollection Properties { get; }
        dynamic Document { get; }
        string Interest { get; }
    }
}
