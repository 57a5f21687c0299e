/*
 * Declares operations to attach a PowerShell object, add command text, invoke it and dispose.
 */
using System.Management.Automation;

namespace dataStandard.ACadAddIn
{
    public interface IPowerShellWrapper
    {
        object Invoke();
        void AddCommand(string command);
        void SetPowerShell(PowerShell powerShell);
        void Dispose();
    }
}
