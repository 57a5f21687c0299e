// Stand-in for the PDM desktop client's common controls: a progress dialog that runs a background job while it is shown and closes when the job ends.
using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class CommonProgressDlg : Form, ICommonProgressReporter
    {
        private readonly BackgroundWorker m_worker = new BackgroundWorker();
        private readonly Label m_message = new Label();
        private readonly ProgressBar m_progress = new ProgressBar();
        private readonly Button m_cancel = new Button();

        public CommonProgressDlg(string title, string message1, string message2, string message3, bool showProgress)
        {
            Text = title;
            m_message.Dock = DockStyle.Fill;
            m_message.Text = string.Join(" ", new[] { message1, message2, message3 }).Trim();
            m_progress.Dock = DockStyle.Bottom;
            m_progress.Visible = showProgress;
            m_cancel.Text = "Cancel";
            m_cancel.Dock = DockStyle.Bottom;
            m_cancel.Click += delegate { m_worker.CancelAsync(); };
            Controls.Add(m_message);
            Controls.Add(m_progress);
            Controls.Add(m_cancel);
            Height = 150;
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;
            m_worker.ProgressChanged += (sender, e) => { m_progress.Value = e.ProgressPercentage; if (e.UserState != null) m_message.Text = (string)e.UserState; };
            m_worker.RunWorkerCompleted += delegate { Close(); };
            Shown += delegate { m_worker.RunWorkerAsync(Argument); };
        }

        public event DoWorkEventHandler DoWork
        {
            add { m_worker.DoWork += value; }
            remove { m_worker.DoWork -= value; }
        }

        public event RunWorkerCompletedEventHandler RunWorkerCompleted
        {
            add { m_worker.RunWorkerCompleted += value; }
            remove { m_worker.RunWorkerCompleted -= value; }
        }

        /// <summary>What the job gets as its argument.</summary>
        public object Argument { get; set; }

        public bool AllowCancel
        {
            get { return m_cancel.Visible; }
            set { m_cancel.Visible = value; }
        }

        public void ReportProgress(int percent, string message)
        {
            m_worker.ReportProgress(percent, message);
        }
    }
}
