namespace Connectivity.Branding.Vault
{
    static class NotLocalized
    {
        public const string YearVersion = "2021";
        public const string CopyrightYear = "2020";
        public const string InternalReleaseNumber = "26.0";

        /// <summary>
        /// The help release follows the product year, so it resolves to "2021".
        /// </summary>
        public const string HelpUrlRelease = YearVersion;
        public const string ApiVersionNumber = "14.0";

        #region About Branding
        public const string AboutBoxTaxonomyLabel = "2021.2.2 Update";
        #endregion //About Branding

        public const string Autodesk = "Autodesk";
        public const string AutodeskInc = "Autodesk, Inc.";
        public const string Copyright = "Copyright ©";
        public const string CopyrightAutodesk = Copyright + " " + AutodeskInc;

        public const string ProductName_VaultBasic = "Vault Basic";
        public const string ProductName_VaultWorkgroup = "Vault Workgroup";
        public const string ProductName_VaultCollaboration = "Vault Collaboration";
        public const string ProductName_VaultProfessional = "Vault Professional";

        public const string CopyrightAutodesk_Year = CopyrightAutodesk + " " + CopyrightYear;
        public const string Copyright_Year_Autodesk = Copyright + "  " + CopyrightYear + " " + AutodeskInc;

        /// <summary>
        /// Each group of edition labels follows one pattern. The company prefix gives "Autodesk
        /// Vault Basic", the year suffix gives "Vault Basic 2021", and the release suffix gives
        /// "Autodesk Vault Basic 26.0".
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic = Autodesk + " " + ProductName_VaultBasic;
        public const string ProductName_Autodesk_VaultWorkgroup = Autodesk + " " + ProductName_VaultWorkgroup;
        public const string ProductName_Autodesk_VaultCollaboration = Autodesk + " " + ProductName_VaultCollaboration;
        public const string ProductName_Autodesk_VaultProfessional = Autodesk + " " + ProductName_VaultProfessional;

        public const string ProductName_VaultBasic_YearVersion = ProductName_VaultBasic + " " + YearVersion;
        public const string ProductName_VaultWorkgroup_YearVersion = ProductName_VaultWorkgroup + " " + YearVersion;
        public const string ProductName_VaultCollaboration_YearVersion = ProductName_VaultCollaboration + " " + YearVersion;
        public const string ProductName_VaultProfessional_YearVersion = ProductName_VaultProfessional + " " + YearVersion;

        public const string ProductName_Autodesk_VaultBasic_InternalReleaseNumber = ProductName_Autodesk_VaultBasic + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultWorkgroup_InternalReleaseNumber = ProductName_Autodesk_VaultWorkgroup + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultCollaboration_InternalReleaseNumber = ProductName_Autodesk_VaultCollaboration + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultProfessional_InternalReleaseNumber = ProductName_Autodesk_VaultProfessional + " " + InternalReleaseNumber;

        public const string ProductName_Autodesk_VaultBasic_YearVersion = ProductName_Autodesk_VaultBasic + " " + YearVersion;
        public const string ProductName_Autodesk_VaultWorkgroup_YearVersion = ProductName_Autodesk_VaultWorkgroup + " " + YearVersion;
        public const string ProductName_Autodesk_VaultCollaboration_YearVersion = ProductName_Autodesk_VaultCollaboration + " " + YearVersion;
        public const string ProductName_Autodesk_VaultProfessional_YearVersion = ProductName_Autodesk_VaultProfessional + " " + YearVersion;

        public const string Beta = "Beta";

        private static readonly bool s_isBeta = false;

        /// <summary>
        /// This is readonly, not const, because it reads a static readonly field. Static
        /// initializers run in textual order, so s_isBeta must stay declared above this line. With
        /// false the value is "2021"; with true it would be "2021 Beta".
        /// </summary>
        public static readonly string YearVersionWithPostfix = s_isBeta ? YearVersion + " " + Beta : YearVersion;
    }
}
