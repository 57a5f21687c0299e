/*
 * Lets the user pick an ICT-category numbering scheme and asks the change order service for a
 * change order number for it. The combo box is filled once in the constructor from the default
 * numbering scheme context for this dialog type. OK requests the number for the selected scheme's
 * SchemeID and sets DialogResult to OK only when that call returns, so ChangeOrderNumber stays
 * null otherwise. On failure it shows an error and sets no DialogResult, so a modal dialog stays
 * open.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Foundation.ExtensionMethods;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Request.Foundation.Numbering;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class NumberingSchemesListDialog : ExplorerDialog
    {
        private System.Windows.Forms.ComboBox m_schemesComboBox;
        private System.Windows.Forms.Button m_okBtn;
        private System.Windows.Forms.Button m_cancelBtn;
        /// <summary>
        /// Stays null until the service call in m_okBtn_Click returns.
        /// </summary>
        private string m_strCONumber;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private Label label1;
        private Button m_helpBtn;

		public NumberingSchemesListDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //populate the schemes
            PopulateSchemes();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void PopulateSchemes()
        {
            // The context is looked up by this dialog's runtime type, and its scheme list is bound
            // directly as the data source.
            NumberSchemeContext context = NumberSchemeContextManager.Instance.GetDefaultContext(this.GetType());
            List<INumberingScheme> schemes = context.GetSchemes(SchemeCategory.ICT);
            m_schemesComboBox.DataSource = schemes;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberingSchemesListDialog));
            this.m_schemesComboBox = new System.Windows.Forms.ComboBox();
            this.m_okBtn = new System.Windows.Forms.Button();
            this.m_cancelBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_schemesComboBox
            // 
            this.m_schemesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_schemesComboBox, "m_schemesComboBox");
            this.m_schemesComboBox.Name = "m_schemesComboBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_schemesComboBox, ((bool)(resources.GetObject("m_schemesComboBox.ShowHelp"))));
            // 
            // m_okBtn
            // 
            resources.ApplyResources(this.m_okBtn, "m_okBtn");
            this.m_okBtn.Name = "m_okBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_okBtn, ((bool)(resources.GetObject("m_okBtn.ShowHelp"))));
            this.m_okBtn.Click += new System.EventHandler(this.m_okBtn_Click);
            // 
            // m_cancelBtn
            // 
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // NumberingSchemesListDialog
            // 
            this.AcceptButton = this.m_okBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_okBtn);
            this.Controls.Add(this.m_schemesComboBox);
            this.HelpKeyword = "ID_numberingschemes.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "NumberingSchemesListDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);

		}
		#endregion

        private void m_cancelBtn_Click(object sender, System.EventArgs e)
        {
            // Setting Cancel closes a modal dialog; the button's designer DialogResult is also
            // Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private void m_okBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The as-cast gives null for a selected item that is not a NumberingScheme; an
                // exception from the service call lands in the catch below.
                NumberingScheme selectedScheme = m_schemesComboBox.SelectedItem as NumberingScheme;
                m_strCONumber = ChangeOrderMgr.Instance.GetChangeOrderNumberBySchemeId(selectedScheme.SchemeID);
                this.DialogResult = DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                // A specific resource message is shown only when the error code parses as a
                // non-negative number equal to 1640; any other code, or one that does not parse,
                // shows the exception itself.
                bool bValidNumber = IsValidNumber(Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex));
                if (bValidNumber == true)
                {
                    int iAppErrorNumber = System.Convert.ToInt32(Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex));
                    if (iAppErrorNumber == 1640)
                    {
                        string strMessage = Resource.IDS_NUMBERINGSCHEME_CREATIONFAILED;
                        string strCaption = Resource.IDS_CHANGEORDER_CREATE_FAILED;
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(strMessage, strCaption);
                    }
                    else
                    {
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                    }
                }
                else
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
            }
        }

        private void m_helpBtn_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// True when the code converts to a non-negative Int64; a format or overflow failure, or a
        /// value below 0, gives false. For example "42" is true, "-3" and "abc" are false, and a
        /// null string converts to 0 and is true.
        /// </summary>
        private bool IsValidNumber(string errorCode)
        {
            long iToInt64Value = -1;
            try
            {
                iToInt64Value = System.Convert.ToInt64(errorCode);
            }
            catch
            {
                return false;
            }
            if (iToInt64Value < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Meaningful only after the dialog returned OK.
        /// </summary>
        public string ChangeOrderNumber
        {
            get
            {
                return m_strCONumber;
            }
        }
    }
}
