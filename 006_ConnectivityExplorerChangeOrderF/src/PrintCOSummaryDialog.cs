/*
 * Lets the user pick which sections a change-order summary report includes, and a report title,
 * and remembers those choices between sessions in an XML file. On construction the dialog
 * deserializes the saved PrintCOSummary and copies it into the controls. On Done it copies the
 * controls back into the same object and serializes it over the file. Callers read the chosen
 * settings through Summary after the dialog closes. Both directions go through the one
 * m_printCOSummary instance, so the load in the constructor must run before any save or any read
 * of Summary.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.ChangeOrderFW
{
	// A dialog used to specify the parameters for Print COSummary report.
	public partial class PrintCOSummaryDialog : ExplorerDialog
	{
         private System.Windows.Forms.Label label1;
         private System.Windows.Forms.GroupBox groupBox1;
         private System.Windows.Forms.Button m_doneBtn;
         private System.Windows.Forms.Button m_cancelBtn;
         private System.Windows.Forms.Button m_helpBtn;
         private TextBox m_NameTextEdit;
         private CheckBox m_useAsDefaultChkBox;
         private CheckBox m_propertyListChkBox;
         private CheckBox m_commentsListChkBox;
         private CheckBox m_attachedFileListChkBox;
         private CheckBox m_associatedRecordslstChkBox;
         private CheckBox m_routingListChkBox;

        /// <summary>
        /// Shared settings object: filled by LoadXml, or a fresh default when loading fails, then
        /// overwritten from the controls by SavePrintCOPreferences and handed out by Summary.
        /// </summary>
        PrintCOSummary m_printCOSummary;
        private ChangeOrder m_changeOrder;
       
		public PrintCOSummaryDialog(ChangeOrder co) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // LoadXml catches its own file and format errors, so this catch only sees failures
            // from copying the loaded values into the controls.
            try
            {
                // load the settings.
                this.LoadXml();
            }
            catch (Exception)
            {
                //no persistence info
            }
            m_changeOrder = co;
        }
        /// <summary>
        /// The sections chosen, read by the print after the dialog closed with OK.
        /// </summary>
        public PrintCOSummary Summary
        {
            // After a failed load this is a default instance, with every section unchecked and an
            // empty title, until Done copies the control values into it.
            get { return m_printCOSummary; }
        }

        #region Member functions
        // Event handlers for control events.
        private void m_doneBtn_Click(object sender, System.EventArgs e)
        {
            // The wait cursor stays on through the save and the close, and is restored when the
            // using block ends.
            using (new CurrentCursorChanger(System.Windows.Forms.Cursors.WaitCursor))
            {
                // Errors reach this catch only when copying the control values fails, because
                // SaveXml reports its own file errors; in either case the dialog still closes in
                // finally.
                try
                {
                    // Get the settings.
                    this.SaveXml();

                }
                catch (Exception ex)
                {
                    Library.ShowError(ex, null);
                }
                finally
                {
                    // Done with the dialog. Close it.
                    this.Close();
                }
            }
        }

        private void m_cancelBtn_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void m_helpBtn_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// The controls are copied into m_printCOSummary before the file is touched, so Summary
        /// reflects the user's choices even when writing the file fails.
        /// </summary>
        private void SaveXml()
        {
            //save the flags:
            this.SavePrintCOPreferences();

            Stream stream = null;
            try
            {

                // File.Create truncates any existing file, and passing true creates the History
                // folder on the first save.
                using (stream = File.Create(GetPersistentPrintCOSummaryName(true)))
                {
                    XmlSerializer Serializer = new XmlSerializer(typeof(PrintCOSummary));
                    Serializer.Serialize(stream, m_printCOSummary);
                }
            }
            catch (Exception ex)
            {
                // A write failure is shown to the user but not rethrown, so the Done handler goes
                // on to close the dialog normally.
                Library.ShowError(ex, null);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Reads the saved settings and pushes them into the controls. Any failure replaces the
        /// settings with a default PrintCOSummary, including a missing file or a missing History
        /// folder, since nothing is created on this path.
        /// </summary>
        private void LoadXml()
        {
            Stream stream = null;
            try
            {

                using (stream = File.Open(GetPersistentPrintCOSummaryName(false), FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer Serializer = new XmlSerializer(typeof(PrintCOSummary));
                    m_printCOSummary = Serializer.Deserialize(stream) as PrintCOSummary;
                }

            }
            catch (Exception)
            {
                // something wrong with the file format - reinitialize it
                m_printCOSummary = new PrintCOSummary();
                // Returning here skips ApplyPrintCOSummaryPreferences, so the controls keep the
                // values set by InitializeComponent rather than the default object's values.
                return;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            // Runs only after a successful read and sits outside the try, so an exception here
            // propagates to the constructor's catch.
            this.ApplyPrintCOSummaryPreferences();
        }

        private static string GetPersistentPrintCOSummaryName(bool createDirectoryIfNecessary)
        {
            // Example: if the preference location is <root>, the settings file is
            // <root>\History\PrintCOSummary.xml.
            return GetPersistentStorageRoot(EPreferenceLocationType.AppVolatile, createDirectoryIfNecessary) + @"\PrintCOSummary.xml";
        }

        /// <summary>
        /// Appends the History subfolder to the application's volatile preference location. The
        /// folder is created only when asked, which the save path does and the load path does not.
        /// </summary>
        private static string GetPersistentStorageRoot(EPreferenceLocationType type, bool createDirectoryIfNecessary)
        {
            string path = ExplorerApp.Application.GetPreferenceLocation(type);
            path += @"\History";

            if (createDirectoryIfNecessary)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }

            return path;
        }
        /// <summary>
        /// Save the COSummary properties.
        /// </summary>
        private void SavePrintCOPreferences()
        {
            // report title
            this.m_printCOSummary.ReportTitleTextEdit = this.m_NameTextEdit.Text;

            // use as default
            this.m_printCOSummary.UseAsDefaultIsChecked = this.m_useAsDefaultChkBox.Checked;

            // associated records.
            this.m_printCOSummary.AssociatedRecordsListIsChecked = this.m_associatedRecordslstChkBox.Checked;

            // properties
            this.m_printCOSummary.PropertyListIsChecked = this.m_propertyListChkBox.Checked;

            // comments
            this.m_printCOSummary.CommentsListIsChecked = this.m_commentsListChkBox.Checked;

            // attached files
            this.m_printCOSummary.AttachfileListIsChecked = this.m_attachedFileListChkBox.Checked;

            // routing list 
            this.m_printCOSummary.RoutingListIsChecked = this.m_routingListChkBox.Checked;

        }


        /// <summary>
        /// Set the COSummary properties on the dialog.
        /// </summary>
        private void ApplyPrintCOSummaryPreferences()
        {
            // The title is restored only when use-as-default was ticked at the last save;
            // otherwise the field starts empty, while the section checkboxes are still restored.
            if (!m_printCOSummary.UseAsDefaultIsChecked)
            {
                this.m_NameTextEdit.Text = string.Empty;
            }
            else
            {
                this.m_NameTextEdit.Text = m_printCOSummary.ReportTitleTextEdit;
            }

            // use as default.
            this.m_useAsDefaultChkBox.Checked = this.m_printCOSummary.UseAsDefaultIsChecked;

            // associated records
            this.m_associatedRecordslstChkBox.Checked = this.m_printCOSummary.AssociatedRecordsListIsChecked;

            // property list
            this.m_propertyListChkBox.Checked = this.m_printCOSummary.PropertyListIsChecked;

            // comments.
            this.m_commentsListChkBox.Checked = this.m_printCOSummary.CommentsListIsChecked;

            // attached files.
            this.m_attachedFileListChkBox.Checked = this.m_printCOSummary.AttachfileListIsChecked;

            // routing list.
            this.m_routingListChkBox.Checked = this.m_printCOSummary.RoutingListIsChecked;

        }


        #endregion
	}

    // Represents PrintCOSummary    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("PrintCOSummary", Namespace = "http://schemas.autodesk.com/msd/plm/PrintCOSummary/2005-09-29")]
    public class PrintCOSummary
    {

        /// <remarks/>
        private string m_reportTitleTextEdit = string.Empty;

        /// <remarks/>
        private bool m_useAsDefaultIsChecked;

        /// <remarks/>
        private bool m_associatedRecordsListIsChecked;

        /// <remarks/>
        private bool m_propertyListIsChecked;

        /// <remarks/>
        private bool m_commentsListIsChecked;

        /// <remarks/>
        private bool m_attachfileListIsChecked;

        /// <remarks/>
        private bool m_routingListIsChecked;

        /// <summary>
        /// XmlSerializer writes and reads each public read/write property of this class as an
        /// element. Renaming a property makes the value stored in an existing file be skipped, and
        /// the property keeps its default: an empty string here, false for the flags.
        /// </summary>
        public string ReportTitleTextEdit
        {
            get
            {
                return this.m_reportTitleTextEdit;
            }
            set
            {
                this.m_reportTitleTextEdit = value;
            }
        }

        public bool UseAsDefaultIsChecked
        {
            get
            {
                return this.m_useAsDefaultIsChecked;
            }
            set
            {
                this.m_useAsDefaultIsChecked = value;
            }
        }

        /// <remarks/>
        public bool PropertyListIsChecked
        {
            get
            {
                return this.m_propertyListIsChecked;
            }
            set
            {
                this.m_propertyListIsChecked = value;
            }
        }

        /// <remarks/>
        public bool AssociatedRecordsListIsChecked
        {
            get
            {
                return this.m_associatedRecordsListIsChecked;
            }
            set
            {
                this.m_associatedRecordsListIsChecked = value;
            }
        }

        /// <remarks/>
        public bool CommentsListIsChecked
        {
            get
            {
                return this.m_commentsListIsChecked;
            }
            set
            {
                this.m_commentsListIsChecked = value;
            }
        }

        /// <remarks/>
        public bool AttachfileListIsChecked
        {
            get
            {
                return this.m_attachfileListIsChecked;
            }
            set
            {
                this.m_attachfileListIsChecked = value;
            }
        }
        /// <remarks/>
        public bool RoutingListIsChecked
        {
            get
            {
                return this.m_routingListIsChecked;
            }
            set
            {
                this.m_routingListIsChecked = value;
            }
        }
        
    }
}
