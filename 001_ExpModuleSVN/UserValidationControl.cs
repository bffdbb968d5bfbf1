/*
 * Collects the server, AD server and version (shown only for LIVE EXCHANGE), plus the account,
 * password and mailbox. It validates them through UserValidationControlPresenter on a pool thread
 * while the click handler waits. The result goes to three places: GeneralSettings gets the
 * credentials (null when invalid) and the impersonation flag for the current type, the status
 * label shows Valid or Invalid, and eEnableExportButon reports it. The export type is read from
 * ExportOptionView.ExpAs each time, so the constructor's layout and the type used at click time
 * come from separate reads.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ExportModule.Presenter;
using GalneVan.Tools;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;
using TORTEZA.Writer.SysWriterCommon;

namespace ExportModule
{
    /// <summary>
    /// Takes the Exchange server (LIVE EXCHANGE only), the account, its password and the mailbox, and validates them
    /// </summary>
    public class UserValidationControl : UserControl
    {
        public delegate void EnableExportButton(bool p_blEnable);
        public event EnableExportButton eEnableExportButon;

        /// <summary>
        /// The export type selected now (LIVE EXCHANGE or Office 365)
        /// </summary>
        private Settings.ExportAs m_enumExportAs
        {
            get { return ExportOptionView.ExpAs; }
        }

        private SysLabel sysLblServer;
        private SysLabel sysLblActiveDirectory;
        private SysLabel sysLblVersion;
        private SysLabel sysLblAdmin;
        private SysLabel sysLblPassword;
        private SysLabel sysLblMailbox;
        public SysTextBox sysTxtServer;
        public SysTextBox sysTxtActiveDirectory;
        public ComboBox sysCmbVersion;
        public SysTextBox sysTxtAdmin;
        public SysTextBox sysTxtPassword;
        public SysTextBox sysTxtMailbox;
        public SysCheckBox sysChkImpersonation;
        public SysButton sysBtnValidate;
        public SysLabel sysLblStatus;

        public UserValidationControl()
        {
            InitializeComponent();
            // The items are ExchangeVersion values, which is what lets SelectedItem be cast back
            // in the click handler.
            sysCmbVersion.DataSource = Enum.GetValues(typeof(ExchangeVersion));
            bool l_bExchange = m_enumExportAs == Settings.ExportAs.EXCHANGE;
            sysLblServer.Visible = sysTxtServer.Visible = sysLblActiveDirectory.Visible = sysTxtActiveDirectory.Visible = l_bExchange;
            sysLblVersion.Visible = sysCmbVersion.Visible = l_bExchange;
            // The checkbox starts from the saved flag of the type that is current when the control
            // is built.
            sysChkImpersonation.Checked = l_bExchange ? Settings.GeneralSettings.m_useImpersonationExch : Settings.GeneralSettings.m_UseImpersonationO365;
        }

        private void sysBtnValidate_Click(object sender, EventArgs e)
        {
            bool l_bExchange = m_enumExportAs == Settings.ExportAs.EXCHANGE;
            ExchangeUserCredentials l_objCredentials = new ExchangeUserCredentials();
            if (l_bExchange)
            {
                l_objCredentials.ExchangeServerIP = sysTxtServer.Text.Trim();
                l_objCredentials.ExchangeActDirIP = sysTxtActiveDirectory.Text.Trim();
                l_objCredentials.ExchangeVersion = (ExchangeVersion)sysCmbVersion.SelectedItem;
            }
            // The password is taken exactly as typed, while the account name is trimmed.
            l_objCredentials.UserAdmin = new Credentials(sysTxtAdmin.Text.Trim(), sysTxtPassword.Text);
            // A blank mailbox falls back to the account. For example, account "svc01" with an
            // empty mailbox gives SamAccountName "svc01", so the presenter's own-mailbox test
            // passes without the admin check.
            l_objCredentials.SamAccountName = string.IsNullOrEmpty(sysTxtMailbox.Text.Trim()) ? sysTxtAdmin.Text.Trim() : sysTxtMailbox.Text.Trim();

            ValidateUserParam l_objParam = new ValidateUserParam();
            ThreadPool.QueueUserWorkItem(new WaitCallback(new UserValidationControlPresenter(l_objCredentials, m_enumExportAs).ValidateUser), l_objParam);
            // ValidateUser sets m_objDone in its finally block, so this wait returns even when
            // validation throws. The UI thread is blocked until then.
            l_objParam.m_objDone.WaitOne();
            l_objParam.m_objDone.Close();

            // A failed validation stores null, replacing any credentials an earlier validation
            // saved for this type.
            ExchangeUserCredentials l_objValidCredentials = l_objParam.m_blResult ? l_objCredentials : null;
            if (l_bExchange)
            {
                Settings.GeneralSettings.m_objExchangeUserCredentials = l_objValidCredentials;
                // The impersonation choice is saved whatever the result.
                Settings.GeneralSettings.m_useImpersonationExch = sysChkImpersonation.Checked;
            }
            else
            {
                Settings.GeneralSettings.m_objO365UserCredentials = l_objValidCredentials;
                Settings.GeneralSettings.m_UseImpersonationO365 = sysChkImpersonation.Checked;
            }
            sysLblStatus.Text = l_objParam.m_blResult ? "Valid" : "Invalid";
            sysLblStatus.ForeColor = l_objParam.m_blResult ? Color.Green : Color.Red;
            if (eEnableExportButon != null)
                eEnableExportButon(l_objParam.m_blResult);
            // The alert comes after the label and the event, so both already show the failure when
            // it appears.
            if (!l_objParam.m_blResult)
                SysUtil.ShowAlert("", Settings.Constant.m_Product, Settings.Message.m_InvalidUser, Choice.OK, IconType.Information);
        }

        private SysLabel AddLabel(string p_strText, int p_intX, int p_intY)
        {
            SysLabel l_objLabel = new SysLabel();
            l_objLabel.AutoSize = true;
            // The 3-pixel drop lines the label text up with a text box placed at the same y.
            l_objLabel.Location = new Point(p_intX, p_intY + 3);
            l_objLabel.Text = p_strText;
            this.Controls.Add(l_objLabel);
            return l_objLabel;
        }

        /// <summary>
        /// Every text box gets the same 130x22 size; the x and y are the only values that vary.
        /// </summary>
        private SysTextBox AddTextBox(string p_strName, int p_intX, int p_intY)
        {
            SysTextBox l_objTextBox = new SysTextBox();
            l_objTextBox.Name = p_strName;
            l_objTextBox.Location = new Point(p_intX, p_intY);
            l_objTextBox.Size = new Size(130, 22);
            this.Controls.Add(l_objTextBox);
            return l_objTextBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.sysLblServer = AddLabel("Exchange Server", 3, 3);
            this.sysTxtServer = AddTextBox("sysTxtServer", 95, 3);
            this.sysLblActiveDirectory = AddLabel("AD Server", 232, 3);
            this.sysTxtActiveDirectory = AddTextBox("sysTxtActiveDirectory", 320, 3);
            this.sysLblVersion = AddLabel("Version", 3, 24);
            this.sysCmbVersion = new ComboBox();
            this.sysCmbVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sysCmbVersion.Location = new Point(95, 24);
            this.sysCmbVersion.Size = new Size(130, 22);
            this.Controls.Add(this.sysCmbVersion);
            this.sysChkImpersonation = new SysCheckBox();
            this.sysChkImpersonation.AutoSize = true;
            this.sysChkImpersonation.Location = new Point(232, 26);
            this.sysChkImpersonation.Text = "Use Impersonation";
            this.Controls.Add(this.sysChkImpersonation);
            this.sysLblAdmin = AddLabel("Account", 3, 48);
            this.sysTxtAdmin = AddTextBox("sysTxtAdmin", 95, 48);
            this.sysLblPassword = AddLabel("Password", 232, 48);
            this.sysTxtPassword = AddTextBox("sysTxtPassword", 320, 48);
            this.sysTxtPassword.UseSystemPasswordChar = true;
            this.sysLblMailbox = AddLabel("Mailbox", 3, 72);
            this.sysTxtMailbox = AddTextBox("sysTxtMailbox", 95, 72);
            this.sysBtnValidate = new SysButton();
            this.sysBtnValidate.FlatStyle = FlatStyle.Flat;
            this.sysBtnValidate.Location = new Point(320, 71);
            this.sysBtnValidate.Size = new Size(130, 24);
            this.sysBtnValidate.Text = "&Validate";
            this.sysBtnValidate.Click += new EventHandler(this.sysBtnValidate_Click);
            this.Controls.Add(this.sysBtnValidate);
            this.sysLblStatus = AddLabel("", 232, 72);
            this.Font = new Font("Segoe UI", 8.25F);
            this.ForeColor = Color.MidnightBlue;
            this.Name = "UserValidationControl";
            this.Size = new Size(455, 96);
            this.ResumeLayout(false);
        }
    }
}
