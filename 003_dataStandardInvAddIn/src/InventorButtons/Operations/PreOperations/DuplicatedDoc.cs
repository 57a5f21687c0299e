namespace dataStandard.InvAddIn.InventorButtons.Operations.PreOperations
{
    /// <summary>
    /// The full file names of a document and of its copy.
    /// </summary>
    public class DuplicatedDoc
    {
        public string Original { get; set; }

        public string Copy { get; set; }
    }
}
