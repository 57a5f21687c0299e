/*
 * Holds product-name string constants: short and vendor-prefixed names, year and release-number
 * variants, and an about-box label. Being const, their values are embedded in any assembly that
 * uses them, so a change needs those assemblies rebuilt.
 */
#region Using Directives
#endregion
namespace dataStandard.UI
{
    public static class VaultDataStandardBranding
    {
        public const string ProductName_VaultDataStandard = "Vault Data Standard";
        public const string ProductName_Autodesk_VaultDataStandard = "Autodesk Vault Data Standard";
        public const string ProductName_VaultDataStandard_YearVersion = "Vault Data Standard 2024";
        public const string ProductName_Autodesk_VaultDataStandard_InternalReleaseNumber = "Autodesk Vault Data Standard 29.0";
        public const string ProductName_Autodesk_VaultDataStandard_YearVersion = "Autodesk Vault Data Standard 2024";

        public const string AboutBoxTaxonomyLabel = "";
    }
}
