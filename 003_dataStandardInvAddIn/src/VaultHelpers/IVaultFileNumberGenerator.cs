namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Implementations return a number meant to be unique for each new file.
    /// </summary>
    internal interface IVaultFileNumberGenerator
    {
        #region Methods

        /// <summary>
        /// Generates the unique number.
        /// </summary>
        /// <returns></returns>
        string GenerateNumber();

        #endregion Methods
    }
}
