// Stand-in for the PDM client framework's restriction: one reason the server refused an operation.
namespace Autodesk.DataManagement.Client.Framework.Currency
{
    public class ExceptionRestriction
    {
        public ExceptionRestriction(long restrictionCode, string[] arguments)
        {
            RestrictionCode = restrictionCode;
            Arguments = arguments ?? new string[0];
        }

        public long RestrictionCode { get; private set; }

        public string[] Arguments { get; private set; }
    }
}
