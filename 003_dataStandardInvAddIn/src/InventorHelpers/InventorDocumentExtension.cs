/*
 * Extension methods that classify an Inventor document and derive facts about it for the add-in.
 * The file extension comes from the document type and its document interests, not from the file
 * name, and IsSupportedFiletype checks that extension against a comma-separated list from the
 * property definition information. IsFunctionalDoc and GetDocInterest use the same two-stage test:
 * first a functional document interest whose name appears in sFuncDocInterests, then a property
 * set named "FDesign". The other helpers find a related document's folder, save a copy and
 * checksum the file on disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorHelpers.VaultDataTransfer;
using dataStandard.InvAddIn.Properties;
using log4net;

namespace dataStandard.InvAddIn.InventorHelpers
{
    public static class InventorDocumentExtension
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Names of the functional document interests that mark a functional document. Membership
        /// is tested with string.Contains on this whole string, not by splitting it into entries.
        /// </summary>
        private const string sFuncDocInterests =
            "HarnessAssembly,HarnessPart,FrameDoc,FrameMemberDoc,SkeletonDoc,Piping Assembly Environment,Piping Runs Environment,Piping Run Environment,Piping Route Environment,Piping Hose Environment,Piping Segment";

        public static bool IsImportedCADFile(this Inventor._Document invDoc)
        {
            if (invDoc == null)
                throw new ArgumentNullException("invDoc");
            // True only when a file name exists and begins with two asterisks, so a null or empty
            // FullFileName gives false.
            return !string.IsNullOrEmpty(invDoc.FullFileName) && invDoc.FullFileName.StartsWith("**");
        }

        public static bool IsFunctionalDoc(this Inventor._Document invDoc)
        {
            if (invDoc == null)
                throw new ArgumentNullException("invDoc");

            var res = false;
            if (invDoc.DocumentInterests != null)
            {
                // Only interests of functional type with a non-null name found in
                // sFuncDocInterests count, and one such interest is enough.
                res = invDoc.DocumentInterests.Cast<Inventor.DocumentInterest>().Any(a =>
                     a.Name != null && a.InterestType == Inventor.DocumentInterestTypeEnum.kFunctionalDocumentInterest &&
                     sFuncDocInterests.Contains(a.Name));
                if (res)
                    return res;
            }

            // no functional document.. check properties
            log.Debug("no functional document. Checking properties");
            // This is the fallback when no interest matched or the collection is null: a property
            // set named exactly "FDesign" also marks the document as functional.
            if (invDoc.FilePropertySets != null)
            {
                res = invDoc.FilePropertySets.Cast<Inventor.PropertySet>().Any(a => a.Name == "FDesign");
                if (res)
                    return res;
            }
            return res;
        }

        /// <summary>
        /// Checks whether the document's type is in the configured list. A null list means no
        /// restriction and returns true.
        /// </summary>
        internal static bool IsSupportedFiletype(this Inventor._Document documentObject, IPropertyDefinitionInformation _inventorPropertyDefinitionInformation)
        {
            var zwSupportedFileTypes = _inventorPropertyDefinitionInformation.SupportedFileTypes;

            if (zwSupportedFileTypes == null)
            {
                return true;
            }

            // Entries are split on commas only and are not trimmed, so "IPT, IAM" yields " IAM",
            // which will not equal "IAM".
            var supportedFileTypes = zwSupportedFileTypes.Split(',');

            // GetFileExtension gives for example ".ipt", and dropping the dot and upper-casing it
            // gives "IPT". For types with no known extension the null passes through ?. and ext
            // stays null.
            var ext = documentObject.GetFileExtension()?.Substring(1).ToUpper();
            // The comparison ignores case. Split never yields a null entry, so a null extension is
            // never found, and unknown document types are rejected whenever a list is set.
            if (!supportedFileTypes.Contains(ext, StringComparer.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(ext))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The extension comes from DocumentType rather than FullFileName, so the result does not
        /// depend on the document having been saved.
        /// </summary>
        public static string GetFileExtension(this Inventor._Document document)
        {
            string fileExtension = null;

            switch (document.DocumentType)
            {
                case Inventor.DocumentTypeEnum.kAssemblyDocumentObject:
                    fileExtension = ".iam";
                    // An assembly with a document interest named exactly "MAGDocument.MAGNestRoot"
                    // is reported as ".inest" instead of ".iam".
                    if (((Inventor.Document)document).DocumentInterests != null && ((Inventor.Document)document).DocumentInterests.Cast<Inventor.DocumentInterest>().Where(documentInterest => documentInterest.Name != null).Any(documentInterest => documentInterest.Name.Equals("MAGDocument.MAGNestRoot")))
                        fileExtension = ".inest";
                    break;
                case Inventor.DocumentTypeEnum.kDrawingDocumentObject:
                    // Drawings saved in Inventor's DWG format report ".dwg". All other drawings,
                    // including ones not exposed as DrawingDocument, report ".idw".
                    if (document is Inventor.DrawingDocument && ((Inventor.DrawingDocument)document).IsInventorDWG)
                        fileExtension = ".dwg";
                    else
                        fileExtension = ".idw";
                    break;
                case Inventor.DocumentTypeEnum.kPresentationDocumentObject:
                    fileExtension = ".ipn";
                    break;
                case Inventor.DocumentTypeEnum.kPartDocumentObject:
                    fileExtension = ".ipt";
                    break;
                case Inventor.DocumentTypeEnum.kUnknownDocumentObject:
                case Inventor.DocumentTypeEnum.kDesignElementDocumentObject:
                case Inventor.DocumentTypeEnum.kForeignModelDocumentObject:
                case Inventor.DocumentTypeEnum.kSATFileDocumentObject:
                case Inventor.DocumentTypeEnum.kNoDocument:
                    break;
                // Any enum value not listed above throws, so a new document type must be added
                // here explicitly.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return fileExtension;
        }

        /// <summary>
        /// Returns the folder of a related document. For drawings and presentations that is the
        /// first document they reference, and for assemblies and parts it is the first document
        /// that references them. The result is null when there is no such document or when the type
        /// has no rule.
        /// </summary>
        public static string GetAssemblyLocation(this Inventor._Document document)
        {
            string assemblyLocation = null;

            Inventor.Document invDocument = document as Inventor.Document;
            switch (invDocument.DocumentType)
            {
                case Inventor.DocumentTypeEnum.kDrawingDocumentObject:
                    // Inventor collections are one-based, so index 1 is the first entry and a
                    // count below 1 means there is none.
                    if (document.ReferencedDocuments.Count < 1)
                        break;
                    var referencedDocument = document.ReferencedDocuments[1];
                    if (referencedDocument == null)
                        break;

                    assemblyLocation = Path.GetDirectoryName(referencedDocument.FullFileName);
                    break;

                case Inventor.DocumentTypeEnum.kPresentationDocumentObject:
                    if (document.ReferencedDocuments.Count < 1)
                        break;

                    var referencedDocument2 = document.ReferencedDocuments[1];
                    if (referencedDocument2 == null)
                        break;
                    assemblyLocation = Path.GetDirectoryName(referencedDocument2.FullFileName);
                    break;
                // For models the direction flips to the containing document. When several
                // documents reference this one, Inventor's collection order decides which folder
                // is used.
                case Inventor.DocumentTypeEnum.kAssemblyDocumentObject:
                    if (document.ReferencingDocuments.Count < 1)
                        break;

                    var referencingDocument = document.ReferencingDocuments[1];
                    if (referencingDocument == null)
                        break;
                    assemblyLocation = Path.GetDirectoryName(referencingDocument.FullFileName);
                    break;
                case Inventor.DocumentTypeEnum.kPartDocumentObject:
                    if (document.ReferencingDocuments.Count < 1)
                        break;

                    var referencingDocumentPart = document.ReferencingDocuments[1];
                    if (referencingDocumentPart == null)
                        break;

                    assemblyLocation = Path.GetDirectoryName(referencingDocumentPart.FullFileName);
                    break;
                case Inventor.DocumentTypeEnum.kUnknownDocumentObject:
                case Inventor.DocumentTypeEnum.kDesignElementDocumentObject:
                case Inventor.DocumentTypeEnum.kForeignModelDocumentObject:
                case Inventor.DocumentTypeEnum.kSATFileDocumentObject:
                case Inventor.DocumentTypeEnum.kNoDocument:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            return assemblyLocation;
        }

        /// <summary>
        /// Writes to fileName without rebinding the document: the true argument asks Inventor for a
        /// copy, so the open document keeps its current file. Drawings are always written in
        /// Inventor DWG format, whatever extension fileName has.
        /// </summary>
        public static void SaveAsCopy(this Inventor._Document document, string fileName)
        {
            if (document is Inventor.DrawingDocument drawingDocument)
            {
                drawingDocument.SaveAsInventorDWG(fileName, true);
            }
            else
            {
                document.SaveAs(fileName, true);
            }
        }

        /// <summary>
        /// Uses the same tests as IsFunctionalDoc but returns what matched: the first functional
        /// interest in collection order whose name occurs in sFuncDocInterests, then "FDesign",
        /// otherwise null.
        /// </summary>
        public static string GetDocInterest(this Inventor._Document invDoc)
        {
            if (invDoc == null)
                throw new ArgumentNullException("invDoc");

            if (invDoc.DocumentInterests != null)
            {
                foreach (Inventor.DocumentInterest docInterest in invDoc.DocumentInterests)
                {
                    if (docInterest.InterestType == Inventor.DocumentInterestTypeEnum.kFunctionalDocumentInterest)
                    {
                        // Functional interests with no name are logged with their ClientId and
                        // skipped, and the search goes on.
                        if (string.IsNullOrEmpty(docInterest.Name))
                        {
                            log.ErrorFormat("Document Interest's with empty name : {0}", docInterest.ClientId);
                            continue;
                        }
                        log.Debug("DocumentInterest: " + docInterest.Name);
                        if (sFuncDocInterests.Contains(docInterest.Name))
                        {
                            return docInterest.Name;
                        }
                    }
                }
            }

            // no functional document.. check properties
            log.Debug("no functional document. Checking properties");
            if (invDoc.FilePropertySets != null)
            {
                if (invDoc.FilePropertySets.Cast<Inventor.PropertySet>().Any(a => a.Name == "FDesign"))
                {
                    return "FDesign";
                }
            }
            return null;
        }

        /// <summary>
        /// CRC-32 of the content of the document's file, to compare with the vault's checksum.
        /// </summary>
        public static int GetChecksum(this Inventor._Document invDoc)
        {
            // The file at FullFileName is what gets checksummed, so changes held only in memory
            // are not reflected until the document is saved.
            return Checksum.CalcCRC32(invDoc.FullFileName);
        }
    }
}
