// Stand-in for the 3D CAD program's API: a document held in memory, written to its file as XML.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Inventor
{
    public class Document : _Document
    {
        internal const string UserDefinedPropertiesId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        private readonly string _newName;
        private string _fullFileName = string.Empty;

        internal Document(Application application, DocumentTypeEnum documentType, string newName, string extension)
        {
            Application = application;
            DocumentType = documentType;
            _newName = newName;
            DefaultExtension = extension;
            FilePropertySets = new PropertySets();
            // Only a few of the program's standard properties are created in these sets; Design
            // Tracking Properties, for one, has many more there.
            var summary = FilePropertySets.Add("Summary Information", "SummaryInformation");
            foreach (var name in new[] { "Title", "Subject", "Author", "Keywords", "Comments" })
                summary.Add(string.Empty, name);
            var documentSummary = FilePropertySets.Add("Document Summary Information", "DocumentSummaryInformation");
            foreach (var name in new[] { "Category", "Manager", "Company" })
                documentSummary.Add(string.Empty, name);
            var tracking = FilePropertySets.Add("Design Tracking Properties", "DesignTracking");
            foreach (var name in new[] { "Part Number", "Description", "Designer", "Project" })
                tracking.Add(string.Empty, name);
            tracking.Add(DateTime.Now, "Creation Time");
            FilePropertySets.Add("User Defined Properties", UserDefinedPropertiesId);
        }

        public Application Application { get; }

        public DocumentTypeEnum DocumentType { get; }

        internal string DefaultExtension { get; }

        public string FullFileName
        {
            get => _fullFileName;
            set => _fullFileName = value ?? string.Empty;
        }

        public string DisplayName => string.IsNullOrEmpty(_fullFileName) ? _newName : Path.GetFileName(_fullFileName);

        public int FileSaveCounter { get; private set; }

        public string ModelStateName => string.Empty;

        public bool Visible { get; internal set; }

        public PropertySets FilePropertySets { get; }

        public DocumentInterests DocumentInterests { get; } = new DocumentInterests();

        public DocumentDescriptorsEnumerator ReferencedDocumentDescriptors { get; } = new DocumentDescriptorsEnumerator();

        public FileDescriptorsEnumerator ReferencedOLEFileDescriptors { get; } = new FileDescriptorsEnumerator();

        public SelectSet SelectSet { get; } = new SelectSet();

        public DocumentsEnumerator ReferencedDocuments =>
            new DocumentsEnumerator(ReferencedDocumentDescriptors.Select(d => d.Document).Where(d => d != null).Distinct());

        public DocumentsEnumerator ReferencingDocuments =>
            new DocumentsEnumerator(Application.Documents.Where(d => d != this && d.ReferencedDocumentDescriptors.Any(r => r.Document == this)));

        /// <summary>
        /// Nothing to recompute in memory.
        /// </summary>
        public void Update()
        {
        }

        /// <summary>
        /// Saves through the program, which raises the save events.
        /// </summary>
        public void Save() => Application.SaveDocument(this);

        public void SaveAs(string fileName, bool saveCopyAs)
        {
            Write(fileName);
            if (saveCopyAs) return;
            FullFileName = fileName;
            FileSaveCounter++;
            FilePropertySets.Dirty = false;
        }

        public void Close(bool SkipSave = false)
        {
            if (!SkipSave && FilePropertySets.Dirty && FileSaveCounter > 0) Save();
            Application.Documents.Remove(this);
        }

        internal void AddReference(Document document)
        {
            var descriptor = ReferencedDocumentDescriptors.Add(new DocumentDescriptor(this, document, document.FullFileName));
            OnReferenceAdded(descriptor);
            FilePropertySets.Dirty = true;
        }

        /// <summary>
        /// Lets assemblies and drawings make an occurrence or a view for each reference.
        /// </summary>
        internal virtual void OnReferenceAdded(DocumentDescriptor descriptor)
        {
        }

        private void Write(string fileName)
        {
            var root = new XElement("Document",
                new XAttribute("Type", DocumentType),
                new XAttribute("SaveCounter", FileSaveCounter + 1),
                FilePropertySets.Select(s => new XElement("PropertySet",
                    new XAttribute("Name", s.Name), new XAttribute("InternalName", s.InternalName),
                    s.Select(p => new XElement("Property",
                        new XAttribute("Name", p.Name),
                        new XAttribute("Type", Convert.GetTypeCode(p.Value)),
                        new XAttribute("Value", Convert.ToString(p.Value is DateTime d ? d.ToString("o") : p.Value, CultureInfo.InvariantCulture) ?? string.Empty),
                        p.Expression == null ? null : new XAttribute("Expression", p.Expression))))),
                DocumentInterests.Select(i => new XElement("Interest",
                    new XAttribute("ClientId", i.ClientId ?? string.Empty), new XAttribute("Name", i.Name ?? string.Empty), new XAttribute("Type", i.InterestType))),
                ReferencedDocumentDescriptors.Select(r => new XElement("Reference", r.FullDocumentName)),
                ReferencedOLEFileDescriptors.Select(o => new XElement("Linked", o)));
            var directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            root.Save(fileName);
        }

        internal void Read(string fileName)
        {
            var root = XElement.Load(fileName);
            foreach (var setElement in root.Elements("PropertySet"))
            {
                var internalName = (string)setElement.Attribute("InternalName");
                var set = FilePropertySets.FirstOrDefault(s => s.InternalName == internalName)
                          ?? FilePropertySets.Add((string)setElement.Attribute("Name"), internalName);
                foreach (var element in setElement.Elements("Property"))
                {
                    var typeCode = (TypeCode)Enum.Parse(typeof(TypeCode), (string)element.Attribute("Type"));
                    var text = (string)element.Attribute("Value");
                    object value = typeCode == TypeCode.Empty ? null
                        : typeCode == TypeCode.DateTime ? DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                        : Convert.ChangeType(text, typeCode, CultureInfo.InvariantCulture);
                    var name = (string)element.Attribute("Name");
                    var property = set.FirstOrDefault(p => p.Name == name) ?? set.Add(value, name);
                    property.Value = value;
                    property.Expression = (string)element.Attribute("Expression");
                }
            }
            foreach (var element in root.Elements("Interest"))
                DocumentInterests.Add((string)element.Attribute("ClientId"), (string)element.Attribute("Name"),
                    (DocumentInterestTypeEnum)Enum.Parse(typeof(DocumentInterestTypeEnum), (string)element.Attribute("Type")));
            foreach (var element in root.Elements("Reference"))
                OnReferenceAdded(ReferencedDocumentDescriptors.Add(new DocumentDescriptor(this, null, element.Value)));
            foreach (var element in root.Elements("Linked"))
                ReferencedOLEFileDescriptors.Add(element.Value);
            FullFileName = fileName;
            FileSaveCounter = (int)root.Attribute("SaveCounter");
            FilePropertySets.Dirty = false;
        }
    }
}
