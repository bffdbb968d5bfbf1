/*
 * A marquee progress box with no control box. The Stop link raises eStopValidationBtnClicked with
 * the text "Stop"; ending the validation and closing the form are left to the subscriber.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ExportModule.Forms
{
    /// <summary>
    /// Shown while the mailboxes of the CSV file are validated
    /// </summary>
    public class ProgressView : Form
    {
        public delegate void StopValidationBtnClicked(string p_strMessage);
        public event StopValidationBtnClicked eStopValidationBtnClicked;

        private Label sysLblProgress;
        private ProgressBar sysProgressBar;
        public LinkLabel sysLnkStop;

        public ProgressView()
        {
            InitializeComponent();
        }

        private void sysLnkStop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no subscriber, clicking Stop does nothing.
            if (eStopValidationBtnClicked != null)
                eStopValidationBtnClicked("Stop");
        }

        private void InitializeComponent()
        {
            this.sysLblProgress = new Label();
            this.sysProgressBar = new ProgressBar();
            this.sysLnkStop = new LinkLabel();
            this.SuspendLayout();
            this.sysLblProgress.AutoSize = true;
            this.sysLblProgress.Location = new Point(12, 12);
            this.sysLblProgress.Name = "sysLblProgress";
            this.sysLblProgress.Text = "Validating mailboxes, please wait...";
            this.sysProgressBar.Location = new Point(12, 36);
            this.sysProgressBar.Name = "sysProgressBar";
            this.sysProgressBar.Size = new Size(300, 18);
            this.sysProgressBar.Style = ProgressBarStyle.Marquee;
            this.sysLnkStop.AutoSize = true;
            this.sysLnkStop.Location = new Point(276, 62);
            this.sysLnkStop.Name = "sysLnkStop";
            this.sysLnkStop.Text = "Stop";
            this.sysLnkStop.LinkClicked += new LinkLabelLinkClickedEventHandler(this.sysLnkStop_LinkClicked);
            this.ClientSize = new Size(326, 86);
            this.Controls.Add(this.sysLblProgress);
            this.Controls.Add(this.sysProgressBar);
            this.Controls.Add(this.sysLnkStop);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProgressView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export Module";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
