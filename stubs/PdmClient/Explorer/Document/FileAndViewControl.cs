// Stand-in for the PDM desktop client's document explorer part: the attached-file list beside the viewer tabs of the selected file.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    public class FileAndViewControl : UserControl
    {
        private readonly FileAttachmentControl m_fileAttachmentControl = new FileAttachmentControl();
        private readonly TabControl m_tabs = new TabControl();
        private readonly List<TabPageControl> m_tabPageControls = new List<TabPageControl>();

        public FileAndViewControl()
        {
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            m_fileAttachmentControl.Dock = DockStyle.Fill;
            m_tabs.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(m_fileAttachmentControl);
            split.Panel2.Controls.Add(m_tabs);
            Controls.Add(split);
            m_fileAttachmentControl.SelectedFilesChanged += delegate { ShowSelectedFile(); };
        }

        public event EventHandler<TabPageControlCreatedEventAgrs> OnTabPageControlCreated;

        public FileAttachmentControl FileAttachmentControl
        {
            get { return m_fileAttachmentControl; }
        }

        /// <summary>Whether the viewer tabs were set up; the tabs here are set up once, so nothing is kept.</summary>
        public void SetInitialed(bool initialed)
        {
        }

        /// <summary>Adds a viewer tab and tells the listeners, so they can wire it.</summary>
        public void AddTabPageControl(TabPageControl tabPageControl)
        {
            TabPage page = new TabPage(tabPageControl.Label);
            tabPageControl.Dock = DockStyle.Fill;
            page.Controls.Add(tabPageControl);
            m_tabs.TabPages.Add(page);
            m_tabPageControls.Add(tabPageControl);
            EventHandler<TabPageControlCreatedEventAgrs> handler = OnTabPageControlCreated;
            if (handler != null)
            {
                handler(this, new TabPageControlCreatedEventAgrs(tabPageControl));
            }
        }

        /// <summary>Shows the first selected file in every viewer tab that shows files.</summary>
        public void ShowSelectedFile()
        {
            object selected = m_fileAttachmentControl.SelectionSet.Objects.Count > 0 ? m_fileAttachmentControl.SelectionSet.Objects[0] : null;
            FileVersionExplorerObject fileObject = selected as FileVersionExplorerObject;
            foreach (TabPageControl tabPageControl in m_tabPageControls)
            {
                if (tabPageControl is FileViewMarkupControl)
                {
                    ((FileViewMarkupControl)tabPageControl).ShowFile(fileObject != null ? fileObject.FileVersion : null);
                }
                IViewFileHandler viewer = tabPageControl as IViewFileHandler;
                if (viewer != null && fileObject != null && viewer.Visible(fileObject))
                {
                    viewer.ViewFile(fileObject);
                }
            }
        }
    }
}
