/*
 * Builds the Vault Data Standard product labels on top of the untranslated Vault branding
 * constants. The year, release number and taxonomy label follow whatever NotLocalized holds at
 * compile time.
 */
namespace Common
{
    public static class VaultDataStandardBranding
    {
        #region Branding
        public const string ProductName_VaultDataStandard = "Vault Data Standard";
        /// <summary>
        /// Resolves to "Autodesk Vault Data Standard". The year label gives "Vault Data Standard
        /// 2021", and the release label gives "Autodesk Vault Data Standard 26.0".
        /// </summary>
        public const string ProductName_Autodesk_VaultDataStandard = Connectivity.Branding.Vault.NotLocalized.Autodesk + " " + ProductName_VaultDataStandard;

        public const string ProductName_VaultDataStandard_YearVersion = ProductName_VaultDataStandard + " " + Connectivity.Branding.Vault.NotLocalized.YearVersion;
        public const string ProductName_Autodesk_VaultDataStandard_InternalReleaseNumber = ProductName_Autodesk_VaultDataStandard + " " + Connectivity.Branding.Vault.NotLocalized.InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultDataStandard_YearVersion = ProductName_Autodesk_VaultDataStandard + " " + Connectivity.Branding.Vault.NotLocalized.YearVersion;


        #endregion //Branding

        #region About Branding
        /// <summary>
        /// This is a public const copy of an internal constant, so outside the assembly only this
        /// name reaches the value.
        /// </summary>
        public const string AboutBoxTaxonomyLabel = Connectivity.Branding.Vault.NotLocalized.AboutBoxTaxonomyLabel;
        #endregion //About Branding
    }
}
