/*
 * Holds what the add-related-files dialog reads and what it writes back. The constructor wraps the
 * one selected file version as the starting set and keeps the caller's list of versions already
 * added. After OK, the dialog stores the versions the user chose in NewAddedFileVersions.
 * GetLatest and ReleasedBiased are fixed values that the form copies onto its relationship
 * gatherer. All three XML serialization members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using Connectivity.Common;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class AddRelatedFilesDataModel : IDataModel, System.Xml.Serialization.IXmlSerializable
    {
        public bool GetLatest
        {
            get
            {
                return true;
            }
        }
        public bool ReleasedBiased
        {
            get
            {
                return false;
            }
        }
        public List<FileVersion> InitFileVersions
        {
            get;
            private set;
        }
        public List<FileVersion> AlreadyAddedFileVersions
        {
            get;
            private set;
        }
        public List<FileVersion> NewAddedFileVersions
        {
            get;
            set;
        }
        public RelationshipConfiguration RelationshipConfiguration
        {
            get;
            private set;
        }

        public AddRelatedFilesDataModel(FileVersion selectedFileVersion, List<FileVersion> addedFileVersions)
        {
            InitFileVersions = new List<FileVersion>();
            InitFileVersions.Add(selectedFileVersion);
            // The caller's list is stored by reference, so the form and its customizer read the
            // same list instance the caller holds.
            AlreadyAddedFileVersions = addedFileVersions;
            // The default configuration shows dependencies across all levels as a tree, and the
            // form passes it into the stored-options lookup for the grid.
            RelationshipConfiguration = new RelationshipConfiguration(RelationshipOptions.DependencyAllLevelsTreeView);
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
