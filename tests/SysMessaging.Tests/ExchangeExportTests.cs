/*
 * Drives the export window's Exchange and Office 365 paths against the accounts of the XML account
 * data. It covers the presenter's validation alone, the account panel that unlocks Export, and the
 * mailbox-mapping grid built from a folder tree, from a CSV file or from a calling program's
 * dictionaries. The window and its controls keep their results in the static
 * Settings.GeneralSettings, so the tests reset the flags they change, such as CSV use and
 * impersonation, and read the results back from there. UiTestHelper's Find, Alerts, Raise and
 * RunModal reach named child controls, collect alert texts, raise handlers by name and answer the
 * modal forms that a click opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExportModule;
using ExportModule.Presenter;
using ExportModule.UserControls;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;
using static SysMessaging.Tests.UiTestHelper;

namespace SysMessaging.Tests
{
    /// <summary>
    /// LIVE EXCHANGE and Office 365 against the accounts of XML/ExchangeStandIn.xml
    /// </summary>
    public class ExchangeExportTests
    {
        /// <summary>
        /// These must match a server entry of the XML data by address and Active Directory name.
        /// The admin account is used wherever one account has to validate another's mailbox.
        /// </summary>
        private const string SERVER = "exchange.contoso.test", AD = "ad.contoso.test", ADMIN = "administrator@contoso.test";

        /// <summary>
        /// The account that signs in (UserAdmin) and the mailbox to open (SamAccountName) are set
        /// separately, so one account can be checked against another's mailbox.
        /// </summary>
        private static ExchangeUserCredentials NewCredentials(string p_strUser, string p_strPassword, string p_strMailbox)
        {
            ExchangeUserCredentials l_objCredentials = new ExchangeUserCredentials();
            l_objCredentials.ExchangeServerIP = SERVER;
            l_objCredentials.ExchangeActDirIP = AD;
            l_objCredentials.UserAdmin = new Credentials(p_strUser, p_strPassword);
            l_objCredentials.SamAccountName = p_strMailbox;
            return l_objCredentials;
        }

        /// <summary>
        /// Runs the presenter's validation for one export type and returns the verdict it leaves in
        /// the parameter object.
        /// </summary>
        private static bool Validate(ExchangeUserCredentials p_objCredentials, Settings.ExportAs p_enumExportAs)
        {
            ValidateUserParam l_objParam = new ValidateUserParam();
            new UserValidationControlPresenter(p_objCredentials, p_enumExportAs).ValidateUser(l_objParam);
            // WaitOne(0) does not block, so this holds only if ValidateUser has set the done event
            // before it returns. A validation that finished later on another thread would fail
            // here.
            Assert.True(l_objParam.m_objDone.WaitOne(0));
            return l_objParam.m_blResult;
        }

        [Fact]
        public void Presenter_ValidInvalidAndWrongPassword()
        {
            // An account opening its own mailbox passes only with its own password.
            Assert.True(Validate(NewCredentials("alice@contoso.test", "Alice#1", "alice@contoso.test"), Settings.ExportAs.EXCHANGE));
            Assert.False(Validate(NewCredentials("alice@contoso.test", "wrong", "alice@contoso.test"), Settings.ExportAs.EXCHANGE));
            // The admin is refused for a mailbox the data lacks, but passes for an existing one on
            // the next line.
            Assert.False(Validate(NewCredentials(ADMIN, "Admin#1", "nobody@contoso.test"), Settings.ExportAs.EXCHANGE));
            Assert.True(Validate(NewCredentials(ADMIN, "Admin#1", "bob@contoso.test"), Settings.ExportAs.EXCHANGE));
            // A non-admin account is refused for someone else's mailbox.
            Assert.False(Validate(NewCredentials("alice@contoso.test", "Alice#1", "bob@contoso.test"), Settings.ExportAs.EXCHANGE));
            ExchangeUserCredentials l_objOtherServer = NewCredentials("alice@contoso.test", "Alice#1", "alice@contoso.test");
            // The account is right, but the server address is not in the data, so it is refused.
            l_objOtherServer.ExchangeServerIP = "mail.elsewhere.test";
            Assert.False(Validate(l_objOtherServer, Settings.ExportAs.EXCHANGE));
            // Under Office 365 the same server fields still find the Office 365 account, while an
            // account known only on the Exchange server fails there.
            Assert.True(Validate(NewCredentials("carol@contoso.onmicrosoft.test", "Carol#1", "carol@contoso.onmicrosoft.test"), Settings.ExportAs.Office365));
            Assert.False(Validate(NewCredentials("alice@contoso.test", "Alice#1", "alice@contoso.test"), Settings.ExportAs.Office365));
        }

        /// <summary>
        /// Fills the four account boxes the way a user would type them. Validation runs only when
        /// Validate is clicked.
        /// </summary>
        private static void FillAccount(UserValidationControl p_objControl, string p_strUser, string p_strPassword)
        {
            p_objControl.sysTxtServer.Text = SERVER;
            p_objControl.sysTxtActiveDirectory.Text = AD;
            p_objControl.sysTxtAdmin.Text = p_strUser;
            p_objControl.sysTxtPassword.Text = p_strPassword;
        }

        [Fact]
        public void LiveExchange_AccountValidatedThenExport_InvalidAccountRefused()
        {
            // Opened the way the launcher opens it, then switched to LIVE EXCHANGE so that the
            // account panel is shown.
            ExportOptionView l_objView = ExportOptionViewTests.OpenView();
            ExportOptionViewTests.SelectType(l_objView, "LIVE EXCHANGE");
            UserValidationControl l_objAccount = Find<UserValidationControl>(l_objView, "UserValidationControl");
            Button l_objExport = Find<Button>(l_objView, "sysBtnExport");

            // A wrong password must raise the invalid-user alert, leave Export disabled and store
            // no credentials in GeneralSettings.
            FillAccount(l_objAccount, "alice@contoso.test", "wrong");
            Assert.Equal(new[] { Settings.Message.m_InvalidUser }, Alerts(l_objAccount.sysBtnValidate.PerformClick));
            Assert.False(l_objExport.Enabled);
            Assert.Null(Settings.GeneralSettings.m_objExchangeUserCredentials);
            // Alt+E is the Export shortcut. With no validated account it refuses with a settings
            // message even though the button is disabled.
            Assert.Equal(new[] { "Please check Live Exchange settings and try again." }, Alerts(() => Raise(l_objView, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.E))));

            // After a good validation the credentials, including the server and the account as
            // mailbox, are kept in GeneralSettings and Export is enabled.
            FillAccount(l_objAccount, "alice@contoso.test", "Alice#1");
            Assert.Empty(Alerts(l_objAccount.sysBtnValidate.PerformClick));
            Assert.True(l_objExport.Enabled);
            Assert.Equal("alice@contoso.test", Settings.GeneralSettings.m_objExchangeUserCredentials.SamAccountName);
            Assert.Equal(SERVER, Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeServerIP);
            // A successful export closes and disposes the window without setting ExportCanceled.
            Assert.Empty(Alerts(l_objExport.PerformClick));
            Assert.False(l_objView.ExportCanceled);
            Assert.True(l_objView.IsDisposed);
        }

        /// <summary>
        /// Builds a folder node shaped like a caller's tree. Its Tag carries a NodeInfo whose
        /// Folder holds the mailbox name and the reader and mailbox IDs, and the mapping grid takes
        /// its source mailbox names from these.
        /// </summary>
        private static TreeNode NewFolderNode(string p_strFilePath, string p_strMailbox, string p_strMailboxId)
        {
            Folder l_objFolder = new Folder();
            l_objFolder.m_strMailboxName = p_strMailbox;
            l_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = "R1";
            l_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID = p_strMailboxId;
            Settings.Common.NodeInfo l_objInfo = new Settings.Common.NodeInfo();
            l_objInfo.Nodetype = Settings.Common.NodeType.Folder;
            l_objInfo.Fldr = l_objFolder;
            l_objInfo.FilePath = p_strFilePath;
            TreeNode l_objNode = new TreeNode(p_strMailbox + " Inbox");
            l_objNode.Tag = l_objInfo;
            return l_objNode;
        }

        /// <summary>
        /// Folder-tree mode as a calling program opens it, LIVE EXCHANGE chosen, the admin account validated
        /// </summary>
        private static ExportOptionView OpenTreeView(bool p_bCheckFolders, string p_strType = "LIVE EXCHANGE", string p_strAdmin = ADMIN, string p_strPassword = "Admin#1")
        {
            // GeneralSettings is static and outlives each test, so CSV mode is switched off before
            // the window reads it.
            Settings.GeneralSettings.m_strExchUseCSV = false;
            // The (true, false) constructor opens folder-tree mode, unlike OpenView's (false,
            // true).
            ExportOptionView l_objView = new ExportOptionView(true, false);
            // The window is shown and pumped once so that its load work runs before the tree is
            // handed over.
            l_objView.Show();
            Application.DoEvents();
            // One file node holds two mailbox folders, so the mapping grid later gets one row per
            // mailbox.
            TreeNode l_objFile = new TreeNode("/data/source.pst");
            l_objFile.Nodes.Add(NewFolderNode("/data/source.pst", "Alice", "M1"));
            l_objFile.Nodes.Add(NewFolderNode("/data/source.pst", "Bob", "M2"));
            TreeView l_objTree = new TreeView();
            l_objTree.Nodes.Add(l_objFile);
            // The nodes are passed in a throwaway TreeView and appear in sysTreeView_ExportList,
            // where the checking is then done.
            l_objView.ShowFolderSelTreeView(l_objTree.Nodes, new ImageList());
            l_objView.sysTreeView_ExportList.Nodes[0].Checked = p_bCheckFolders;
            ExportOptionViewTests.SelectType(l_objView, p_strType);
            ExchangeExportControl l_objExchange = Find<ExchangeExportControl>(l_objView, "ExchangeExportControl");
            // Validating the admin here stores the credentials that the mapping grid needs later.
            // Asserting no alert makes a bad account fail the setup itself.
            FillAccount(l_objExchange.ctrlUserValidation, p_strAdmin, p_strPassword);
            Assert.Empty(Alerts(l_objExchange.ctrlUserValidation.sysBtnValidate.PerformClick));
            return l_objView;
        }

        /// <summary>
        /// Grid columns as these tests use them: 1 is the source mailbox, 2 the destination
        /// account, 3 the password and 4 the status in its Tag ("Valid" or "Invalid"). With
        /// impersonation the status moves to column 3.
        /// </summary>
        private static DataGridView MappingGrid(ExportOptionView p_objView)
        {
            return Find<MailboxMappingGridControl>(p_objView, "MailboxMappingGridControl").sysDataGridMailbox;
        }

        /// <summary>
        /// Setting Value from code does not end an edit, so the end-edit handler, where the row is
        /// validated, is raised by hand as it would be after typing.
        /// </summary>
        private static void Type(DataGridView p_objGrid, int p_intColumn, int p_intRow, string p_strText)
        {
            p_objGrid[p_intColumn, p_intRow].Value = p_strText;
            Raise(p_objGrid, "OnCellEndEdit", new System.Windows.Forms.DataGridViewCellEventArgs(p_intColumn, p_intRow));
        }

        [Fact]
        public void FolderTree_CheckingAFolderChecksItsChildren_NextAndExportRefuseWithoutFolders()
        {
            // Nothing is checked yet, so Next must refuse with the no-folder alert.
            ExportOptionView l_objView = OpenTreeView(false);
            Assert.Equal(new[] { "There is no folder(s) selected. Please select folder(s) to export." },
                Alerts(Find<Button>(l_objView, "sysBtnNext").PerformClick));
            // Checking the file node must check both of its folder nodes, which is what makes the
            // selection count for export.
            l_objView.sysTreeView_ExportList.Nodes[0].Checked = true;
            Assert.True(l_objView.sysTreeView_ExportList.Nodes[0].Nodes.Cast<TreeNode>().All(n => n.Checked));
            Assert.True(l_objView.CheckIfMailsSelectedForExport());
            l_objView.Close();
        }

        [Fact]
        public void MappingGrid_FromNextToExport_RowsValidatedOneByOne()
        {
            // Alt+N acts as Next and opens the mapping grid. Any alert here means the setup
            // failed.
            ExportOptionView l_objView = OpenTreeView(true);
            Assert.Empty(Alerts(() => Raise(l_objView, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.N))));
            DataGridView l_objGrid = MappingGrid(l_objView);
            // Row order is not fixed, so the names are sorted and each row index is looked up.
            // With two rows, Bob's index is 1 minus Alice's. New destination cells show the
            // placeholder text.
            Assert.Equal(new[] { "Alice", "Bob" }, l_objGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).OrderBy(n => n));
            Assert.Equal("<Enter mailbox name here>", l_objGrid[2, 0].Value);
            int l_intAlice = l_objGrid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "Alice").Index;
            int l_intBob = 1 - l_intAlice;

            // A row is judged once both its destination and its password are in. A good pair marks
            // it Valid and a wrong password marks it Invalid.
            Type(l_objGrid, 2, l_intAlice, "alice@contoso.test");
            Type(l_objGrid, 3, l_intAlice, "Alice#1");
            Assert.Equal("Valid", l_objGrid[4, l_intAlice].Tag);
            Type(l_objGrid, 2, l_intBob, "bob@contoso.test");
            Type(l_objGrid, 3, l_intBob, "wrong");
            Assert.Equal("Invalid", l_objGrid[4, l_intBob].Tag);

            Button l_objExport = Find<Button>(l_objView, "sysBtnExport");
            // Any Invalid row blocks the export.
            Assert.Equal(new[] { "Some Mailbox names are invalid." }, Alerts(l_objExport.PerformClick));
            // The password is entered first and the mailbox retyped after it, so the mailbox
            // column's end-edit validates with the new password already in place.
            Type(l_objGrid, 3, l_intBob, "Bob#1");
            Type(l_objGrid, 2, l_intBob, "bob@contoso.test");
            Assert.Equal("Valid", l_objGrid[4, l_intBob].Tag);
            Assert.Empty(Alerts(l_objExport.PerformClick));
            Assert.False(l_objView.ExportCanceled);
        }

        [Fact]
        public void Office365_MappingGrid_AccountAndPasswordValidated_ThenExport()
        {
            // Validating the Office 365 admin fills the Office 365 credentials rather than the
            // Exchange ones.
            ExportOptionView l_objView = OpenTreeView(true, "Office 365", "admin@contoso.onmicrosoft.test", "O365Admin#1");
            Assert.NotNull(Settings.GeneralSettings.m_objO365UserCredentials);
            Assert.Empty(Alerts(Find<Button>(l_objView, "sysBtnNext").PerformClick));
            DataGridView l_objGrid = MappingGrid(l_objView);
            // Under Office 365 the destination column is renamed for accounts.
            Assert.Equal("Office 365 Account Name", l_objGrid.Columns[2].Name);
            // Row 0 gets an account with an empty password, which Export refuses.
            Type(l_objGrid, 2, 0, "carol@contoso.onmicrosoft.test");
            Type(l_objGrid, 3, 0, "");
            Assert.Equal(new[] { "Please enter valid office 365 account credentials." }, Alerts(Find<Button>(l_objView, "sysBtnExport").PerformClick));
            // Row 1 gets the same account with its password. The password is kept in the cell's
            // Tag and the account cell becomes underlined.
            Type(l_objGrid, 2, 1, "carol@contoso.onmicrosoft.test");
            Type(l_objGrid, 3, 1, "Carol#1");
            Assert.Equal("Carol#1", l_objGrid[3, 1].Tag);
            Assert.True(l_objGrid[2, 1].Style.Font.Underline);
            // Export now goes through even though row 0's password is still empty.
            Assert.Empty(Alerts(Find<Button>(l_objView, "sysBtnExport").PerformClick));
            Assert.False(l_objView.ExportCanceled);
            // the password goes back into its own row, not into the first row without one
            Assert.Equal(new object[] { "", "Carol#1" }, Settings.GeneralSettings.m_dtMailboxInfo.Rows.Cast<DataRow>().Select(r => r["Account Password"]));
        }

        [Fact]
        public void MappingGrid_FromCsv_HeaderSkipped_UnknownMailboxWarned_RowsValidated_BackReturns()
        {
            ExportOptionView l_objView = OpenTreeView(true);
            ExchangeExportControl l_objExchange = Find<ExchangeExportControl>(l_objView, "ExchangeExportControl");
            // A random temp CSV with a header, a good row, a row with an empty destination, a row
            // whose source mailbox is not in the tree, and a row holding only a path.
            string l_strCsv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            File.WriteAllLines(l_strCsv, new[] { "File Path,Source Mailbox,Destination Mailbox,Password",
                "/data/source.pst,Alice,alice@contoso.test,Alice#1", "/data/source.pst,Bob,,bob@contoso.test", "/data/source.pst,Carl,carl@contoso.test,x", "/data/source.pst" });
            // Choosing the CSV option and giving a path sets m_strExchUseCSV at once.
            l_objExchange.rdoBtnCsv.Checked = true;
            l_objExchange.sysTxtCsvPath.Text = l_strCsv;
            Assert.True(Settings.GeneralSettings.m_strExchUseCSV);

            // the alert is answered Yes; the progress view that follows closes itself when the rows are validated
            var l_lstForms = RunModal(Find<Button>(l_objView, "sysBtnNext").PerformClick, Answer(DialogResult.Yes), f => { });
            // The first modal form is the alert about CSV mailboxes that the tree lacks, here the
            // unknown one.
            Assert.Contains("Some of the mailboxes from CSV are not found", ((GalneVan.Tools.SysAlertView)l_lstForms[0]).sysLblMessage.Text);
            DataGridView l_objGrid = MappingGrid(l_objView);
            // The header, the unknown mailbox and the short row add no rows. Bob's empty
            // destination leaves his row Invalid.
            Assert.Equal(new[] { "Alice:alice@contoso.test:Valid", "Bob::Invalid" }, l_objGrid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[1].Value + ":" + r.Cells[2].Value + ":" + r.Cells[4].Tag).OrderBy(s => s));
            Assert.Equal(new[] { "Some Mailbox names are invalid." }, Alerts(Find<Button>(l_objView, "sysBtnExport").PerformClick));

            // Back removes the mapping grid and shows Next again.
            Find<Button>(l_objView, "sysBtnBack").PerformClick();
            Assert.Empty(l_objView.Controls.Find("MailboxMappingGridControl", true));
            Assert.True(Find<Button>(l_objView, "sysBtnNext").Visible);

            // with impersonation the mapping has no password column
            l_objExchange.ctrlUserValidation.sysChkImpersonation.Checked = true;
            // The admin is validated again with impersonation on, and then Next builds the grid
            // anew.
            Assert.Empty(Alerts(l_objExchange.ctrlUserValidation.sysBtnValidate.PerformClick));
            RunModal(Find<Button>(l_objView, "sysBtnNext").PerformClick, Answer(DialogResult.Yes), f => { });
            // The flag is reset at once so that it does not carry into other tests; the grid is
            // already built.
            Settings.GeneralSettings.m_useImpersonationExch = false;
            // Without a password column, the status Tag sits in column 3.
            Assert.Equal(new[] { "Alice:alice@contoso.test:Valid", "Bob::Invalid" }, MappingGrid(l_objView).Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[1].Value + ":" + r.Cells[2].Value + ":" + r.Cells[3].Tag).OrderBy(s => s));
            l_objView.Close();
        }

        [Fact]
        public void MappingGrid_FromTheCallersMailboxDictionaries_OneRowEach_ProgressClosedAfterCsvValidation()
        {
            // There is no window here, so the static settings a window would have set are filled
            // in by hand before the grid control is built.
            ExportOptionView.ExpAs = Settings.ExportAs.EXCHANGE;
            Settings.GeneralSettings.m_strSelectedExportType = "LIVE EXCHANGE";
            Settings.GeneralSettings.m_strExchUseCSV = false;
            Settings.GeneralSettings.m_useImpersonationExch = true;
            Settings.GeneralSettings.m_objExchangeUserCredentials = NewCredentials(ADMIN, "Admin#1", ADMIN);
            UserCredentials l_objAlice = new UserCredentials();
            l_objAlice.UserName = "alice@contoso.test";
            // The destination and file dictionaries are keyed by source mailbox name. The folder
            // map goes from a folder ID to its mailbox.
            Dictionary<string, UserCredentials> l_dictDestinations = new Dictionary<string, UserCredentials> { { "Alice", l_objAlice } };
            Dictionary<string, string> l_dictFiles = new Dictionary<string, string> { { "Alice", "/data/source.pst" } };
            Dictionary<string, string> l_dictFolders = new Dictionary<string, string> { { "F1", "Alice" } };
            // The constructor alone fills m_dtMailboxInfo with one row per mailbox, whose first
            // three fields are the file path, the source and the destination.
            new MailboxMappingGridControl(l_dictDestinations, l_dictFiles, l_dictFolders);
            Settings.GeneralSettings.m_useImpersonationExch = false;
            Assert.Equal(new object[] { "/data/source.pst", "Alice", "alice@contoso.test" }, Settings.GeneralSettings.m_dtMailboxInfo.Rows.Cast<DataRow>().Single().ItemArray.Take(3));

            Settings.GeneralSettings.m_strExchUseCSV = true;
            // In CSV mode the same constructor opens a progress view, which must close itself once
            // its rows are validated.
            new MailboxMappingGridControl(l_dictDestinations, l_dictFiles, l_dictFolders);
            Settings.GeneralSettings.m_strExchUseCSV = false;
            Func<bool> l_objProgressOpen = () => Application.OpenForms.OfType<ExportModule.Forms.ProgressView>().Any(f => !f.IsDisposed);
            // Pumps messages at least 50 times, about half a second, and then until no live
            // progress view remains. It gives up after 500 rounds, about five seconds plus the
            // pumping time.
            for (int i = 0; i < 500 && (i < 50 || l_objProgressOpen()); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.False(l_objProgressOpen());
        }
    }
}
