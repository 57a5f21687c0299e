/*
 * Declares a single parameterless CheckInNow method that returns nothing.
 */
namespace dataStandard.ACadAddIn.VaultHelpers 
{
    public interface ICheckInCaller
    {
        void CheckInNow();
    }
}
