// Stand-in for the PDM desktop client's document explorer part: the viewer tab of a file, where the user makes markups.
using System;
using System.Text;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class FileViewMarkupControl : TabPageControl
    {
        public delegate void MarkupFileCreated(FileVersion markupFile);

        public delegate void UpdateViewHandler(FileVersion fileVersion);

        private readonly Label m_fileLabel = new Label();
        private readonly Button m_markupButton = new Button();

        /// <summary>Told when the visualization of a file changed.</summary>
        public UpdateViewHandler OnUpdateView;

        public FileViewMarkupControl()
        {
            m_fileLabel.Dock = DockStyle.Fill;
            m_markupButton.Dock = DockStyle.Bottom;
            m_markupButton.Text = "Markup";
            m_markupButton.Click += delegate { if (FileVersion != null) { CreateMarkup(); } };
            Controls.Add(m_fileLabel);
            Controls.Add(m_markupButton);
        }

        public event MarkupFileCreated OnMarkupFileCreated;

        public override string Label
        {
            get { return "View"; }
        }

        /// <summary>The folder markups go into; the file's own folder when null.</summary>
        public Folder MarkupFolder { get; set; }

        public FileVersion FileVersion { get; private set; }

        public void ShowFile(FileVersion fileVersion)
        {
            FileVersion = fileVersion;
            m_fileLabel.Text = fileVersion == null ? string.Empty : fileVersion.Name + " (" + fileVersion.VersionNumber + ")";
        }

        /// <summary>Adds a markup file of the shown file to the server and tells the listeners.</summary>
        public FileVersion CreateMarkup()
        {
            var connection = ConnectionManager.Instance.Connection;
            var store = connection.WebServiceManager.Store;
            long folderId = MarkupFolder != null ? MarkupFolder.Id : FileVersion.FolderId;
            string name = System.IO.Path.GetFileNameWithoutExtension(FileVersion.Name) + "-markup-" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".dwf";
            var source = store.GetFile(FileVersion.VersionId);
            var markup = store.AddFile(folderId, name, "Markup of " + FileVersion.Name, DateTime.Now, null, source.FileClass, false,
                                       Encoding.UTF8.GetBytes("Markup of " + FileVersion.Name + " version " + FileVersion.VersionNumber));
            FileVersion markupVersion = new FileVersion(store, markup);
            MarkupFileCreated handler = OnMarkupFileCreated;
            if (handler != null)
            {
                handler(markupVersion);
            }
            if (OnUpdateView != null)
            {
                OnUpdateView(FileVersion);
            }
            return markupVersion;
        }
    }
}
