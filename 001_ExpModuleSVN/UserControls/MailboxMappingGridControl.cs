/*
 * Shows a grid that maps each source mailbox, given by file path and mailbox name, to a
 * destination Exchange or Office 365 account, with an optional password and a validation image.
 * Rows live in the shared table Settings.GeneralSettings.m_dtMailboxInfo, whose column layout
 * depends on export type and impersonation, and the grid is bound to it. For CSV mappings a
 * BackgroundWorker fills the grid while a ProgressView dialog is shown, and the worker's
 * completion closes that dialog. Each ended cell edit stores per-row credentials in
 * m_dictMbName_O365Object, validates on a thread-pool item while blocking on a ManualResetEvent,
 * then paints the outcome.
 */
#region Using

using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;

using GalneVan.Tools;
using TORTEZA.Writer.SysWriterCommon;
using ExportModule;
using ExportModule.Forms;
using ExportModule.Properties;
using ExportModule.Presenter;
using Logger;
using GalneVan.Tools.SysDataGridView;

#endregion

namespace ExportModule.UserControls
{
    public partial class MailboxMappingGridControl : UserControl
    {
        #region Declaration

        /// <summary>
        /// Static, so each constructor replaces the one logger shared by every instance of this
        /// control.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        /// <summary>
        /// Destination credentials per source key. AddRowToDataGridView(string) treats the key as
        /// the source mailbox name shown in column 1, while the parameterless overload looks
        /// entries up by "FilePath,MailboxName". The constructors store the caller's dictionary
        /// reference.
        /// </summary>
        private Dictionary<string, UserCredentials> m_dictSorMailboxDestMailbox = new Dictionary<string, UserCredentials>();
        /// <summary>
        /// Exchange credentials taken from Settings in the constructors and in Init.
        /// validateMailbox writes SamAccountName into this object, and the end-edit handler reuses
        /// the field for a fresh per-row object and then sets it to null.
        /// </summary>
        private ExchangeUserCredentials m_objExchUserCredentials;
        /// <summary>
        /// Office 365 counterpart of the field above, loaded and cleared at the same points.
        /// </summary>
        private ExchangeUserCredentials m_objO365UserCredentials;
        private DataColumn dt;
        /// <summary>
        /// Created on the first validateMailbox call from the stored credentials and reused
        /// afterwards with only SamAccountName changed. The overload that takes credentials always
        /// replaces it.
        /// </summary>
        private UserValidationControlPresenter f_objUserValidationControlPresenter;
        private AutoResetEvent m_objResetEvent;
        /// <summary>
        /// Created once in InitBgWrker. DoWork fills the grid through Init, and RunWorkerCompleted
        /// closes the progress dialog.
        /// </summary>
        private BackgroundWorker ValidateBakGrndWorkr;
        /// <summary>
        /// Volatile because it is assigned on the thread that shows the dialog and polled from
        /// CloseProgressWindow on another thread.
        /// </summary>
        private volatile ProgressView progress;
        private Dictionary<string, string> m_dictMailboxToExchMailbox;
        /// <summary>
        /// Source key to file path, read by AddRowToDataGridView(string) to fill column 0.
        /// </summary>
        private Dictionary<string, string> m_dictMailboxNames_FilePath;
        private Dictionary<string, string> m_dictFolderID_MailBoxName;
        /// <summary>
        /// Values are Settings.MailBoxReaderMap entries, one grid row each. Rows follow Hashtable
        /// enumeration order, which is not insertion order.
        /// </summary>
        private Hashtable m_MailboxNameHashMap = new Hashtable();
        /// <summary>
        /// Outcome of the latest validation. It is handed from validateMailbox to
        /// SetValidatingImageToGrid through this field and reset to false after each painting.
        /// </summary>
        private bool f_bIsValidMailbox = false;
        /// <summary>
        /// Exchange server address, directory address and version, copied into each per-row
        /// credentials object built in the end-edit handler.
        /// </summary>
        private string m_strServerIP = "";
        private string m_strActivDirIP = "";
        private ExchangeVersion m_strExchangVersion;
        #endregion

        #region Construction

        /// <summary>
        /// Starts the progress dialog on its own thread, fills the grid through the background
        /// worker, then blocks on m_objResetEvent until it is signaled.
        /// </summary>
        public MailboxMappingGridControl(Dictionary<string, UserCredentials> p_lstMailboxToExport)
        {
            // Each constructor recreates the shared static logger.
            m_objLogFile = new ExceptionLogger("MailboxMappingGridControl");
            m_dictSorMailboxDestMailbox = p_lstMailboxToExport;
            // Must run before the worker starts, since Init reads and binds sysDataGridMailbox.
            InitializeComponent();
            InitBgWrker();
            // ShowDialog runs a modal loop, so the dialog gets its own thread and the constructor
            // can go on. CloseProgressWindow later waits until this dialog is visible before
            // closing it.
            Thread th = new Thread(new ThreadStart(InitProgressView));
            th.Start();
            while (ValidateBakGrndWorkr.IsBusy == true) ;
            // RunWorkerAsync throws InvalidOperationException while the worker is busy, which is
            // why IsBusy is polled just above.
            ValidateBakGrndWorkr.RunWorkerAsync();
            m_objResetEvent.WaitOne();
        }

        /// <summary>
        /// Builds the column schema that the whole control indexes by position. Exchange without
        /// impersonation gives File Path 0, Selected Mailbox Name 1, Exchange Mailbox Name 2,
        /// Account Password 3, Validate 4, ReaderId_MailboxId 5 and, for LIVE EXCHANGE, User SMTP
        /// Address 6. With impersonation there is no password column, so Validate is 3. Any
        /// exception is swallowed and the columns added so far are returned.
        /// </summary>
        internal DataTable getEmptyDataTable()
        {
            DataTable mailboxInfo = new DataTable();
            try
            {
                DataColumn column;
                // The two source columns are read-only, so only the later columns accept edits in
                // the bound grid.
                column = mailboxInfo.Columns.Add("File Path", typeof(string));
                column.ReadOnly = true;
                column = mailboxInfo.Columns.Add("Selected Mailbox Name", typeof(string));
                column.ReadOnly = true;

                // The header of column 2 follows the export type string, while the password column
                // below follows ExportOptionView.ExpAs.
                if (Settings.GeneralSettings.m_strSelectedExportType == "LIVE EXCHANGE")
                    mailboxInfo.Columns.Add("Exchange Mailbox Name", typeof(string));
                else
                    mailboxInfo.Columns.Add("Office 365 Account Name", typeof(string));

                // The password column exists only without impersonation. AddRowToDataGridView and
                // SetValidatingImageToGrid pick index 3 or 4 for Validate from the same settings.
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    if (!(Settings.GeneralSettings.m_useImpersonationExch))
                        mailboxInfo.Columns.Add("Account Password", typeof(string));
                }
                else if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
                {
                    if (!(Settings.GeneralSettings.m_UseImpersonationO365))
                        mailboxInfo.Columns.Add("Account Password", typeof(string));
                }

                // Holds the Unknown, loading, valid or Invalid image resource for the row.
                column = mailboxInfo.Columns.Add("Validate", typeof(System.Drawing.Image));
                // Marked hidden through ExtendedProperties; AddRowToDataGridView also hides it in
                // the grid after binding.
                column = new DataColumn("ReaderId_MailboxId", typeof(string));
                column.ExtendedProperties.Add("Hidden", true);
                mailboxInfo.Columns.Add(column);
                // Added only for LIVE EXCHANGE, the same condition under which
                // AddRowToDataGridView hides it.
                if (Settings.GeneralSettings.m_strSelectedExportType == "LIVE EXCHANGE")
                {
                    column = new DataColumn("User SMTP Address", typeof(string));
                    column.ExtendedProperties.Add("Hidden", true);
                    mailboxInfo.Columns.Add(column);
                }
            }
            catch (Exception ex)
            {
            }
            // Returned even after an exception, possibly with fewer columns.
            return mailboxInfo;
        }

