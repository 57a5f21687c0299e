/*
 * Holds one string constant, CheckInCalledVarName, whose value is "checkInCall".
 */
namespace dataStandard.ACadAddIn.VaultHelpers 
{
    public static class CSPerDocConsts
    {
        public const string CheckInCalledVarName = "checkInCall";
    }
}
