namespace dataStandard.InvAddIn.InventorHelpers
{
    /// <summary>
    /// A document of a design function with the name of its interest, e.g. "FrameMemberDoc".
    /// </summary>
    internal class DocumentAndInterest
    {
        public DocumentAndInterest(Inventor._Document document, string interest)
        {
            Document = document;
            Interest = interest;
        }

        public Inventor._Document Document { get; }

        public string Interest { get; }
    }
}
