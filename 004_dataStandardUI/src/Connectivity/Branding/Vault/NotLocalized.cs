// Do not localize    (Almost) Everything in this file is do not localize


namespace Connectivity.Branding.Vault
{
    /// <summary>
    /// Do not localize (NotLoc)
    /// </summary>
    static class NotLocalized
    {

        // These are the only values that should need changed every new release.
        //
        public const string YearVersion = "2024";						     // e.g. "2022", used if not Beta
        public const string CopyrightYear = "2023";                        // Copyright year, not the release version.
        /// <summary>
        /// Appended after a space to the four vendor-prefixed product names in the
        /// *_InternalReleaseNumber constants.
        /// </summary>
        public const string InternalReleaseNumber = "29.0";                  // e.g. "29.0"
        //

        public const string HelpUrlRelease = "2024";						 // e.g. "2023"
        /// <summary>
        /// No other constant here is built from this value, so updating it changes nothing else in
        /// this class.
        /// </summary>
        public const string ApiVersionNumber = "17.0";		                // Update with every release where the API changes.

        public const string AboutBoxTaxonomyLabel = "";

        public const string Autodesk = "Autodesk";
        public const string AutodeskInc = "Autodesk, Inc.";
        public const string Copyright = "Copyright ©";
        public const string CopyrightAutodesk = "Copyright © Autodesk, Inc.";

        public const string ProductName_VaultBasic = "Vault Basic";
        public const string ProductName_VaultWorkgroup = "Vault Workgroup";
        public const string ProductName_VaultCollaboration = "Vault Collaboration";
        public const string ProductName_VaultProfessional = "Vault Professional";

        public const string CopyrightAutodesk_Year = "Copyright © Autodesk, Inc. " + CopyrightYear;
        public const string Copyright_Year_Autodesk = "Copyright ©  " + CopyrightYear + " Autodesk, Inc.";

        /// <summary>
        /// Each of these puts the vendor prefix and a space before the matching short product name,
        /// and the later composite names build on them.
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic = "Autodesk " + ProductName_VaultBasic;
        public const string ProductName_Autodesk_VaultWorkgroup = "Autodesk " + ProductName_VaultWorkgroup;
        public const string ProductName_Autodesk_VaultCollaboration = "Autodesk " + ProductName_VaultCollaboration;
        public const string ProductName_Autodesk_VaultProfessional = "Autodesk " + ProductName_VaultProfessional;

        /// <summary>
        /// Built from the plain YearVersion, so a beta build does not show the beta postfix here,
        /// because a const cannot read the readonly field below.
        /// </summary>
        public const string ProductName_VaultBasic_YearVersion = ProductName_VaultBasic + " " + YearVersion;
        public const string ProductName_VaultWorkgroup_YearVersion = ProductName_VaultWorkgroup + " " + YearVersion;
        public const string ProductName_VaultCollaboration_YearVersion = ProductName_VaultCollaboration + " " + YearVersion;
        public const string ProductName_VaultProfessional_YearVersion = ProductName_VaultProfessional + " " + YearVersion;

        public const string ProductName_Autodesk_VaultBasic_InternalReleaseNumber = ProductName_Autodesk_VaultBasic + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultWorkgroup_InternalReleaseNumber = ProductName_Autodesk_VaultWorkgroup + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultCollaboration_InternalReleaseNumber = ProductName_Autodesk_VaultCollaboration + " " + InternalReleaseNumber;
        public const string ProductName_Autodesk_VaultProfessional_InternalReleaseNumber = ProductName_Autodesk_VaultProfessional + " " + InternalReleaseNumber;

        /// <summary>
        /// This is static readonly, not const, so the postfixed year below is computed once when
        /// the type is first used and is not a compile-time constant.
        /// </summary>
        private static readonly bool s_isBeta = false;          // set to true for beta
        /// <summary>
        /// With s_isBeta false this equals YearVersion; with true it becomes YearVersion, a space,
        /// then "Beta". Beta is declared further down but is a const, so the initialization order
        /// of the static fields does not affect it.
        /// </summary>
        public static readonly string YearVersionWithPostfix = s_isBeta ? (YearVersion + " " + Beta) : YearVersion;

        /// <summary>
        /// Like the short forms above, these use the plain YearVersion and never carry the beta
        /// postfix.
        /// </summary>
        public const string ProductName_Autodesk_VaultBasic_YearVersion = ProductName_Autodesk_VaultBasic + " " + YearVersion;
        public const string ProductName_Autodesk_VaultWorkgroup_YearVersion = ProductName_Autodesk_VaultWorkgroup + " " + YearVersion;
        public const string ProductName_Autodesk_VaultCollaboration_YearVersion = ProductName_Autodesk_VaultCollaboration + " " + YearVersion;
        public const string ProductName_Autodesk_VaultProfessional_YearVersion = ProductName_Autodesk_VaultProfessional + " " + YearVersion;

        /// <summary>
        /// Read only by YearVersionWithPostfix.
        /// </summary>
        public const string Beta = "Beta";

    }

}
