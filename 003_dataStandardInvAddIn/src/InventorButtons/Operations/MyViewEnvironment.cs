namespace dataStandard.InvAddIn.InventorButtons.Operations
{
    /// <summary>
    /// What every operation of a chain works with.
    /// </summary>
    public class MyViewEnvironment
    {
        public IMyViewAddInServer AddInServer { get; set; }

        public Inventor.Application Application { get; set; }

        public Inventor.NameValueMap Context { get; set; }
    }
}
