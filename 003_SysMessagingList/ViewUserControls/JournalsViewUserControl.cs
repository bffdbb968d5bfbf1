/*
 * Displays journal rows in a virtual-mode SysDataGridView with a tri-state "select all" checkbox
 * placed over the first column's header, and reports the rows the user picks to listeners. The
 * DataTable constructor builds one grid column per DataColumn, Load then places the header
 * checkbox, and AssignDataTable supplies the rows; the public methods move onto the grid's UI
 * thread through Invoke. Row checks live in the "Select All" column of the grid's m_dtCacheSource.
 * The mouse handler, the "check" shortcut and RowsAdded count that column against RowCount to keep
 * the header Checked, Unchecked or Indeterminate. ProcessChkedChange and CKBoxValue are state
 * shared between those paths and the header's CheckedChanged handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysDataGridView;
using System.Diagnostics;

namespace GalneVan.Widgets.BriroNex.ViewUserControls
{
    public class JournalsViewUserControl : MVPUserControlView
    {
        #region Member Variables
        /// <summary>
        /// Passed as the class tag to every MainUserControl.LogError call, and also used as the
        /// control's Name in InitializeComponent.
        /// </summary>
        const string CLASS_NAME = "JournalsViewUserControl"; //constant.

        /// <summary>
        /// Header checkbox that Load creates only when the "Select All" column is visible;
        /// otherwise it stays null, so several methods test it for null before use.
        /// </summary>
        private CheckBox m_CkBox;
        /// <summary>
        /// Last header value handed in by CheckCkBox or StoreCkBoxValue; RowsAdded uses it to
        /// decide whether new rows start checked and which state the header takes.
        /// </summary>
        private bool CKBoxValue;

        /// <summary>
        /// One-shot flag: code that sets the header state itself clears it first, and
        /// m_CkBox_CheckedChanged then skips rewriting every row's Select All value and sets the
        /// flag back to true.
        /// </summary>
        private bool ProcessChkedChange;

        /// <summary>
        /// Schema table given to the data constructor; CellPainting reads its column types and
        /// Image extended properties by grid column index, which lines up because the constructor
        /// adds grid columns in the same order. Disposed by DisposeMembers.
        /// </summary>
        private DataTable m_DataTable;

        /// <summary>
        /// Holds the shortcut-key dictionary, which is reloaded from ResourceFetcher on every
        /// ProcessCmdKey call.
        /// </summary>
        Common m_objCommon;



        public bool HeaderCheckDisable;

        public bool HeaderCheckboxVal;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel_Main;
        private Panel panel_Section;
        private Label label_SectionName;
        private PictureBox pictureBox_SectionIcon;
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewJournals;

        #endregion Member Variables
        #region Properties
        #endregion

        #region Class Events

        /// <summary>
        /// This event is used when page selection change.
        /// </summary>
        public delegate void GetJournalObject(object p_JournalObj);
        /// <summary>
        /// Raised with the value of a row's "Tag" cell when a row is clicked, when the up/down
        /// shortcuts run, when the first row is added and when a column header is clicked; a null
        /// Tag value raises nothing.
        /// </summary>
        public event GetJournalObject eGetJournalObject;

        /// <summary>
        /// This event is fired when checkedbox in top triggered.
        /// </summary>
        /// <param name="p_Checked"></param>
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        /// <summary>
        /// Raised with true when row checks take the header out of Unchecked or up to Checked, with
        /// false when they bring it to Unchecked, and with the header's Checked value after a
        /// header click or the checkall shortcut.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        /// <summary>
        /// Raised on a right click over a data row, with that row's "Tag" value and the row and
        /// column indices of the cell that was hit.
        /// </summary>
        public event del_RightClick evt_RightClick;

        #endregion

        /// <summary>
        /// Builds the grid with no columns; without a "Select All" column, Load's column lookup
        /// gives null, the resulting exception is logged, and no header checkbox is created.
        /// </summary>
        public JournalsViewUserControl()
        {
            CKBoxValue = false;
            ProcessChkedChange = true;
            m_DataTable = null;
            m_objCommon = new Common();
            InitializeComponent();
        }

        /// <summary>
        /// Creates one grid column per DataColumn of p_DataTable, in order, and keeps the table for
        /// header painting. Rows are not loaded here; AssignDataTable loads them.
        /// </summary>
        public JournalsViewUserControl(DataTable p_DataTable)
        {
            CKBoxValue = false;
            ProcessChkedChange = true;
            m_DataTable = null;
            m_objCommon = new Common();

            InitializeComponent();
            m_DataTable = p_DataTable;
            #region Building Columns
            DataGridViewColumn dg_Column = null;
            foreach (DataColumn dataColumn in p_DataTable.Columns)
            {
                // A bool column maps to a checkbox column, Image or Bitmap to an image column, and
                // every other type to a text column.
                if (dataColumn.DataType == typeof(bool))
                    dg_Column = new DataGridViewCheckBoxColumn();
                else if (dataColumn.DataType == typeof(Image) || dataColumn.DataType == typeof(Bitmap))
                {
                    dg_Column = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells draw nothing instead of the default
                    // placeholder image.
                    dg_Column.DefaultCellStyle.NullValue = null;
                }
                else
                    dg_Column = new DataGridViewTextBoxColumn();//for string

                // The "Select All" column and Bitmap-typed columns become fixed 20-pixel,
                // non-resizable, centered columns with blank header text; Bitmap headers get their
                // picture from CellPainting instead.
                if (dataColumn.ColumnName == "Select All" || dataColumn.DataType == typeof(Bitmap))
                {
                    dg_Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dg_Column.Name = dataColumn.ColumnName;
                    dg_Column.HeaderText = "";
                    dg_Column.Width = 20;
                    dg_Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dg_Column.Resizable = DataGridViewTriState.False;
                }
                else
                    dg_Column.Name = dataColumn.ColumnName;

                // A missing "Hidden" extended property converts to false, so a column stays
                // visible unless the property is set true.
                if (Convert.ToBoolean(dataColumn.ExtendedProperties["Hidden"]))
                    dg_Column.Visible = false;

                sysDataGridViewJournals.Columns.Add(dg_Column);
            }
            #endregion
        }

        #region Initialize
        /// <summary>
        /// Intialize the journals UC/GV
        /// </summary>
        /// <param name="p_DataTable">Data table containing the journals</param>
        public void AssignDataTable(DataTable p_DataTable)
        {
            // Can be called from any thread. Off the UI thread it re-invokes itself synchronously
            // through Invoke; on the UI thread it hands the table to the grid's virtual source.
            // The header checkbox is enabled only when a table arrives and the checkbox exists,
            // and a null table leaves the checkbox as it was.
            try
            {
                if (sysDataGridViewJournals.InvokeRequired)
                    sysDataGridViewJournals.Invoke(new m_AssignDataTable(AssignDataTable), p_DataTable);
                else
                {
                    sysDataGridViewJournals.SetVirtualDataSource(p_DataTable);
                    if(null != p_DataTable && null != m_CkBox)
                        m_CkBox.Enabled = true;             
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", ex);
            }
        }

        /// <summary>
        /// Refreshes the journals grid view
        /// </summary>
        public void UpdateJournalsViewUserCtrl()
        {
            // Follows the same Invoke pattern as AssignDataTable and asks the grid to update from
            // its current source.
            try
            {
                if (sysDataGridViewJournals.InvokeRequired)
                    sysDataGridViewJournals.Invoke(new m_Refresh(UpdateJournalsViewUserCtrl));
                else
                {
                    sysDataGridViewJournals.UpdateSysGridView();
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", ex);
            }
        }

        /// <summary>
        /// To update the checkbox value.
        /// </summary>
        /// <param name="p_Check">Boolean value</param>
        public void CheckCkBox(bool p_Check)
        {
            // Stores the value for RowsAdded and sets the header. A change of Checked raises
            // CheckedChanged, which, unless suppressed, copies the value into every cached row.
            // With no header checkbox the access fails and the error is logged.
            try
            {
                CKBoxValue = p_Check;
                m_CkBox.Checked = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }

        /// <summary>
        /// To update the folder name shown in the header.
        /// </summary>
        /// <param name="p_folderName">Folder name</param>
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                label_SectionName.Text = p_folderName;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", ex);
            }
        }
        #endregion Initialize
        #region Process Messaging Pages
        /// <summary>
        /// Maps the key code to a command name through the shortcut dictionary; unknown keys give
        /// an empty name and fall through to the base handler. Handled commands still return false,
        /// so the key goes on through normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            string rslt = "";
            if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
            {
                m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out rslt);
            }
            switch (rslt)
            {
                // Publishes the journal of the row below by calling the cell-click handler
                // directly. Only the row index matters there, and the current cell is not moved
                // here. Past the last row the lookup throws inside that handler, where the error
                // is logged.
                case "down":
                    if (null != sysDataGridViewJournals.CurrentCell)
                        sysDataGridViewJournals_CellClick(sysDataGridViewJournals,
                            new DataGridViewCellEventArgs(sysDataGridViewJournals.CurrentCell.ColumnIndex + 1,
                                sysDataGridViewJournals.CurrentCell.RowIndex + 1));
                    break;

                // Does the same for the row above; from row 0 the index becomes -1, which the
                // click handler treats as the header row and ignores.
                case "up":
                    if (null != sysDataGridViewJournals.CurrentCell)
                        sysDataGridViewJournals_CellClick(sysDataGridViewJournals,
                            new DataGridViewCellEventArgs(sysDataGridViewJournals.CurrentCell.ColumnIndex - 1,
                                sysDataGridViewJournals.CurrentCell.RowIndex - 1));
                    break;

                // Toggles the current row's check and works out the header state again. Column 0
                // is read as the Select All cell, and the grid row index is used directly as the
                // cache row index.
                case "check":
                    if (null == sysDataGridViewJournals.CurrentCell || null == m_CkBox)
                        break;

                    if (false == Boolean.Parse(sysDataGridViewJournals[0, sysDataGridViewJournals.CurrentCell.RowIndex].Value.ToString()))
                    {
                        sysDataGridViewJournals.m_dtCacheSource.Rows[sysDataGridViewJournals.CurrentCell.RowIndex]["Select All"] = true;
                        // The header goes Checked only when the number of rows with Select All
                        // true equals RowCount. For example, with 3 rows and 2 already checked,
                        // checking the third gives 3 == 3. ProcessChkedChange is cleared before
                        // each change so the bulk handler does not overwrite the rows.
                        if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = true").Length)
                        {
                            if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Checked;
                                if (null != evt_TopCkBoxChecked)
                                    evt_TopCkBoxChecked(true);
                            }
                        }
                        else
                        {
                            // When not all rows are checked, a Checked or Unchecked header goes
                            // Indeterminate, and listeners are told true only when it leaves
                            // Unchecked.
                            if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked && null != evt_TopCkBoxChecked)
                                    evt_TopCkBoxChecked(true);
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                    else
                    {
                        // Unchecking mirrors the case above: when every row is false the header
                        // goes Unchecked and false is raised; otherwise the header goes
                        // Indeterminate without an event.
                        sysDataGridViewJournals.m_dtCacheSource.Rows[sysDataGridViewJournals.CurrentCell.RowIndex]["Select All"] = false;
                        if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = false").Length)
                        {
                            if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Unchecked;
                                if (null != evt_TopCkBoxChecked)
                                    evt_TopCkBoxChecked(false);
                            }
                        }
                        else
                        {
                            if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                    sysDataGridViewJournals.Refresh();
                    break;
                // Cycles the header: Indeterminate and Unchecked go to Checked, and Checked goes
                // to Unchecked. Changing CheckState raises CheckedChanged when the Checked value
                // flips, which updates every row. The click handler is then called directly to
                // inform listeners.
                case "checkall":
                    if (null == m_CkBox)
                        break;
                    if (m_CkBox.CheckState == CheckState.Indeterminate)
                        m_CkBox.CheckState = CheckState.Checked;
                    else if (m_CkBox.CheckState == CheckState.Checked)
                        m_CkBox.CheckState = CheckState.Unchecked;
                    else
                        m_CkBox.CheckState = CheckState.Checked;
                    m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    sysDataGridViewJournals.DefaultCellStyle.SelectionBackColor = Color.White;
                    sysDataGridViewJournals.DefaultCellStyle.SelectionForeColor = Color.Black;
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
            return false;
        }
        #endregion Process Messaging Pages

        #region Events
        /// <summary>
        /// Empties both the grid rows and the grid's cached source, and disables the header
        /// checkbox until AssignDataTable supplies data again; it runs on the UI thread through
        /// Invoke like the other public methods.
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                if (sysDataGridViewJournals.InvokeRequired)
                    sysDataGridViewJournals.Invoke(new m_Clear(ClearCatchedGridValue));
                else
                {
                    sysDataGridViewJournals.Rows.Clear();
                    sysDataGridViewJournals.ClearSysGridView();
                    if (m_CkBox != null)
                        m_CkBox.Enabled = false;                    
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearJournalsViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// Clears the Journal folder view user control
        /// </summary>
        public void ClearJournalsViewUserCtrl()
        {
            // Unlike ClearCatchedGridValue, removes only the grid rows and leaves the grid's
            // cached source in place.
            try
            {
                if (sysDataGridViewJournals.InvokeRequired)
                    sysDataGridViewJournals.Invoke(new m_Clear(ClearJournalsViewUserCtrl));
                else
                {
                    sysDataGridViewJournals.Rows.Clear();
                    if (m_CkBox != null)
                        m_CkBox.Enabled = false;                    
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearJournalsViewUserCtrl", ex);
            }
        }
        /// <summary>
        /// Thsi function is to store the chekced value in a variable
        /// which its required to decide the new row to be added
        /// should have the marked as checked or not.
        /// </summary>
        /// <param name="p_Check">Checked Value</param>
        public void StoreCkBoxValue(bool p_Check)
        {
            // Only records the value; unlike CheckCkBox it leaves the header checkbox untouched,
            // and the value takes effect in RowsAdded.
            try
            {
                CKBoxValue = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }

        /// <summary>
        /// Passes the journal object of the clicked row to the listeners
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewJournals_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex -1 is the column header row. The journal object is the value of the
                // row's "Tag" column; a null value or no subscriber raises nothing.
                if (e.RowIndex == -1)
                    return;
                object journalObj = sysDataGridViewJournals.Rows[e.RowIndex].Cells["Tag"].Value;

                if ((null != journalObj) && (null != eGetJournalObject))
                {
                    eGetJournalObject(journalObj);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_CellClick", ex);
            }
        }

        /// <summary>
        /// Delegates used to re-invoke the public methods on the grid's UI thread.
        /// </summary>
        private delegate void m_AssignDataTable(DataTable p_Dt);

        private delegate void m_Clear();

        private delegate void m_Refresh();

        /// <summary>
        /// Runs on Load, after the columns exist, so the header rectangle of column 0 can be
        /// measured. The 16 x 16 checkbox is centered in it: for a 20 x 30 header cell, x = 10 - 8
        /// + 1 = 3 and y = 15 - 8 = 7.
        /// </summary>
        private void JournalsViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (sysDataGridViewJournals.Columns["Select All"].Visible)
                {
                    m_CkBox = new CheckBox();

                    Rectangle t_Rec = sysDataGridViewJournals.GetCellDisplayRectangle(0, -1, true);
                    m_CkBox.Size = new Size(16, 16);
                    m_CkBox.BackColor = Color.Transparent;

                    Point pt = new Point((t_Rec.Width / 2) - (m_CkBox.Width / 2) + 1,
                        (t_Rec.Height / 2) - (m_CkBox.Height / 2));
                    m_CkBox.Location = pt;

                    m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                    m_CkBox.MouseClick += new MouseEventHandler(m_CkBox_MouseClick);
                    // Added to the grid's own Controls so it sits over the header cell; it starts
                    // disabled until AssignDataTable gives it data.
                    sysDataGridViewJournals.Controls.Add(m_CkBox);
                    m_CkBox.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "JournalsViewUserControl_Load", ex);
            }
        }

        /// <summary>
        /// Runs after a user click and is also called directly by the checkall shortcut. An
        /// Indeterminate header is forced to Unchecked before listeners are told the resulting
        /// Checked value.
        /// </summary>
        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_CkBox.CheckState == CheckState.Indeterminate)
                    m_CkBox.CheckState = CheckState.Unchecked;

                if (null != evt_TopCkBoxChecked)
                    evt_TopCkBoxChecked(m_CkBox.Checked);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", ex);
            }
        }

        /// <summary>
        /// When ProcessChkedChange is true, copies the header state to the Select All value of
        /// every cached row (Checked gives true, Unchecked or Indeterminate give false) and
        /// repaints. When it is false, the rows are left alone and the flag is reset, so the next
        /// change is processed again.
        /// </summary>
        private void m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (ProcessChkedChange)
                {
                    if (m_CkBox.CheckState == CheckState.Checked)
                    {
                        if (null != sysDataGridViewJournals.m_dtCacheSource)
                            for (int i = 0; i < sysDataGridViewJournals.m_dtCacheSource.Rows.Count; i++)
                                sysDataGridViewJournals.m_dtCacheSource.Rows[i]["Select All"] = true;

                    }
                    else
                    {
                        if (null != sysDataGridViewJournals.m_dtCacheSource)
                            for (int i = 0; i < sysDataGridViewJournals.m_dtCacheSource.Rows.Count; i++)
                                sysDataGridViewJournals.m_dtCacheSource.Rows[i]["Select All"] = false;

                    }
                    sysDataGridViewJournals.Refresh();
                }
                else
                    ProcessChkedChange = true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Draws the header image of the bitmap columns
        /// </summary>
        /// <param name="sender">defauls params</param>
        /// <param name="e">defauls params</param>
        private void sysDataGridViewJournals_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Only header cells (RowIndex -1) of Bitmap-typed columns are custom-drawn. The
                // column's "Image" extended property is stretched over the cell bounds, and
                // Handled stops the default header painting. e.ColumnIndex indexes m_DataTable,
                // relying on the one-to-one column order from the constructor.
                if (null != sysDataGridViewJournals)
                {
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(Bitmap))
                    {
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_CellPainting", ex);
            }
        }

        private void sysDataGridViewJournals_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
          
        }

        /// <summary>
        /// Method to be called when a new row is added in data gridview.
        /// This will check if the number of checked records in the extra column
        /// tally with count of dataSet, if yes it will mark the top header checkbox as checked.
        /// and any one checkbox is unchecked then it will make header as indeterminate.
        /// </summary>
        private void sysDataGridViewJournals_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // For a batch of more than one row, the header is worked out again from CKBoxValue
                // and the cache counts instead of setting each new row.
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue) //if checkbox is true
                        {
                            // If CKBoxValue is true and every row is already true, the header goes
                            // Checked and CheckedChanged is invoked directly so all rows are set
                            // true. Otherwise the header goes Indeterminate with the bulk update
                            // suppressed.
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                m_CkBox.CheckState = CheckState.Checked;
                                m_CkBox_CheckedChanged(sender, e);
                            }
                            else
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else //if CkBoxValue is false
                        {
                            // If CKBoxValue is false, the header goes Unchecked, and
                            // CheckedChanged is called to rewrite all rows as false only when
                            // every row is already false.
                            m_CkBox.CheckState = CheckState.Unchecked;
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { }
                }
                else //if this is the first checkbox
                {
                    try
                    {
                        // For a single row, the header is set from CKBoxValue, the new cache row's
                        // Select All gets the same value, and a row whose m_IsDeleted is true gets
                        // a red background. Setting Checked can raise CheckedChanged, which may
                        // rewrite every cached row to that value.
                        m_CkBox.Checked = CKBoxValue;
                        if (CKBoxValue)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;

                        sysDataGridViewJournals.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;

                        if ((bool)sysDataGridViewJournals.m_dtCacheSource.Rows[e.RowIndex]["m_IsDeleted"])
                            sysDataGridViewJournals.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Red;
                    }
                    catch { }
                }

                // When the added block starts at row 0, the first row's journal is published
                // through a simulated click.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs t_CellEvent = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewJournals_CellClick(sender, t_CellEvent);
                }

                // Covers every added row, e.g. rows 5, 6 and 7 for RowIndex 5 and RowCount 3. Rows
                // whose m_IsDeleted is true get red text in all cells. The value is cast to bool,
                // so the column must hold a non-null bool or the error is logged.
                for (int l_intRow = e.RowIndex; l_intRow < e.RowIndex + e.RowCount; l_intRow++)
                    if ((bool)sysDataGridViewJournals.m_dtCacheSource.Rows[l_intRow]["m_IsDeleted"])
                    {
                        foreach (DataGridViewCell t_CurrCell in sysDataGridViewJournals.Rows[l_intRow].Cells)
                        {
                            t_CurrCell.Style.ForeColor = Color.Red;
                        }
                    }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_RowsAdded", ex);
            }
        }

        private void sysDataGridViewJournals_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // HitTest gives -1 for headers and empty space, so clicks outside the data rows
                // are ignored.
                int t_RowIndex = sysDataGridViewJournals.HitTest(e.X, e.Y).RowIndex;
                if (t_RowIndex < 0)
                    return;

                int t_ColIndex = sysDataGridViewJournals.HitTest(e.X, e.Y).ColumnIndex;
                // A right click selects only the hit row and raises evt_RightClick with that row's
                // "Tag" value.
                if (e.Button == MouseButtons.Right)
                {
                    sysDataGridViewJournals.ClearSelection();
                    sysDataGridViewJournals.Rows[t_RowIndex].Selected = true;
                    if (null != evt_RightClick)
                        evt_RightClick(sysDataGridViewJournals["Tag", t_RowIndex].Value, t_RowIndex, t_ColIndex);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A left click on the Select All column reads that cell's current value and
                    // counts the cache again to set the header. It uses the same transitions and
                    // events as the "check" shortcut, and each change made in code clears
                    // ProcessChkedChange first.
                    if (t_ColIndex == sysDataGridViewJournals.Columns["Select All"].Index)
                    {
                        // This code will work when clicked on the checkbox directly.
                        if (Convert.ToBoolean(sysDataGridViewJournals[t_ColIndex, t_RowIndex].Value))
                        {
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    evt_TopCkBoxChecked(true);
                                }
                            }
                            else
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        evt_TopCkBoxChecked(true);
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else if (!Convert.ToBoolean(sysDataGridViewJournals[t_ColIndex, t_RowIndex].Value))
                        {
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = false").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Unchecked;
                                    evt_TopCkBoxChecked(false);
                                }
                            }
                            else
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_MouseClick", ex);
            }
        }

        private void sysDataGridViewJournals_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // After a header click, the journal of the current first row is published; an
                // empty grid does nothing.
                if (0 == sysDataGridViewJournals.RowCount)
                    return;
                object journalObj = sysDataGridViewJournals.Rows[0].Cells["Tag"].Value;

                if ((null != journalObj) && (null != eGetJournalObject))
                {
                    eGetJournalObject(journalObj);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_ColumnHeaderMouseClick", ex);
            }
        }
        #endregion

        #region Local Functions
        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {

        }

        /// <summary>
        /// Disposes the table from the data constructor and the grid; exceptions are logged, not
        /// rethrown.
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                if (null != m_DataTable)
                    m_DataTable.Dispose();
                if (null != sysDataGridViewJournals)
                    sysDataGridViewJournals.Dispose();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex);
            }
        }

        /// <summary>
        /// Clean all memory taken by this class
        /// </summary>
        /// <param name="disposing">true for destructors</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released first, and the owned members only when disposing.
            // base.Dispose runs in all cases, even after a logged failure.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                if (disposing)
                    DisposeMembers();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  Dispose", ex);
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Lays out a one-column table: a fixed 26-pixel header row with the section icon and
        /// folder label, then the grid filling the rest. The grid runs in virtual mode, read-only,
        /// with full-row select, no row headers, and no user adding, deleting or resizing of rows.
        /// The grid's event handlers and the control's Load handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel_Main = new TableLayoutPanel();
            this.panel_Section = new Panel();
            this.label_SectionName = new Label();
            this.pictureBox_SectionIcon = new PictureBox();
            this.sysDataGridViewJournals = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewJournals)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewJournals, 0, 1);
            this.tableLayoutPanel_Main.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Size = new Size(448, 377);
            this.tableLayoutPanel_Main.TabIndex = 1;
            // 
            // panel_Section
            // 
            this.panel_Section.BackColor = Color.FromArgb(219, 234, 253);
            this.panel_Section.Controls.Add(this.label_SectionName);
            this.panel_Section.Controls.Add(this.pictureBox_SectionIcon);
            this.panel_Section.Dock = DockStyle.Fill;
            this.panel_Section.Location = new Point(0, 0);
            this.panel_Section.Margin = new Padding(0);
            this.panel_Section.Name = "panel_Section";
            this.panel_Section.Size = new Size(448, 26);
            this.panel_Section.TabIndex = 0;
            // 
            // label_SectionName
            // 
            this.label_SectionName.AutoSize = true;
            this.label_SectionName.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_SectionName.ForeColor = Color.FromArgb(61, 80, 138);
            this.label_SectionName.Location = new Point(29, 1);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new Size(67, 21);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Journal";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Image = global::GalneVan.Widgets.BriroNex.Properties.Resources.journal;
            this.pictureBox_SectionIcon.Location = new Point(3, 1);
            this.pictureBox_SectionIcon.Margin = new Padding(0);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new Size(24, 22);
            this.pictureBox_SectionIcon.TabIndex = 0;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysDataGridViewJournals
            // 
            this.sysDataGridViewJournals.AllowUserToAddRows = false;
            this.sysDataGridViewJournals.AllowUserToDeleteRows = false;
            this.sysDataGridViewJournals.AllowUserToResizeRows = false;
            this.sysDataGridViewJournals.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewJournals.BackgroundColor = Color.White;
            this.sysDataGridViewJournals.BorderStyle = BorderStyle.None;
            this.sysDataGridViewJournals.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(219, 234, 253);
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.sysDataGridViewJournals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewJournals.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewJournals.Dock = DockStyle.Fill;
            this.sysDataGridViewJournals.EnableHeadersVisualStyles = false;
            this.sysDataGridViewJournals.GridColor = Color.FromArgb(190, 218, 255);
            this.sysDataGridViewJournals.Location = new Point(0, 26);
            this.sysDataGridViewJournals.Margin = new Padding(0);
            this.sysDataGridViewJournals.Name = "sysDataGridViewJournals";
            this.sysDataGridViewJournals.PagingSize = 0;
            this.sysDataGridViewJournals.ReadOnly = true;
            this.sysDataGridViewJournals.RowHeadersVisible = false;
            this.sysDataGridViewJournals.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewJournals.Size = new Size(448, 351);
            this.sysDataGridViewJournals.TabIndex = 1;
            this.sysDataGridViewJournals.VirtualMode = true;
            this.sysDataGridViewJournals.RowEnter += new DataGridViewCellEventHandler(this.sysDataGridViewJournals_RowEnter);
            this.sysDataGridViewJournals.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.sysDataGridViewJournals_ColumnHeaderMouseClick);
            this.sysDataGridViewJournals.MouseClick += new MouseEventHandler(this.sysDataGridViewJournals_MouseClick);
            this.sysDataGridViewJournals.RowsAdded += new DataGridViewRowsAddedEventHandler(this.sysDataGridViewJournals_RowsAdded);
            this.sysDataGridViewJournals.CellPainting += new DataGridViewCellPaintingEventHandler(this.sysDataGridViewJournals_CellPainting);
            this.sysDataGridViewJournals.CellClick += new DataGridViewCellEventHandler(this.sysDataGridViewJournals_CellClick);
            // 
            // JournalsViewUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(0);
            this.Name = CLASS_NAME;
            this.Size = new Size(448, 377);
            this.Load += new EventHandler(this.JournalsViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.panel_Section.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewJournals)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
