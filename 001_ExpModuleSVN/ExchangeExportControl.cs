/*
 * Holds the account-validation control above a choice of where destination mailboxes come from,
 * and copies that choice and the CSV path into GeneralSettings as the user changes them. Init must
 * run after construction. It sends the embedded control's validation result to ExportOptionView's
 * handler, loads the saved path and choice, and applies them. The radio handler is where the
 * choice flags are written and where the CSV path box and Browse button are enabled or disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysTextBox;

namespace ExportModule
{
    /// <summary>
    /// LIVE EXCHANGE / Office 365 in folder-tree mode: the account (through UserValidationControl) and whether
    /// the destination mailboxes are entered on the next page or read from a CSV file
    /// </summary>
    public class ExchangeExportControl : UserControl
    {
        private ExportOptionView m_objExportOptionView;
        public UserValidationControl ctrlUserValidation;
        public RadioButton rdoBtnEnterMailbox;
        public Label lbl_MailboxExplanation;
        public RadioButton rdoBtnCsv;
        public SysTextBox sysTxtCsvPath;
        public SysButton sysBtnBrowseCsv;

        public ExchangeExportControl(Settings.ExportAs p_enumExportAs, ExportOptionView p_objExportOptionView)
        {
            m_objExportOptionView = p_objExportOptionView;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the choice held in GeneralSettings and hands the validation result to the export view
        /// </summary>
        public void Init()
        {
            // Forwards every validation result from the embedded control to the handler on
            // ExportOptionView.
            ctrlUserValidation.eEnableExportButon += new UserValidationControl.EnableExportButton(m_objExportOptionView.ctrlUserValidation_eEnableExportButon);
            // Assigning Text raises TextChanged, which writes the same path straight back to
            // GeneralSettings.
            sysTxtCsvPath.Text = Settings.GeneralSettings.m_strExchCSVFilePath;
            rdoBtnCsv.Checked = Settings.GeneralSettings.m_strExchUseCSV;
            rdoBtnEnterMailbox.Checked = !Settings.GeneralSettings.m_strExchUseCSV;
            // Called directly because setting Checked to the value a button already has raises no
            // CheckedChanged. Without this call the enabled state and the three flags could stay
            // out of step after loading.
            rdoBtn_CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stays in front of the option check boxes of the panel it is put on
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            BringToFront();
        }

        private void rdoBtn_CheckedChanged(object sender, EventArgs e)
        {
            Settings.GeneralSettings.m_strExchEnterMailbox = rdoBtnEnterMailbox.Checked;
            Settings.GeneralSettings.m_strExchUseCSV = rdoBtnCsv.Checked;
            Settings.Constant.m_IsCSVOptonSelected = rdoBtnCsv.Checked;
            // The path box and Browse are usable only while CSV is chosen. The stored path is kept
            // when they are disabled.
            sysTxtCsvPath.Enabled = sysBtnBrowseCsv.Enabled = rdoBtnCsv.Checked;
        }

        private void sysTxtCsvPath_TextChanged(object sender, EventArgs e)
        {
            Settings.GeneralSettings.m_strExchCSVFilePath = sysTxtCsvPath.Text;
        }

        private void sysBtnBrowseCsv_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog l_objFileDialog = new OpenFileDialog())
            {
                l_objFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                // Cancel leaves the path as it is. On OK, setting Text lets the TextChanged
                // handler store the new path.
                if (l_objFileDialog.ShowDialog(this) == DialogResult.OK)
                    sysTxtCsvPath.Text = l_objFileDialog.FileName;
            }
        }

        private void InitializeComponent()
        {
            this.ctrlUserValidation = new UserValidationControl();
            this.rdoBtnEnterMailbox = new RadioButton();
            this.lbl_MailboxExplanation = new Label();
            this.rdoBtnCsv = new RadioButton();
            this.sysTxtCsvPath = new SysTextBox();
            this.sysBtnBrowseCsv = new SysButton();
            this.SuspendLayout();
            this.ctrlUserValidation.Location = new Point(0, 0);
            this.rdoBtnEnterMailbox.AutoSize = true;
            this.rdoBtnEnterMailbox.Location = new Point(3, 98);
            this.rdoBtnEnterMailbox.Name = "rdoBtnEnterMailbox";
            this.rdoBtnEnterMailbox.Text = "Enter mailbox";
            this.rdoBtnEnterMailbox.CheckedChanged += new EventHandler(this.rdoBtn_CheckedChanged);
            this.lbl_MailboxExplanation.AutoSize = true;
            this.lbl_MailboxExplanation.Location = new Point(130, 100);
            this.lbl_MailboxExplanation.Name = "lbl_MailboxExplanation";
            this.rdoBtnCsv.AutoSize = true;
            this.rdoBtnCsv.Location = new Point(3, 120);
            this.rdoBtnCsv.Name = "rdoBtnCsv";
            this.rdoBtnCsv.CheckedChanged += new EventHandler(this.rdoBtn_CheckedChanged);
            this.sysTxtCsvPath.Location = new Point(22, 142);
            this.sysTxtCsvPath.Name = "sysTxtCsvPath";
            this.sysTxtCsvPath.Size = new Size(290, 22);
            this.sysTxtCsvPath.TextChanged += new EventHandler(this.sysTxtCsvPath_TextChanged);
            this.sysBtnBrowseCsv.FlatStyle = FlatStyle.Flat;
            this.sysBtnBrowseCsv.Location = new Point(320, 141);
            this.sysBtnBrowseCsv.Name = "sysBtnBrowseCsv";
            this.sysBtnBrowseCsv.Size = new Size(114, 24);
            this.sysBtnBrowseCsv.Text = "Browse CSV";
            this.sysBtnBrowseCsv.Click += new EventHandler(this.sysBtnBrowseCsv_Click);
            this.Controls.Add(this.ctrlUserValidation);
            this.Controls.Add(this.rdoBtnEnterMailbox);
            this.Controls.Add(this.lbl_MailboxExplanation);
            this.Controls.Add(this.rdoBtnCsv);
            this.Controls.Add(this.sysTxtCsvPath);
            this.Controls.Add(this.sysBtnBrowseCsv);
            this.Font = new Font("Segoe UI", 8.25F);
            this.ForeColor = Color.MidnightBlue;
            this.Name = "ExchangeExportControl";
            this.Size = new Size(455, 166);
            this.ResumeLayout(false);
        }
    }
}
