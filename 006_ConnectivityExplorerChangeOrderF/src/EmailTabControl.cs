/*
 * Lets the user write an optional email notification for a change-order action: recipients,
 * subject and body. The constructor asks the change-order service whether email notification is
 * enabled and disables the editors when it is not. A caller fills in the default subject and body
 * with SetChangeOrderInformation, can append text with AddCommentToEmail, and reads the finished
 * message from MessageEmail, which is null unless validation passes. Each edit to the recipients
 * or subject revalidates and raises OnTabDataChanged with the result. The Enter, Leave and Load
 * handlers swap a grey placeholder in and out of the recipients box without letting it count as
 * real input.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using ADMFrame= Autodesk.DataManagement.Client.Framework;
using ACWS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class EmailTabControl : UserControl
    {
        /// <summary>
        /// Trimmed recipients text as typed by the user, separated by ';'; it stays empty while the
        /// placeholder is shown, because placeholder writes are blocked by
        /// m_lockEmailToTextChanged.
        /// </summary>
        private string m_emailToText = string.Empty;
        private string m_defaultEmailBody = string.Empty;
        /// <summary>
        /// One message object is kept and updated in place by validation, SetChangeOrderInformation
        /// and the MessageEmail getter, so every caller gets the same instance.
        /// </summary>
        private MessageEmail m_messageMail = new MessageEmail(new string[0], string.Empty, string.Empty);
        /// <summary>
        /// Set only while the Leave handler writes the placeholder, so EditValueChanged does not
        /// copy the placeholder into m_emailToText.
        /// </summary>
        private bool m_lockEmailToTextChanged;
        /// <summary>
        /// True after the first appended comment, so only the first one gets the
        /// Resource.emailComment prefix.
        /// </summary>
        private bool m_alreadyAddComment;
        /// <summary>
        /// Chooses the placeholder text and decides, in MessageEmail, whether a message with no
        /// recipients is still returned.
        /// </summary>
        private bool m_isNewComment;

        /// <summary>
        /// Raised after each recipients or subject edit; the args carry the result of
        /// IsTabDataValid.
        /// </summary>
        public event EventHandler<TabDataChangedEventArgs> OnTabDataChanged;

        public EmailTabControl()
        {
            InitializeComponent();

            // Skips the service call in the designer, where no connection exists.
            if (this.DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            try
            {
                SupportEmailNotification = COServices.Instance.CheckMessageEmailEnabled(ConnectionManager.Instance.Connection);
            }
            catch (Exception ex)
            {
                // A failed check is shown to the user and treated as notification being off, so
                // the control still opens with its editors disabled.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                SupportEmailNotification = false;
            }

            InitializeUI();
        }

        public bool SupportEmailNotification
        {
            get;
            private set;
        }

        public MessageEmail MessageEmail
        {
            get
            {
                // Validation runs again here, so error markers and recipient colouring are
                // refreshed whenever the message is read.
                if (SupportEmailNotification && IsTabDataValid())
                {
                    m_messageMail.Subject = m_subjectTextBox.Text.Trim();
                    m_messageMail.Body = m_emailBodyTextBox.Text;

                    if (!string.IsNullOrEmpty(m_emailToText))
                        m_messageMail.Recipients = m_emailToText.Split(';');
                    else
                        m_messageMail.Recipients = new string[0];

                    // For a transition an empty-recipient message is still returned; for a new
                    // comment null is returned unless recipients were typed.
                    if (!m_isNewComment)
                        return m_messageMail;
                    else
                        if (!string.IsNullOrEmpty(m_emailToText))
                        return m_messageMail;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns true when notification is off or no recipients are entered; otherwise every
        /// non-blank address must pass both the character and format checks and the trimmed subject
        /// must be non-empty. As side effects it sets the error markers, the recipients text colour
        /// and m_messageMail.Recipients.
        /// </summary>
        public bool IsTabDataValid()
        {
            bool result = false;

            if (!SupportEmailNotification)
            {
                result = true;
            }
            else
            {
                // Old markers are cleared first so that an error fixed by the user does not stay
                // visible.
                m_errorProvider.SetError(m_emailToTextEdit, string.Empty);
                m_errorProvider.SetError(m_subjectTextBox, string.Empty);

                if (!string.IsNullOrEmpty(m_emailToText))
                {
                    bool validateEmailAddressPassed = true;

                    string[] emailAddresses = m_emailToText.Split(';');

                    foreach (string emailAddress in emailAddresses)
                    {
                        string curEmailAddress = emailAddress.Trim();

                        if (!string.IsNullOrEmpty(curEmailAddress))
                        {
                            bool invalidChars = ContainsInvalidChars(curEmailAddress);

                            if (invalidChars)
                            {
                                string errMsg = string.Format(Resource.invalidEmailCharsError, 
                                    Resource.invalidEmailChars);

                                m_errorProvider.SetError(m_emailToTextEdit, errMsg);

                                validateEmailAddressPassed = false;
                            }
                            else
                            {
                                string emailPattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
                                Match match = Regex.Match(curEmailAddress, emailPattern);
                                bool isValid = match != null && string.Compare(match.Value, curEmailAddress, true) == 0;

                                if (!isValid)
                                {
                                    m_errorProvider.SetError(m_emailToTextEdit, Resource.invalidEmailFormatError);

                                    validateEmailAddressPassed = false;
                                }
                                else
                                {
                                    m_errorProvider.SetError(m_emailToTextEdit, string.Empty);
                                }
                            }
                        }
                    }
                    
                    if (validateEmailAddressPassed)
                    {
                        m_messageMail.Recipients = emailAddresses;
                        m_emailToTextEdit.ForeColor = SystemColors.WindowText;
                    }

                    bool validateEmailSubject = !string.IsNullOrEmpty(m_subjectTextBox.Text.Trim());

                    if (validateEmailSubject)
                    {
                        m_errorProvider.SetError(m_subjectTextBox, string.Empty);
                    }
                    else
                    {
                        m_errorProvider.SetError(m_subjectTextBox, Resource.emptyEmailSubject);
                    }
                     
                    result = validateEmailAddressPassed && validateEmailSubject;
                }
                else
                {
                    // With no recipients the grey placeholder colour is used and the tab is valid,
                    // as sending email is optional.
                    m_emailToTextEdit.ForeColor = SystemColors.GrayText;
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Appends the comment as a new line after the current body; the first call prefixes it
        /// with Resource.emailComment and later calls add it bare. Empty comments are ignored.
        /// </summary>
        public void AddCommentToEmail(string comment)
        {
            if (m_messageMail != null && !string.IsNullOrEmpty(comment))
            {
                if (!m_alreadyAddComment)
                    comment = Resource.emailComment + " " + comment;

                StringBuilder sb = new StringBuilder();

                sb.AppendLine(m_emailBodyTextBox.Text);
                sb.AppendLine(comment);

                m_emailBodyTextBox.Text = sb.ToString();

                m_alreadyAddComment = true;
            }
        }

        /// <summary>
        /// Loads the service's default subject and body for the change order. When the service
        /// returns no subject, a resource text is chosen by isNewComment. Does nothing when
        /// notification is off.
        /// </summary>
        public void SetChangeOrderInformation(long coId, string coNumber, string stateName, bool isNewComment)
        {
            if (!SupportEmailNotification)
                return;

            try
            {
                m_isNewComment = isNewComment;

                EmailMsg emailMsg = COServices.Instance.GetDefaultForumMessageEmailMessage(ConnectionManager.Instance.Connection, 
                    coId, coNumber, stateName, isNewComment);

                if (emailMsg != null && !string.IsNullOrWhiteSpace(emailMsg.Subject))
                    m_subjectTextBox.Text = emailMsg.Subject;
                else if (isNewComment)
                    m_subjectTextBox.Text = Resource.emailSubjectComment;
                else
                    m_subjectTextBox.Text = Resource.emailSubjectTransition;

                // A missing message or body becomes an empty body; the result is kept in
                // m_defaultEmailBody.
                m_defaultEmailBody = (emailMsg == null || emailMsg.Body == null) ? string.Empty :
                    emailMsg.Body;

                m_emailBodyTextBox.Text = m_defaultEmailBody;

                m_messageMail.Subject = m_subjectTextBox.Text;
            }
            catch (Exception ex)
            { // the web service service might be down, we don't want to stop the user to do the COs
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        private void InitializeUI()
        {
            if (!SupportEmailNotification)
            {
                m_emailToTextEdit.Text = string.Empty;
                m_emailToTextEdit.Enabled = false;
                m_subjectTextBox.Enabled = false;
                m_subjectTextBox.Text = string.Empty;
                m_emailBodyTextBox.Text = string.Empty;
                m_emailBodyTextBox.Enabled = false;
            }
        }

        private void m_emailToTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (m_lockEmailToTextChanged)
                return;

            // EditValue is read as a string; a non-string value becomes null, which counts as no
            // recipients.
            m_emailToText = m_emailToTextEdit.EditValue as string;

            if (!string.IsNullOrEmpty(m_emailToText))
                m_emailToText = m_emailToText.Trim();

            RaiseTabDataChangedEvent();
        }

        private bool ContainsInvalidChars(string emailAddress)
        {
            char[] invalidEmailChars = Resource.invalidEmailChars.ToCharArray();

            int index = emailAddress.IndexOfAny(invalidEmailChars);

            return index != -1;
        }

        /// <summary>
        /// On focus, the normal colour comes back only when no error is marked, and the placeholder
        /// is cleared when no real recipients were entered.
        /// </summary>
        private void m_emailToTextEdit_Enter(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_errorProvider.GetError(m_emailToTextEdit)))
            {
                m_emailToTextEdit.ForeColor = SystemColors.WindowText;
            }

            if (string.IsNullOrEmpty(m_emailToText))
            {
                m_emailToTextEdit.Text = string.Empty;
            }
        }

        /// <summary>
        /// On leaving an empty box, the grey placeholder is written under the lock; a box with
        /// recipients and no error gets the normal colour.
        /// </summary>
        private void m_emailToTextEdit_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_emailToText))
            {
                m_emailToTextEdit.ForeColor = SystemColors.GrayText;

                m_lockEmailToTextChanged = true;

                string defaultText = m_isNewComment ? Resource.emailToCommentDefaultText :
                    Resource.emailToResponseDefaultText;

                m_emailToTextEdit.Text = defaultText;

                m_lockEmailToTextChanged = false;
            }
            else if (string.IsNullOrEmpty(m_errorProvider.GetError(m_emailToTextEdit)))
            {
                m_emailToTextEdit.ForeColor = SystemColors.WindowText;
            }
        }

        private void m_subjectTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseTabDataChangedEvent();
        }

        private void RaiseTabDataChangedEvent()
        {
            bool result = IsTabDataValid();

            // The delegate is copied to a local so that a handler removed after the null check is
            // not invoked as null.
            EventHandler<TabDataChangedEventArgs> tabDataChanged =
                OnTabDataChanged;

            if (tabDataChanged != null)
            {
                tabDataChanged(this, new TabDataChangedEventArgs(result));
            }
        }

        private void EmailTabControl_Load(object sender, EventArgs e)
        {
            // Runs the Leave logic once so the placeholder is shown before the user first focuses
            // the box.
            m_emailToTextEdit_Leave(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Carries the validation result to OnTabDataChanged handlers.
    /// </summary>
    public class TabDataChangedEventArgs : EventArgs
    {
        public TabDataChangedEventArgs(bool validationResult)
        {
            this.ValidationResult = validationResult;
        }

        public bool ValidationResult
        {
            get;
            private set;
        }
    }
}
