namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// Where a local file stands in the PDM server, as VaultUtils.GetVaultFileState finds it.
    /// </summary>
    public enum VaultFileStateEnum
    {
        NOT_FOUND,
        FOUND,
        MOVED,
        CHECKED_OUT_SELF,
        CHECKED_OUT_OTHER_USER
    }
}
