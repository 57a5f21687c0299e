// Stand-in for the PDM client framework's settings of a file download or check-out.
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public class AcquireFilesSettings
    {
        public enum AcquisitionOption
        {
            Download,
            Checkout
        }

        /// <summary>
        /// Which files related to the acquired ones are acquired too.
        /// </summary>
        public class RelationshipGatheringOptions
        {
            public FileRelationshipGatheringSettings FileRelationshipSettings { get; } = new FileRelationshipGatheringSettings();
        }

        public class FileRelationshipGatheringSettings
        {
            public VersionGatheringOption VersionGatheringOption { get; set; }

            /// <summary>
            /// The files that use an acquired file (its drawings) are acquired too.
            /// </summary>
            public bool IncludeRelatedDocumentation { get; set; }

            public bool IncludeParents { get; set; }

            public bool RecurseChildren { get; set; }

            public bool RecurseParents { get; set; }
        }

        public class AcquireFileResolutionOptions
        {
            public enum OverwriteOptions
            {
                NoOverwrite,
                ForceOverwriteAll
            }

            public OverwriteOptions OverwriteOption { get; set; }
        }

        public AcquireFilesSettings(Connection connection, bool forceCheckout)
        {
            Connection = connection;
        }

        public Connection Connection { get; }

        public List<FileIteration> EntitiesToAcquire { get; } = new List<FileIteration>();

        public string CheckoutComment { get; set; }

        public FolderPathAbsolute LocalPath { get; set; }

        public AcquisitionOption DefaultAcquisitionOption { get; set; }

        public Dictionary<FileIteration, AcquisitionOption> EntityAcquisitionOptions { get; } = new Dictionary<FileIteration, AcquisitionOption>();

        public RelationshipGatheringOptions OptionsRelationshipGathering { get; } = new RelationshipGatheringOptions();

        public AcquireFileResolutionOptions OptionsResolution { get; } = new AcquireFileResolutionOptions();

        public void AddEntityToAcquire(FileIteration entity)
        {
            EntitiesToAcquire.Add(entity);
        }

        public void AddFileToAcquire(FileIteration file, AcquisitionOption option)
        {
            EntitiesToAcquire.Add(file);
            EntityAcquisitionOptions[file] = option;
        }
    }
}
