namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// The vault connection of the PDM add-in, reached as the 2D CAD plug-in reaches it, through
    /// the dialog library's EDMSecurityProxy.
    /// </summary>
    internal class EDMSecurityProxy : ACadAddIn.VaultHelpers.EDMSecurityProxy, IEDMSecurityProxy
    {
    }
}