        /// <summary>
        /// Builds rows keyed by source mailbox name. The shared table is replaced with a fresh
        /// empty one and credentials and server details are copied from Settings. Rows are then
        /// added either through the background worker, when a non-empty CSV mapping is in use, or
        /// synchronously with one row per dictionary key.
        /// </summary>
        public MailboxMappingGridControl(Dictionary<string, UserCredentials> m_dictMailboxToExchMailbox, Dictionary<string, string> m_dictMailboxNames_FilePath, Dictionary<string, string> p_FolderID_MailBoxName)
        {
            m_objLogFile = new ExceptionLogger("MailboxMappingGridControl");
            m_dictSorMailboxDestMailbox = m_dictMailboxToExchMailbox;
            this.m_dictFolderID_MailBoxName = p_FolderID_MailBoxName;
            // Replacing the shared table drops rows left from any earlier instance before this
            // grid binds to it.
            Settings.GeneralSettings.m_dtMailboxInfo = getEmptyDataTable();
            this.m_dictMailboxNames_FilePath = m_dictMailboxNames_FilePath;

            InitializeComponent();
            // Any ExpAs other than EXCHANGE takes the Office 365 branch.
            if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
            {
                m_objExchUserCredentials = Settings.GeneralSettings.m_objExchangeUserCredentials;
                // Kept so that each per-row credentials object built on edit carries the same
                // server details.
                m_strActivDirIP = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeActDirIP;
                m_strServerIP = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeServerIP;
                m_strExchangVersion = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion;
            }
            else
            {
                m_objO365UserCredentials = Settings.GeneralSettings.m_objO365UserCredentials;
            }

            // A CSV mapping with at least one entry loads rows in the background; otherwise rows
            // are added on this thread.
            if ((m_dictSorMailboxDestMailbox.Count != 0) && (Settings.GeneralSettings.m_strExchUseCSV))
            {
                // Unlike the first constructor, this one returns without waiting for the worker.
                InitBgWrker();
                Thread th = new Thread(new ThreadStart(InitProgressView));
                th.Start();
                ValidateBakGrndWorkr.RunWorkerAsync();
            }
            else
            {
                // Each key is validated synchronously on this thread, so the constructor takes as
                // long as all validations together.
                foreach (string l_strMailboxName in m_dictSorMailboxDestMailbox.Keys)
                    AddRowToDataGridView(l_strMailboxName);
                // The designer sets ReadOnly, so editing is opened only once the rows are in.
                sysDataGridMailbox.ReadOnly = false;
            }
        }
        /// <summary>
        /// Builds rows from a Hashtable of Settings.MailBoxReaderMap values. With a non-empty CSV
        /// mapping no rows are added here; loadGrid tests the same condition and fills the grid
        /// through the worker. Otherwise rows are added at once.
        /// </summary>
        public MailboxMappingGridControl(Hashtable p_mailboxName_ReaderID_MapHash, Dictionary<string, UserCredentials> m_dictMailboxToExchMailbox)
        {
            m_objLogFile = new ExceptionLogger("MailboxMappingGridControl");
            m_dictSorMailboxDestMailbox = m_dictMailboxToExchMailbox;
            m_MailboxNameHashMap = p_mailboxName_ReaderID_MapHash;
            // As in the other constructor, the shared table is replaced before the grid binds to
            // it.
            Settings.GeneralSettings.m_dtMailboxInfo = getEmptyDataTable();

            InitializeComponent();
            if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
            {
                m_objExchUserCredentials = Settings.GeneralSettings.m_objExchangeUserCredentials;
                m_strActivDirIP = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeActDirIP;
                m_strServerIP = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeServerIP;
                m_strExchangVersion = Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion;
            }
            else
            {
                m_objO365UserCredentials = Settings.GeneralSettings.m_objO365UserCredentials;
            }

            if ((m_dictSorMailboxDestMailbox.Count != 0) && (Settings.GeneralSettings.m_strExchUseCSV))
            {
            }
            else
            {
                // Column 2 gets the placeholder name when the CSV flag is off. It stays empty when
                // the flag is on but the mapping is empty, since the lookup finds nothing.
                AddRowToDataGridView();
                // Sorting is switched off because AddRowToDataGridView and the edit handlers match
                // grid row indexes to table row positions, which a sort would reorder.
                if (sysDataGridMailbox.Columns.Count > 0)
                {
                    foreach (DataGridViewColumn col in sysDataGridMailbox.Columns)
                    {
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
                sysDataGridMailbox.ReadOnly = false;
                sysDataGridMailbox.Refresh();
            }
        }
        #endregion

        #region Updation Section

        /// <summary>
        /// Fills the grid for a non-empty CSV mapping. The worker is started first and the progress
        /// dialog is then shown modally on the calling thread. Without a CSV mapping, or with an
        /// empty one, nothing happens.
        /// </summary>
        public void loadGrid()
        {
            if ((m_dictSorMailboxDestMailbox.Count != 0) && (Settings.GeneralSettings.m_strExchUseCSV))
            {
                InitBgWrker();
                // Unlike the constructors, the dialog is created on the calling thread.
                progress = new ProgressView();
                // Subscribed before showing, so the Stop link can set the global stop flag while
                // rows load.
                progress.eStopValidationBtnClicked += StopValidationBtnClick;
                progress.BringToFront();
                ValidateBakGrndWorkr.RunWorkerAsync();
                // Returns once CloseProgressWindow closes the dialog after the worker completes.
                progress.ShowDialog();
            }
        }

        /// <summary>
        /// method useful to create datatable from the datagrid in case of multiple mailbox
        /// export summary
        /// </summary>
        private void createDataTableFromDataGrid()
        {
            foreach (DataColumn col in sysDataGridMailbox.Columns)
            {
                Settings.GeneralSettings.m_dtMailboxInfo.Columns.Add(col);
            }
            foreach (DataRow row in sysDataGridMailbox.Rows)
            {
                Settings.GeneralSettings.m_dtMailboxInfo.Rows.Add(row);
            }
        }
        /// <summary>
        /// Runs on the thread started by the first two constructors. ShowDialog blocks that thread
        /// in the dialog's own message loop until CloseProgressWindow closes it.
        /// </summary>
        private void InitProgressView()
        {
            progress = new ProgressView();
            progress.eStopValidationBtnClicked += StopValidationBtnClick;
            progress.BringToFront();
            progress.ShowDialog();
        }

        /// <summary>
        /// Raised from the dialog. Sets the flag that AddRowToDataGridView checks before every row,
        /// so loading ends after the current row, and disables the link.
        /// </summary>
        private void StopValidationBtnClick(string str)
        {
            Settings.Constant.m_boolStopValidation = true;
            progress.sysLnkStop.Enabled = false;
        }
        /// <summary>
        /// Only the first call creates and wires the worker, so loadGrid can call it again without
        /// attaching the handlers twice.
        /// </summary>
        private void InitBgWrker()
        {
            if (ValidateBakGrndWorkr == null)
            {
                ValidateBakGrndWorkr = new BackgroundWorker();
                ValidateBakGrndWorkr.WorkerReportsProgress = true;
                ValidateBakGrndWorkr.DoWork += new DoWorkEventHandler(ValidateBakGrndWorkr_DoWork);
                ValidateBakGrndWorkr.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ValidateBakGrndWorkr_RunWorkerCompleted);
                ValidateBakGrndWorkr.ProgressChanged += new ProgressChangedEventHandler(ValidateBakGrndWorkr_ProgressChanged);
            }
        }

        private void ValidateBakGrndWorkr_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on a thread-pool thread; Init's row adding marshals itself to the grid's thread.
        /// </summary>
        private void ValidateBakGrndWorkr_DoWork(object sender, DoWorkEventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Raised after Init returns, whether or not rows were added, since Init swallows its
        /// exceptions.
        /// </summary>
        private void ValidateBakGrndWorkr_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseProgressWindow();
        }
        /// <summary>
        /// Waits until the dialog exists, has a window handle and is visible, checking every 10 ms.
        /// Invoke needs a created handle, and the dialog thread may not have shown the dialog yet
        /// when the work finishes quickly. The close then runs on the dialog's own thread.
        /// </summary>
        private void CloseProgressWindow()
        {
            while (null == progress || !progress.IsHandleCreated || !progress.Visible)
                Thread.Sleep(10);
            // Invoke runs the close on the thread that created the dialog and waits for it.
            progress.Invoke((MethodInvoker)(() =>
            {
                // Checked again on the dialog thread. After the close the field is nulled, so
                // later loads create a new dialog.
                if (!(null == progress))
                {
                    progress.Close();
                    progress.Dispose();
                    progress = null;
                }
            }));        
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// Reloads both credential objects from Settings, rebuilds all rows, switches off sorting
        /// and opens the grid for editing. Exceptions are swallowed, so a failure here still lets
        /// the worker complete and the dialog close.
        /// </summary>
        private void Init()
        {
            try
            {
                // The end-edit handler leaves these fields null after each edit, so they are
                // restored from Settings before the rows are validated again.
                m_objExchUserCredentials = Settings.GeneralSettings.m_objExchangeUserCredentials;
                m_objO365UserCredentials = Settings.GeneralSettings.m_objO365UserCredentials;

                AddRowToDataGridView();
                foreach (DataGridViewColumn col in sysDataGridMailbox.Columns)
                {
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                sysDataGridMailbox.ReadOnly = false;
                sysDataGridMailbox.Refresh();
                
                // RefreshEdit reloads the current cell from its underlying value, dropping any
                // unfinished edit.
                sysDataGridMailbox.RefreshEdit();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Its signature matches the parameterless AddRowToDataGridView, so creating it from the
        /// method group binds to that overload.
        /// </summary>
        private delegate void m_AddRowToDataGridView();
        /// <summary>
        /// Adds one row for a key of m_dictSorMailboxDestMailbox: the destination name from its
        /// credentials, the file path from m_dictMailboxNames_FilePath, and a valid or Invalid
        /// image from a synchronous validation. It then runs the end-edit logic on column 2 of the
        /// new row. A key missing from the dictionary leaves userCreds null, so reading UserName
        /// throws and the exception is logged without a row being added.
        /// </summary>
        private void AddRowToDataGridView(string f_FileName)
        {
            string l_strMailBoxName = null;
            UserCredentials userCreds = null;
            // Taken from the shared table before the try, so it carries the schema built by
            // getEmptyDataTable.
            DataRow dRow = Settings.GeneralSettings.m_dtMailboxInfo.NewRow();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            string strExportAs = Settings.GeneralSettings.m_strSelectedExportType.ToLower();

            try
            {
                // Grid access happens on its owning thread; from any other thread the call goes
                // through Invoke.
                if (!sysDataGridMailbox.InvokeRequired)
                {
                    m_dictSorMailboxDestMailbox.TryGetValue(f_FileName, out userCreds);
                    l_strMailBoxName = userCreds.UserName;

                    f_bIsValidMailbox = false;
                    // Blocks this thread until the thread-pool validation signals completion.
                    f_bIsValidMailbox = validateMailbox(l_strMailBoxName, strExportAs);

                    Font regularFont = new Font("Segoe UI", 8.25f);
                    style.Font = new Font(regularFont, FontStyle.Strikeout);
                    string l_strFileName = null;
                    // A missing or empty path leaves column 0 as DBNull.
                    m_dictMailboxNames_FilePath.TryGetValue(f_FileName, out l_strFileName);
                    if (!string.IsNullOrEmpty(l_strFileName))
                    {
                        dRow[0] = l_strFileName;
                    }
                    dRow[1] = f_FileName;
                    // Column 2 shows the destination user name taken from the credentials.
                    dRow[2] = l_strMailBoxName;
                    if (f_bIsValidMailbox)
                    {
                        dRow["Validate"] = Resources.valid;
                    }
                    else
                    {
                        dRow["Validate"] = Resources.Invalid;
                    }

                    Settings.GeneralSettings.m_dtMailboxInfo.Rows.Add(dRow);
                    // Rebinding to the same table each time keeps the grid showing the row just
                    // added.
                    sysDataGridMailbox.DataSource = Settings.GeneralSettings.m_dtMailboxInfo;
                }
                else
                {
                    sysDataGridMailbox.Invoke(new m_AddRowToDataGridView(AddRowToDataGridView), l_strMailBoxName);
                }
                // Runs the end-edit logic as if column 2 of the last table row had been edited,
                // which stores credentials and paints the result. With three rows in the table,
                // the row index is 2.
                sysDataGridMailbox_CellEndEdit(sysDataGridMailbox, new DataGridViewCellEventArgs(2, Settings.GeneralSettings.m_dtMailboxInfo.Rows.Count - 1));
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " AddRowToDataGridView", ex);
            }
        }
        /// <summary>
        /// Rebuilds every row from m_MailboxNameHashMap and stops early if the stop flag is set.
        /// Columns 0 and 1 come from each map entry, column 2 comes from the CSV credentials or
        /// holds a placeholder, and Validate starts as the Unknown image. In CSV mode each row then
        /// goes through the end-edit logic so its credentials are stored and validated; rowCount
        /// numbers those rows in table order.
        /// </summary>
        private void AddRowToDataGridView()
        {
            string l_strMailBoxName = null;
            UserCredentials userCreds = null;
            int rowCount = 0;
            DataRow dRow = null;
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            try
            {
                // DataTable.Clear removes rows but keeps columns, so a reload does not duplicate
                // rows.
                Settings.GeneralSettings.m_dtMailboxInfo.Clear();
                if (!sysDataGridMailbox.InvokeRequired)
                {
                    Font regularFont = new Font("Segoe UI", 8.25f);
                    style.Font = new Font(regularFont, FontStyle.Strikeout);

                    Settings.MailBoxReaderMap mailBoxReaderMapDtls = null;
                    foreach (DictionaryEntry mailboxEntry in m_MailboxNameHashMap)
                    {
                        // Set by the progress dialog's Stop link; rows added so far stay in the
                        // table.
                        if (Settings.Constant.m_boolStopValidation)
                            break;
                        mailBoxReaderMapDtls = (Settings.MailBoxReaderMap)mailboxEntry.Value;
                        dRow = Settings.GeneralSettings.m_dtMailboxInfo.NewRow();
                        dRow[0] = mailBoxReaderMapDtls.FilePath;
                        dRow[1] = mailBoxReaderMapDtls.MailboxName;

                        // Without CSV, column 2 gets a placeholder. The end-edit handler
                        // recognises its "<Enter" text and skips it when storing credentials.
                        if (Settings.GeneralSettings.m_strExchUseCSV)
                        {
                            // CSV credentials are keyed as file path, comma, mailbox name: for
                            // path X.pst and mailbox Sales the key is "X.pst,Sales". A missing key
                            // leaves column 2 empty.
                            m_dictSorMailboxDestMailbox.TryGetValue(mailBoxReaderMapDtls.FilePath + "," + mailBoxReaderMapDtls.MailboxName, out userCreds);
                            if (null != userCreds)
                            {
                                l_strMailBoxName = userCreds.UserName;
                                dRow[2] = l_strMailBoxName;
                                // The password column exists only without impersonation.
                                if (Settings.GeneralSettings.m_dtMailboxInfo.Columns.Contains("Account Password"))
                                    dRow["Account Password"] = userCreds.UserPass;
                            }
                        }
                        else
                            dRow[2] = "<Enter mailbox name here>";

                        // Validate is column 3 with impersonation and column 4 without, following
                        // getEmptyDataTable.
                        if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                        {
                            if (Settings.GeneralSettings.m_useImpersonationExch)
                                dRow[3] = Resources.Unknown;
                            else
                                dRow[4] = Resources.Unknown;
                        }
                        else
                            if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
                            {
                                if (Settings.GeneralSettings.m_UseImpersonationO365)
                                    dRow[3] = Resources.Unknown;
                                else
                                    dRow[4] = Resources.Unknown;
                            }

                        sysDataGridMailbox.Refresh();
                        dRow["ReaderId_MailboxId"] = mailBoxReaderMapDtls.Reader_MailboxID;
                        Settings.GeneralSettings.m_dtMailboxInfo.Rows.Add(dRow);
                        // Binding inside the loop makes the new row exist in the grid before
                        // CurrentCell and the simulated edit below address it by rowCount.
                        sysDataGridMailbox.DataSource = Settings.GeneralSettings.m_dtMailboxInfo;
                        // Columns are generated when the table is bound, so they can only be
                        // hidden after this binding.
                        sysDataGridMailbox.Columns["ReaderId_MailboxId"].Visible = false;
                        if (Settings.GeneralSettings.m_strSelectedExportType == "LIVE EXCHANGE")
                            sysDataGridMailbox.Columns["User SMTP Address"].Visible = false;
                        // For Office 365 in CSV mode the simulated edit uses column 3, which is
                        // Validate with impersonation and Account Password without.
                        // SetValidatingImageToGrid then writes the image to column 3 or 4
                        // accordingly.
                        if (ExportOptionView.ExpAs == Settings.ExportAs.Office365 && (Settings.GeneralSettings.m_strExchUseCSV))
                        {
                            sysDataGridMailbox_CellEndEdit(sysDataGridMailbox, new DataGridViewCellEventArgs(3, rowCount));
                            rowCount++;
                        }
                        else
                            if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE && (Settings.GeneralSettings.m_strExchUseCSV))
                            {
                                // For Exchange, the simulated edit is on column 2, the destination
                                // name, after making it the current cell.
                                sysDataGridMailbox.CurrentCell = sysDataGridMailbox[2, rowCount];
                                sysDataGridMailbox_CellEndEdit(sysDataGridMailbox, new DataGridViewCellEventArgs(sysDataGridMailbox.Columns[2].Index, rowCount));
                                rowCount++;
                            }
                    }
                }
                else
                {
                    // Invoke is synchronous, so the worker waits until the UI thread has built all
                    // rows.
                    sysDataGridMailbox.Invoke(new m_AddRowToDataGridView(AddRowToDataGridView));
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " AddRowToDataGridView", ex);
            }
        }

        private void sysDataGridMailbox_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Validates one destination name with the shared presenter. The name goes into
        /// SamAccountName of the credentials, and ValidateUser is queued on the thread pool with a
        /// ValidateUserParam carrying a ManualResetEvent. The caller blocks until that event is
        /// set, then returns m_blResult. An exception, such as one from null credentials, is logged
        /// and the result field is returned without validation having run.
        /// </summary>
        private bool validateMailbox(string f_Mailbox, string p_strExportAs)
        {
            ValidateUserParam l_objParam = new ValidateUserParam();

            try
            {
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    if (f_objUserValidationControlPresenter == null)
                    {
                        // On the first call the name is written into the credentials object taken
                        // from Settings, so that shared object carries it too.
                        m_objExchUserCredentials.SamAccountName = f_Mailbox;
                        f_objUserValidationControlPresenter = new UserValidationControlPresenter(m_objExchUserCredentials, ExportOptionView.ExpAs);
                    }
                    else
                    {
                        f_objUserValidationControlPresenter.m_objExchangeUserCredentials.SamAccountName = f_Mailbox;
                    }
                }
                else
                {
                    if (f_objUserValidationControlPresenter == null)
                    {
                        m_objO365UserCredentials.SamAccountName = f_Mailbox;
                        f_objUserValidationControlPresenter = new UserValidationControlPresenter(m_objO365UserCredentials, ExportOptionView.ExpAs);
                    }
                    else
                    {
                        f_objUserValidationControlPresenter.m_objO365UserCredentials.SamAccountName = f_Mailbox;
                    }
                }
                // The result starts false, so it stays false unless ValidateUser sets it.
                l_objParam.m_blResult = false;
                l_objParam.m_objDone = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(new WaitCallback(f_objUserValidationControlPresenter.ValidateUser), l_objParam);
                // Blocks the calling thread, which is the UI thread when called from the edit
                // handlers.
                l_objParam.m_objDone.WaitOne();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " validateMailbox", ex);
            }
            return l_objParam.m_blResult;
        }
        /// <summary>
        /// Same as the two-argument overload, but also passes the row index in
        /// ValidateUserParam.m_RowIndex; it is used for Exchange with impersonation.
        /// </summary>
        private bool validateMailbox(string f_Mailbox, string p_strExportAs, int p_intRowIndex)
        {
            ValidateUserParam l_objParam = new ValidateUserParam();
            try
            {
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    if (f_objUserValidationControlPresenter == null)
                    {
                        m_objExchUserCredentials.SamAccountName = f_Mailbox;
                        f_objUserValidationControlPresenter = new UserValidationControlPresenter(m_objExchUserCredentials, ExportOptionView.ExpAs);
                    }
                    else
                    {
                        f_objUserValidationControlPresenter.m_objExchangeUserCredentials.SamAccountName = f_Mailbox;
                    }
                }
                else
                {
                    if (f_objUserValidationControlPresenter == null)
                    {
                        m_objO365UserCredentials.SamAccountName = f_Mailbox;
                        f_objUserValidationControlPresenter = new UserValidationControlPresenter(m_objO365UserCredentials, ExportOptionView.ExpAs);
                    }
                    else
                    {
                        f_objUserValidationControlPresenter.m_objO365UserCredentials.SamAccountName = f_Mailbox;
                    }
                }
                l_objParam.m_blResult = false;
                l_objParam.m_objDone = new ManualResetEvent(false);
                l_objParam.m_RowIndex = p_intRowIndex;
                ThreadPool.QueueUserWorkItem(new WaitCallback(f_objUserValidationControlPresenter.ValidateUser), l_objParam);
                l_objParam.m_objDone.WaitOne();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " validateMailbox", ex);
            }
            return l_objParam.m_blResult;
        }
        /// <summary>
        /// Validates with the given per-row credentials. A new presenter is built on every call and
        /// replaces the shared one, so later two-argument calls reuse this presenter and its row
        /// credentials.
        /// </summary>
        private bool validateMailbox(string f_DestinationMailbox,string p_strExportAs, ExchangeUserCredentials p_O365UserCredentials)
        {
            ValidateUserParam param = new ValidateUserParam();
            try
            {
                f_objUserValidationControlPresenter =  new UserValidationControlPresenter(p_O365UserCredentials, ExportOptionView.ExpAs);
                // Only the credentials property that matches ExpAs receives the destination name.
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                    f_objUserValidationControlPresenter.m_objExchangeUserCredentials.SamAccountName = f_DestinationMailbox;
                else
                    f_objUserValidationControlPresenter.m_objO365UserCredentials.SamAccountName = f_DestinationMailbox;
                param.m_blResult = false;
                param.m_objDone = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(new WaitCallback(f_objUserValidationControlPresenter.ValidateUser), param);
                param.m_objDone.WaitOne();
                return param.m_blResult;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " validateMailbox", ex);
                return param.m_blResult;
            }
        }
        private delegate void DataGridCellBeginEdit(DataGridViewCellCancelEventArgs e);
        /// <summary>
        /// Runs _CellBeginEdit on the grid's thread, asynchronously through BeginInvoke when called
        /// from another thread.
        /// </summary>
        private void sysDataGridMailbox_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (sysDataGridMailbox.InvokeRequired)
                {
                    sysDataGridMailbox.BeginInvoke(new DataGridCellBeginEdit(_CellBeginEdit), e);
                }
                else
                    _CellBeginEdit(e);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " sysDataGridMailbox_CellBeginEdit", ex);
            }
        }
        /// <summary>
        /// Before editing, puts the cell's Tag back into its Value. For the password column, Tag
        /// holds the real password while Value shows bullets, so a Tag of "abc" turns "●●●" back
        /// into "abc" and the edit starts from the real text.
        /// </summary>
        private void _CellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            try
            {
                sysDataGridMailbox.Enabled = false;

                if (sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Tag != null)
                    sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value =
                        sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Tag;
                if (!sysDataGridMailbox.Enabled)
                    sysDataGridMailbox.Enabled = true;
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Masks typed characters in column 3 when it is the password column. It unmasks them
        /// elsewhere because DataGridView reuses its TextBox editing control across cells.
        /// </summary>
        private void sysDataGridMailbox_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                int intColumnIndex = sysDataGridMailbox.CurrentCell.ColumnIndex;
                // Column 3 is the password only without impersonation; with impersonation it is
                // Validate and no masking applies.
                if (intColumnIndex == 3)
                {
                    if (ExportOptionView.ExpAs == Settings.ExportAs.Office365 && (!Settings.GeneralSettings.m_UseImpersonationO365))
                    {
                        try
                        {
                            // A non-TextBox editor makes the cast yield null, so the property set
                            // throws and the exception is logged.
                            TextBox l_txtBox = e.Control as TextBox;
                            l_txtBox.UseSystemPasswordChar = true;
                        }
                        catch (System.Exception ex)
                        {
                            m_objLogFile.LogDebug("MailboxMappingGridControl", " sysDataGridMailbox_EditingControlShowing", ex);
                        }
                    }
                    else if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE && !Settings.GeneralSettings.m_useImpersonationExch)
                    {
                        try
                        {
                            TextBox l_txtBox = e.Control as TextBox;
                            l_txtBox.UseSystemPasswordChar = true;
                        }
                        catch (System.Exception ex)
                        {
                            m_objLogFile.LogDebug("MailboxMappingGridControl", " sysDataGridMailbox_EditingControlShowing", ex);
                        }
                    }
                }
                else
                {
                    // Clears masking left over from an earlier password edit.
                    TextBox l_txtBox = e.Control as TextBox;
                    if (null != l_txtBox)
                    {
                        l_txtBox.UseSystemPasswordChar = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " sysDataGridMailbox_EditingControlShowing", ex);
            }
        }

        #endregion

        #region EventHandlers

        private delegate void SysDataGridCellEndEdit(DataGridViewCellEventArgs e);
        private void dummySysDataGridMailbox_CellEndEdit(DataGridViewCellEventArgs e)
        {
            if (sysDataGridMailbox.InvokeRequired)
            {
                sysDataGridMailbox.BeginInvoke(new SysDataGridCellEndEdit(dummySysDataGridMailbox_CellEndEditClicked), e);
            }
            else
            {
                dummySysDataGridMailbox_CellEndEditClicked(e);
            }
        }
        private void dummySysDataGridMailbox_CellEndEditClicked(DataGridViewCellEventArgs e)
        {
            string l_strExchMailboxName = "";
            string l_strPasswd = "";
            string strExportAs = "";
            try
            {
                strExportAs = Settings.GeneralSettings.m_strSelectedExportType.ToLower();

                sysDataGridMailbox.Enabled = false;
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    if (Settings.GeneralSettings.m_useImpersonationExch)
                        l_strExchMailboxName = sysDataGridMailbox[2, e.RowIndex].Value.ToString();
                    else
                    {
                        sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[3, e.RowIndex].Value;
                        l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                        {
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEndEditClicked", ex);
                    }
                    if (m_objExchUserCredentials == null || !string.IsNullOrEmpty(l_strPasswd))
                    {
                        try
                        {
                            if (string.IsNullOrEmpty(l_strPasswd))
                                l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                            m_objExchUserCredentials = new ExchangeUserCredentials();
                            string l_sorMailboxName = sysDataGridMailbox[1, e.RowIndex].Value.ToString();
                            if (!string.IsNullOrEmpty(sysDataGridMailbox[2, e.RowIndex].Value.ToString())
                                    && !sysDataGridMailbox[2, e.RowIndex].Value.ToString().Contains("<Enter"))
                            {
                                m_objExchUserCredentials.UserAdmin = new Credentials(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), l_strPasswd);

                                m_objExchUserCredentials.ExchangeServerIP = m_strServerIP;
                                m_objExchUserCredentials.ExchangeActDirIP = m_strActivDirIP;
                                m_objExchUserCredentials.ExchangeVersion = m_strExchangVersion;

                                if (!Settings.GeneralSettings.m_dictMbName_O365Object.ContainsKey(l_sorMailboxName))
                                    Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objExchUserCredentials);
                                else
                                {
                                    Settings.GeneralSettings.m_dictMbName_O365Object.Remove(l_sorMailboxName);
                                    if (null != m_objExchUserCredentials)
                                        Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objExchUserCredentials);
                                }
                            }
                            m_objExchUserCredentials = null;
                        }
                        catch (System.Exception ex)
                        {
                            m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEndEditClicked", ex);
                        }
                    }
                }
                else if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
                {
                    if (Settings.GeneralSettings.m_UseImpersonationO365)
                    {
                        if (e.ColumnIndex == 2)
                            l_strExchMailboxName = sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value.ToString();
                    }
                    else
                    {
                        if (e.ColumnIndex == 2)
                            l_strExchMailboxName = sysDataGridMailbox[2, e.RowIndex].Value.ToString();
                        else
                        {
                            sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[3, e.RowIndex].Value;
                            l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                        }

                        if ((m_objO365UserCredentials == null && !string.IsNullOrEmpty(l_strPasswd))
                                || !string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                        {
                            if (string.IsNullOrEmpty(l_strPasswd))
                                l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();

                            m_objO365UserCredentials = new ExchangeUserCredentials();
                            string l_sorMailboxName = sysDataGridMailbox[1, e.RowIndex].Value.ToString();
                            if (!string.IsNullOrEmpty(sysDataGridMailbox[2, e.RowIndex].Value.ToString())
                                    && !sysDataGridMailbox[2, e.RowIndex].Value.ToString().Contains("<Enter"))
                            {
                                m_objO365UserCredentials.UserAdmin = new Credentials(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), l_strPasswd);

                                if (!Settings.GeneralSettings.m_dictMbName_O365Object.ContainsKey(l_sorMailboxName))
                                    Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objO365UserCredentials);
                                else
                                {
                                    Settings.GeneralSettings.m_dictMbName_O365Object.Remove(l_sorMailboxName);
                                    if (null != m_objO365UserCredentials)
                                        Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objO365UserCredentials);
                                }
                            }
                            m_objO365UserCredentials = null;
                        }
                    }
                }

                Font regularFont = new Font("Segoe UI", 8.25f);
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    if (Settings.GeneralSettings.m_useImpersonationExch)
                    {
                        f_bIsValidMailbox = false;
                        f_bIsValidMailbox = validateMailbox(l_strExchMailboxName, strExportAs);
                    }
                    else
                    {
                            ExchangeUserCredentials userCredentials = null;
                            Object exchangeCredentials = null;
                            Settings.GeneralSettings.m_dictMbName_O365Object.TryGetValue(sysDataGridMailbox[1, e.RowIndex].Value.ToString(), out exchangeCredentials);
                            if (null != exchangeCredentials)
                            {
                                userCredentials = (ExchangeUserCredentials)exchangeCredentials;
                                f_bIsValidMailbox = false;
                                var strPassword = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.loading1;
                                if (!string.IsNullOrEmpty(strPassword))
                                    f_bIsValidMailbox = validateMailbox(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), strExportAs,userCredentials);
                                if (!(Settings.GeneralSettings.m_useImpersonationExch))
                                {
                                    if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                                    {
                                        Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin = userCredentials.UserAdmin;
                                    }
                                    else
                                        Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = userCredentials.UserAdmin;
                                }

                            }
                    }
                }
                else
                {
                    if (Settings.GeneralSettings.m_UseImpersonationO365)
                    {
                        f_bIsValidMailbox = false;
                        f_bIsValidMailbox = validateMailbox(l_strExchMailboxName, strExportAs);
                    }
                    else
                    {
                        {
                            ExchangeUserCredentials userCredentials = null;
                            Object exchangeCredentials = null;
                            Settings.GeneralSettings.m_dictMbName_O365Object.TryGetValue(sysDataGridMailbox[1, e.RowIndex].Value.ToString(), out exchangeCredentials);

                            if (null != exchangeCredentials)
                            {
                                userCredentials = (ExchangeUserCredentials)exchangeCredentials;
                                f_bIsValidMailbox = false;
                                string strPassword = null;
                                strPassword = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.loading1;
                                if (!string.IsNullOrEmpty(strPassword))
                                    f_bIsValidMailbox = validateMailbox(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), strExportAs, userCredentials);
                                if (!(Settings.GeneralSettings.m_useImpersonationExch))
                                {
                                    if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                                    {
                                        Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin = userCredentials.UserAdmin;
                                    }
                                    else
                                        Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = userCredentials.UserAdmin;
                                }
                            }                            
                        }
                    }
                }

                SetValidatingImageToGrid(e, regularFont);

                f_bIsValidMailbox = false;
                Application.DoEvents();
                
                if (!sysDataGridMailbox.Enabled)
                    sysDataGridMailbox.Enabled = true;
            }

            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEndEditClicked", ex);
            }
        }
        private delegate void DataGridCellEndEdit(DataGridViewCellEventArgs e);
        /// <summary>
        /// Handles the grid's CellEndEdit and is also called directly by AddRowToDataGridView. Off
        /// the grid's thread the work is queued with BeginInvoke, so the caller does not wait for
        /// it.
        /// </summary>
        private void sysDataGridMailbox_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (sysDataGridMailbox.InvokeRequired)
                {
                    sysDataGridMailbox.BeginInvoke(new DataGridCellEndEdit(SysDataGridMailbox_CellEnd_EditCliecked), e);
                }
                else
                    SysDataGridMailbox_CellEnd_EditCliecked(e);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEndEditClicked", ex);
            }
        }
        /// <summary>
        /// Does the work for a finished edit in two steps. First it builds credentials from column
        /// 2 as user and the real password kept in column 3's Tag, and stores them in
        /// m_dictMbName_O365Object under the source mailbox name from column 1. Then it validates,
        /// by name under impersonation or with the stored credentials otherwise, and calls
        /// SetValidatingImageToGrid.
        /// </summary>
        private void SysDataGridMailbox_CellEnd_EditCliecked(DataGridViewCellEventArgs e)
        {
            string l_strExchMailboxName = "";
            string l_strPasswd = "";
            string strExportAs = "";
            try
            {
                strExportAs = Settings.GeneralSettings.m_strSelectedExportType.ToLower();
                // Disabled while the blocking validation runs; finally re-enables it.
                sysDataGridMailbox.Enabled = false;
                
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    try
                    {
                        // With impersonation only the destination name matters. It is trimmed and
                        // written back, so the grid shows exactly what is validated.
                        if (Settings.GeneralSettings.m_useImpersonationExch)
                        {
                            l_strExchMailboxName = sysDataGridMailbox[2, e.RowIndex].Value.ToString().Trim();
                            sysDataGridMailbox[2, e.RowIndex].Value = sysDataGridMailbox[2, e.RowIndex].Value.ToString().Trim();
                        }
                        else if (e.ColumnIndex == 3 || sysDataGridMailbox[3, e.RowIndex].Tag == null)
                        {
                            sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[3, e.RowIndex].Value;
                            l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                        }
                        // The field is set to null at the end of this block, so this test passes
                        // again on every later edit until the constructors or Init reload it from
                        // Settings.
                        if (m_objExchUserCredentials == null || !string.IsNullOrEmpty(l_strPasswd))
                        {
                            if (string.IsNullOrEmpty(l_strPasswd))
                                l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                            m_objExchUserCredentials = new ExchangeUserCredentials();
                            string l_sorMailboxName = sysDataGridMailbox[1, e.RowIndex].Value.ToString();
                            // Empty names, and the "<Enter mailbox name here>" placeholder matched
                            // by "<Enter", get no stored credentials.
                            if (!string.IsNullOrEmpty(sysDataGridMailbox[2, e.RowIndex].Value.ToString())
                                    && !sysDataGridMailbox[2, e.RowIndex].Value.ToString().Contains("<Enter"))
                            {
                                m_objExchUserCredentials.UserAdmin = new Credentials(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), l_strPasswd);

                                m_objExchUserCredentials.ExchangeServerIP = m_strServerIP;
                                m_objExchUserCredentials.ExchangeActDirIP = m_strActivDirIP;
                                m_objExchUserCredentials.ExchangeVersion = m_strExchangVersion;

                                // An existing entry for the source mailbox is removed and the new
                                // credentials added, so each source keeps only its latest mapping.
                                if (!Settings.GeneralSettings.m_dictMbName_O365Object.ContainsKey(l_sorMailboxName))
                                    Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objExchUserCredentials);
                                else
                                {
                                    Settings.GeneralSettings.m_dictMbName_O365Object.Remove(l_sorMailboxName);
                                    if (null != m_objExchUserCredentials)
                                        Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objExchUserCredentials);
                                }
                            }
                            m_objExchUserCredentials = null;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEnd_EditCliecked", ex);
                    }
                }
                else if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
                {
                    try
                    {
                        if (Settings.GeneralSettings.m_UseImpersonationO365)
                        {
                            // Unlike the Exchange branch, the Office 365 name is not trimmed.
                            l_strExchMailboxName = sysDataGridMailbox[2, e.RowIndex].Value.ToString();
                        }
                        else
                        {
                            // Editing column 2 reads the name. Editing any other column treats
                            // column 3's Value as the new password and copies it into Tag.
                            if (e.ColumnIndex == 2)
                                l_strExchMailboxName = sysDataGridMailbox[2, e.RowIndex].Value.ToString();
                            else
                            {
                                sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[3, e.RowIndex].Value;
                                l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                            }
                            // Credentials are rebuilt when a password was just entered with no
                            // credential object loaded, or whenever column 3's Tag holds a
                            // non-empty password.
                            if ((m_objO365UserCredentials == null && !string.IsNullOrEmpty(l_strPasswd))
                                || sysDataGridMailbox[3, e.RowIndex].Tag != null && !string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                            {
                                if (string.IsNullOrEmpty(l_strPasswd))
                                    l_strPasswd = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();

                                // A new object is built each time, and the field is set to null
                                // once it is stored.
                                m_objO365UserCredentials = new ExchangeUserCredentials();
                                string l_sorMailboxName = sysDataGridMailbox[1, e.RowIndex].Value.ToString();
                                if (!string.IsNullOrEmpty(sysDataGridMailbox[2, e.RowIndex].Value.ToString())
                                        && !sysDataGridMailbox[2, e.RowIndex].Value.ToString().Contains("<Enter"))
                                {
                                    m_objO365UserCredentials.UserAdmin = new Credentials(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), l_strPasswd);

                                    if (!Settings.GeneralSettings.m_dictMbName_O365Object.ContainsKey(l_sorMailboxName))
                                        Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objO365UserCredentials);
                                    else
                                    {
                                        Settings.GeneralSettings.m_dictMbName_O365Object.Remove(l_sorMailboxName);
                                        if (null != m_objO365UserCredentials)
                                            Settings.GeneralSettings.m_dictMbName_O365Object.Add(l_sorMailboxName, m_objO365UserCredentials);
                                    }
                                }
                                m_objO365UserCredentials = null;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEnd_EditCliecked", ex);
                    }
                }
                // Base font from which the underline and strikeout fonts are derived when
                // painting.
                Font regularFont = new Font("Segoe UI", 8.25f);
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    if (Settings.GeneralSettings.m_useImpersonationExch)
                    {
                        f_bIsValidMailbox = false;
                        sysDataGridMailbox.Enabled = false;
                        // Validation by name only, with the row index passed to the presenter.
                        f_bIsValidMailbox = validateMailbox(l_strExchMailboxName, strExportAs, e.RowIndex);
                    }
                    else
                    {
                        {
                            ExchangeUserCredentials userCredentials = null;
                            Object exchangeCredentials = null;
                            // Credentials stored above are looked up by the source mailbox name.
                            // If none exist, as for a placeholder row, no validation runs and
                            // painting uses whatever f_bIsValidMailbox already holds.
                            Settings.GeneralSettings.m_dictMbName_O365Object.TryGetValue(sysDataGridMailbox[1, e.RowIndex].Value.ToString(), out exchangeCredentials);
                            if (null != exchangeCredentials)
                            {
                                userCredentials = (ExchangeUserCredentials)exchangeCredentials;
                                f_bIsValidMailbox = false;
                                // The real password comes from Tag. A null Tag throws here; the
                                // outer catch logs it and finally re-enables the grid.
                                var strPassword = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                                // Value is replaced with one bullet per character, so "pw1" shows
                                // as three bullets, and the Validate column shows the loading
                                // image until painting.
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.loading1;
                                // An empty password skips validation.
                                if (!string.IsNullOrEmpty(strPassword))
                                    f_bIsValidMailbox = validateMailbox(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), strExportAs, userCredentials);
                                // The row's admin credentials are copied into the shared Settings
                                // credentials, so each such edit overwrites them.
                                if (!(Settings.GeneralSettings.m_useImpersonationExch))
                                {
                                    if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                                    {
                                        Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin = userCredentials.UserAdmin;
                                    }
                                    else
                                        Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = userCredentials.UserAdmin;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (Settings.GeneralSettings.m_UseImpersonationO365)
                    {
                        f_bIsValidMailbox = false;
                        // Office 365 with impersonation validates by name through the shared
                        // presenter.
                        f_bIsValidMailbox = validateMailbox(l_strExchMailboxName, strExportAs);
                    }
                    else
                    {
                        ExchangeUserCredentials userCredentials = null;
                        Object exchangeCredentials = null;
                        // Office 365 without impersonation follows the same lookup, masking and
                        // validation steps as the Exchange branch above.
                        Settings.GeneralSettings.m_dictMbName_O365Object.TryGetValue(sysDataGridMailbox[1, e.RowIndex].Value.ToString(), out exchangeCredentials);
                        if (null != exchangeCredentials)
                        {
                            userCredentials = (ExchangeUserCredentials)exchangeCredentials;
                            f_bIsValidMailbox = false;
                            string strPassword = null;
                            strPassword = sysDataGridMailbox[3, e.RowIndex].Tag.ToString();
                            sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                            sysDataGridMailbox[4, e.RowIndex].Value = Resources.loading1;
                            if (!string.IsNullOrEmpty(strPassword))
                                f_bIsValidMailbox = validateMailbox(sysDataGridMailbox[2, e.RowIndex].Value.ToString(), strExportAs, userCredentials);
                            if (!(Settings.GeneralSettings.m_UseImpersonationO365))
                            {
                                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                                {
                                    Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin = userCredentials.UserAdmin;
                                }
                                else
                                    Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = userCredentials.UserAdmin;
                            }
                        }
                    }
                }
                
                // Paints fonts, image and Tag for the edited row from f_bIsValidMailbox.
                SetValidatingImageToGrid(e, regularFont);

                if (!sysDataGridMailbox.Enabled)
                    sysDataGridMailbox.Enabled = true;
                // Reset so the next edit does not inherit this result.
                f_bIsValidMailbox = false;
                sysDataGridMailbox.Refresh();
            }

            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " SysDataGridMailbox_CellEnd_EditCliecked", ex);
            }
            finally
            {
                // Runs after a logged exception too, so an exception does not leave the grid
                // disabled.
                if (null != sysDataGridMailbox)
                    if (!sysDataGridMailbox.Enabled)
                        sysDataGridMailbox.Enabled = true;
            }
        }
        /// <summary>
        /// Marks a row valid or invalid from f_bIsValidMailbox. Valid cells get an underlined font
        /// and invalid ones a strikeout font, and the Validate cell gets the valid or Invalid image
        /// with a matching Tag string. Which cells change depends on ExpAs, impersonation, the
        /// edited column and, for Office 365, the CSV flag. Without impersonation Validate is fixed
        /// at column 4 and column 3 is masked; with impersonation the image position is derived
        /// from e.ColumnIndex.
        /// </summary>
        private void SetValidatingImageToGrid(DataGridViewCellEventArgs e, System.Drawing.Font newFont)
        {
            try
            {
                {
                    if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                    {
                        if (Settings.GeneralSettings.m_useImpersonationExch)
                        {
                            if (f_bIsValidMailbox)
                            {
                                try
                                {
                                    if (Settings.GeneralSettings.m_useImpersonationExch)
                                    {
                                        // With impersonation, Validate is column 3. Editing column
                                        // 2 underlines column 2 and puts the image in column 3. If
                                        // the edited column is Validate itself, the font goes on
                                        // its left neighbour.
                                        if (sysDataGridMailbox.Columns[e.ColumnIndex].Name == "Validate")
                                        {
                                            sysDataGridMailbox[e.ColumnIndex - 1, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                            sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value = Resources.valid;
                                            sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Tag = "Valid";
                                        }
                                        else
                                        {
                                            sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                            sysDataGridMailbox[3, e.RowIndex].Value = Resources.valid;
                                            sysDataGridMailbox[3, e.RowIndex].Tag = "Valid";
                                        }
                                    }
                                    else
                                    {
                                        sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                        sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Value = Resources.valid;
                                        sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Tag = "Valid";
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    m_objLogFile.LogDebug("MailboxMappingGridControl", " SetValidatingImageToGrid", ex);
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (Settings.GeneralSettings.m_useImpersonationExch)
                                    {
                                        // An invalid result under impersonation strikes out the
                                        // edited cell and puts the Invalid image one column to its
                                        // right, so editing column 2 writes it to column 3. If the
                                        // edited column is Validate itself, the image replaces it
                                        // and the font goes on its left neighbour.
                                        if (sysDataGridMailbox.Columns[e.ColumnIndex].Name == "Validate")
                                        {
                                            sysDataGridMailbox[e.ColumnIndex - 1, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                            sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value = Resources.Invalid;
                                            sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Tag = "Invalid";
                                        }
                                        else
                                        {
                                            sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                            sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Value = Resources.Invalid;
                                            sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Tag = "Invalid";
                                        }
                                    }
                                    else
                                    {
                                        sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                        sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Value = Resources.Invalid;
                                        sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Tag = "Invalid";

                                    }
                                    sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                    sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Value = Resources.Invalid;
                                    sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Tag = "Invalid";
                                }
                                catch (System.Exception ex)
                                {
                                    m_objLogFile.LogDebug("MailboxMappingGridControl", " SetValidatingImageToGrid", ex);
                                }
                            }
                        }
                        else if (!Settings.GeneralSettings.m_useImpersonationExch)
                        {
                            if (f_bIsValidMailbox)
                            {
                                // Without impersonation, column 3's Tag is filled from its Value
                                // only when still empty, so the real password is kept before
                                // column 3 is overwritten with bullets.
                                sysDataGridMailbox[4, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                if (sysDataGridMailbox[3, e.RowIndex].Tag == null
                                    || string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                                    sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[3, e.RowIndex].Value;
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[3, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                sysDataGridMailbox[2, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);

                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.valid;
                                sysDataGridMailbox[4, e.RowIndex].Tag = "Valid";
                            }
                            else
                            {
                                // The invalid case masks column 3 the same way and strikes out the
                                // destination name, password and Validate cells.
                                sysDataGridMailbox[4, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                if (string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                                    sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value;
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[3, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                sysDataGridMailbox[2, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.Invalid;
                                sysDataGridMailbox[4, e.RowIndex].Tag = "Invalid";
                            }
                        }
                    }
                    else
                    {
                        if (Settings.GeneralSettings.m_UseImpersonationO365)
                        {
                            if (f_bIsValidMailbox)
                            {
                                // Office 365 with impersonation puts the font on the column left
                                // of the edited one. Interactive edits of column 2 get the image
                                // in column 3. CSV rows, simulated on column 3, also get it in
                                // column 3, with the font on column 2.
                                sysDataGridMailbox[e.ColumnIndex - 1, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                if (!Settings.GeneralSettings.m_strExchUseCSV)
                                {
                                    sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Value = Resources.valid;
                                    sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Tag = "valid";
                                }
                                else
                                {
                                    sysDataGridMailbox[3, e.RowIndex].Value = Resources.valid;
                                    sysDataGridMailbox[3, e.RowIndex].Tag = "valid";
                                }
                            }
                            else
                            {
                                sysDataGridMailbox[e.ColumnIndex - 1, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                if (!Settings.GeneralSettings.m_strExchUseCSV)
                                {
                                    sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Value = Resources.Invalid;
                                    sysDataGridMailbox[e.ColumnIndex + 1, e.RowIndex].Tag = "Invalid";
                                }
                                else
                                {
                                    sysDataGridMailbox[3, e.RowIndex].Value = Resources.Invalid;
                                    sysDataGridMailbox[3, e.RowIndex].Tag = "Invalid";
                                }
                            }
                        }
                        else if (!Settings.GeneralSettings.m_UseImpersonationO365)
                        {
                            // Office 365 without impersonation mirrors the Exchange case: Validate
                            // is in column 4, and the password in column 3 is masked after its
                            // real value is kept in Tag. Columns 2 to 4 get underline or
                            // strikeout. Unlike Exchange, the Validate Tag is not set here.
                            if (f_bIsValidMailbox)
                            {
                                sysDataGridMailbox[4, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                if (sysDataGridMailbox[3, e.RowIndex].Tag == null
                                    || string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                                    sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value;
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[3, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);
                                sysDataGridMailbox[2, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Underline);

                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.valid;
                            }
                            else
                            {
                                sysDataGridMailbox[4, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                if (sysDataGridMailbox[3, e.RowIndex].Tag == null
                                    || string.IsNullOrEmpty(sysDataGridMailbox[3, e.RowIndex].Tag.ToString()))
                                    sysDataGridMailbox[3, e.RowIndex].Tag = sysDataGridMailbox[e.ColumnIndex, e.RowIndex].Value;
                                sysDataGridMailbox[3, e.RowIndex].Value = new string('●', sysDataGridMailbox[3, e.RowIndex].Value.ToString().Length);
                                sysDataGridMailbox[3, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                sysDataGridMailbox[2, e.RowIndex].Style.Font = new Font(newFont, FontStyle.Strikeout);
                                sysDataGridMailbox[4, e.RowIndex].Value = Resources.Invalid;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogDebug("MailboxMappingGridControl", " SetValidatingImageToGrid", ex);
            }
        }
        #endregion

    }
}
