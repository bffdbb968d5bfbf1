/*
 * Shows a list of mail items in a virtual-mode grid under a header strip that has an icon and a
 * folder name. It also keeps a header checkbox in step with a per-row boolean "Select All" column,
 * which lives in the grid's cache table m_dtCacheSource. Data comes in through AssignDataTable,
 * which first moves itself onto the grid's thread with Invoke. A click on a row reports that row's
 * "Tag" value through eGetMailObject, and a right-click reports it through evt_RightClick.
 * Keyboard shortcuts reach the same click and check logic through ProcessCmdKey. The
 * ProcessChkedChange flag lets code change the header box without m_CkBox_CheckedChanged rewriting
 * every row.
 */
#region NameSpaces

using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using SysMessagingItems = TORTEZA.SysMessagingItems;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysDataGridView;



#endregion Namespaces

namespace GalneVan.Widgets.BriroNex
{
    #region MailsViewUserControl

    [NavigationInfo("MailsViewUserControl", "CenterPanel")]
    public class MailsViewUserControl : MVPUserControlView
    {
        /// <summary>
        /// Passed as the first argument to LogError so that log entries name this control.
        /// </summary>
        private const string CLASS_NAME = "MailsViewUserControl";
        /// <summary>
        /// Header checkbox placed over the first column header. It is created in
        /// MailsViewUserControl_Load only when the "Select All" column is visible, and stays null
        /// otherwise.
        /// </summary>
        private System.Windows.Forms.CheckBox m_CkBox;
        /// <summary>
        /// Stored select-all state. RowsAdded applies it to newly added rows; CheckCkBox and
        /// StoreCkBoxValue set it.
        /// </summary>
        private bool CKBoxValue;
        /// <summary>
        /// One-shot suppress flag. It is set false just before code changes m_CkBox.CheckState.
        /// m_CkBox_CheckedChanged then resets it to true and returns without touching any row, and
        /// m_CkBox_CheckStateChanged also resets it for state changes that raise no CheckedChanged.
        /// </summary>
        private bool ProcessChkedChange;
        /// <summary>
        /// Schema table given to the second constructor. CellPainting looks up column types and
        /// header images in it by grid column index, and DisposeMembers disposes it. It stays null
        /// with the default constructor.
        /// </summary>
        private DataTable m_DataTable;

        #region UToolkit Addon Code 

        /// <summary>
        /// Holds the shortcut dictionary, which ProcessCmdKey reloads from ResourceFetcher on every
        /// key press.
        /// </summary>
        private Common m_objCommon;
        public bool HeaderCheckDisable;

        public delegate void GetMailObject(object p_MailObj);
        /// <summary>
        /// Raised with a row's "Tag" value when a click lands on a different mail than the last one
        /// reported, and with the first row's Tag when a column header is clicked.
        /// </summary>
        public event GetMailObject eGetMailObject;

        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        /// <summary>
        /// Raised on a right-click over a data row, with that row's "Tag" value and the hit-tested
        /// row and column indexes.
        /// </summary>
        public event del_RightClick evt_RightClick;

        #region Header checkbox

        /// <summary>
        /// Reports the select-all state. It is raised with true when every row becomes checked or
        /// the first row is checked from an unchecked header, and with false when every row becomes
        /// unchecked. A header mouse click raises it with m_CkBox.Checked.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;
        public bool HeaderCheckboxVal;
        #endregion

        #endregion

        /// <summary>
        /// Last Tag value passed to eGetMailObject. CellClick compares its m_strGenericID so that
        /// clicking the same mail again raises nothing. It is null until the first click.
        /// </summary>
        private object f_MailObj;

        #region Constructor

        /// <summary>
        /// Builds only the designer layout, so the grid has no columns and m_DataTable is null.
        /// </summary>
        public MailsViewUserControl()
        {
            // ProcessChkedChange starts true, so the first header change made by the user does
            // update the rows.
            CKBoxValue = false;
            ProcessChkedChange = true;
            m_DataTable = null;
            #region UToolkit Addon Code 

            m_objCommon = new Common();

            #endregion
            f_MailObj = null;
            InitializeComponent();
        }

        /// <summary>
        /// Builds one grid column per DataColumn of the schema table, in the table's order. No rows
        /// are loaded here; AssignDataTable supplies the data later. The names "Select All", "Tag"
        /// and "m_IsDeleted" used elsewhere must come from this table's column names.
        /// </summary>
        public MailsViewUserControl(DataTable p_DataTable)
        {
            CKBoxValue = false;
            ProcessChkedChange = true;
            m_DataTable = null;
            #region UToolkit Addon Code 

            m_objCommon = new Common();

            #endregion
            f_MailObj = null;
            InitializeComponent();
            DataGridViewColumn tDataGridViewCol = null;
            m_DataTable = p_DataTable;
            foreach (DataColumn tDataCol in p_DataTable.Columns)
            {
                // Boolean columns get checkbox cells, Image or Bitmap columns get image cells, and
                // every other type gets text cells.
                if (tDataCol.DataType == typeof(Boolean))
                    tDataGridViewCol = new DataGridViewCheckBoxColumn();
                else if (tDataCol.DataType == typeof(Image) || (tDataCol.DataType == typeof(Bitmap)))
                {
                    tDataGridViewCol = new DataGridViewImageColumn();
                    // With NullValue null, a missing image paints as an empty cell instead of the
                    // image column's default placeholder.
                    tDataGridViewCol.DefaultCellStyle.NullValue = null;
                }
                else
                    tDataGridViewCol = new DataGridViewTextBoxColumn();
                // The "Select All" column and Bitmap columns become fixed 20-pixel, centred,
                // non-resizable columns with blank header text. Their headers are covered by the
                // overlaid checkbox or by the image that CellPainting draws.
                if (tDataCol.ColumnName == "Select All" || tDataCol.DataType == typeof(Bitmap))
                {
                    tDataGridViewCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    tDataGridViewCol.Name = tDataCol.ColumnName;
                    tDataGridViewCol.HeaderText = "";
                    tDataGridViewCol.Width = 20;
                    tDataGridViewCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    tDataGridViewCol.Resizable = DataGridViewTriState.False;
                }
                else
                    tDataGridViewCol.Name = tDataCol.ColumnName;
                // Convert.ToBoolean(null) is false, so a column with no "Hidden" extended property
                // stays visible.
                if (Convert.ToBoolean(tDataCol.ExtendedProperties["Hidden"]))
                    tDataGridViewCol.Visible = false;
                // Columns keep the table's order. ProcessCmdKey reads column 0 and Load places the
                // checkbox over column 0's header, and both line up with "Select All" only when it
                // is the table's first column.
                sysDataGridViewMails.Columns.Add(tDataGridViewCol);
            }
        }

        #endregion Constructor

        #region Methods

        #region DoubleBuffer

        /// <summary>
        /// Control.DoubleBuffered is protected, so it is set through reflection. GetProperty finds
        /// it on the grid's base Control class. Nothing here catches exceptions; when called from
        /// AssignDataTable, a failure is logged by that method's catch.
        /// </summary>
        public void DoubleBuffered(SysDataGridView dgv, Boolean setting)
        {
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
        #endregion 

        #region AssignDataTable

        /// <summary>
        /// AssignDataTable
        /// </summary>
        /// <param name="p_DataTable"></param>
        public void AssignDataTable(DataTable p_DataTable)
        {
            try
            {
                // When called from a worker thread, the call re-enters itself on the grid's thread
                // with the same table and returns. Invoke blocks until that call finishes, so the
                // body runs once, on the UI thread.
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new m_AssignDataTable(AssignDataTable), new object[] { p_DataTable });
                    return;
                }

                sysDataGridViewMails.SetVirtualDataSource(p_DataTable);
                // Double buffering is set each time a table is assigned, after the grid has been
                // given the data.
                DoubleBuffered(sysDataGridViewMails, true);

                // The header box is enabled only once a non-null table is present; both clear
                // methods disable it again.
                if (p_DataTable != null)
                    if (m_CkBox != null)
                        m_CkBox.Enabled = true;
            }
            catch (Exception e)
            {
                // Exceptions are logged, not rethrown, so the caller gets no sign of failure.
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", e);
            }
        }
        #endregion

        #region UpdateMailsViewUserCtrl
        /// <summary>
        /// Update
        /// </summary>
        public void UpdateMailsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    // Same marshalling pattern as AssignDataTable, using the parameterless
                    // m_Refresh delegate.
                    sysDataGridViewMails.Invoke(new
                       m_Refresh(UpdateMailsViewUserCtrl));
                    return;
                }
                sysDataGridViewMails.UpdateSysGridView();
            }
            catch (Exception e)
            {

                // Logged under the name "Refresh", not under this method's name.
                MainUserControl.LogError(CLASS_NAME, "Refresh", e);
            }
        }

        #endregion

        #region SelectRow
        /// <summary>
        /// Select a row
        /// </summary>
        /// <param name="p_intRowNo"></param>
        public void SelectRow(int p_intRowNo)
        {
            try
            {
                // Clears the selection first so that exactly one row ends up selected. An
                // out-of-range index, such as 5 in a 5-row grid, throws inside the try, is logged,
                // and leaves nothing selected.
                sysDataGridViewMails.ClearSelection();
                sysDataGridViewMails.Rows[p_intRowNo].Selected = true;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "SelectRow", e);
            }
        }
        #endregion

        #region HeaderCheckBx_CheckedChange
        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {

        }
        #endregion

        #region Check all and Check None implementation

        /// <summary>
        /// Maps the pressed key, including its modifiers as one int (Ctrl+A is Keys.Control |
        /// Keys.A), to an action name through the shortcut dictionary. A key that is not mapped
        /// leaves valFromKey empty and falls to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Reloaded on every press, so edits to the shared dictionary take effect on the
                // next key.
                m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
                string valFromKey = "";
                // If the key is absent, valFromKey keeps "", which matches no case and reaches
                // default.
                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out valFromKey);
                }
                switch (valFromKey)
                {
                    case "down":
                        // Simulates a click on the next row, so that the mail notification and
                        // header sync follow the mouse path in CellClick. For example, with the
                        // current cell on row 4, CellClick receives row 5.
                        sysDataGridViewMails_CellClick(sysDataGridViewMails, new DataGridViewCellEventArgs(sysDataGridViewMails.CurrentCell.ColumnIndex, sysDataGridViewMails.CurrentCell.RowIndex + 1));
                        break;

                    case "up":
                        // On row 0 this passes row -1, which CellClick treats as a header click
                        // and returns from early.
                        sysDataGridViewMails_CellClick(sysDataGridViewMails, new DataGridViewCellEventArgs(sysDataGridViewMails.CurrentCell.ColumnIndex, sysDataGridViewMails.CurrentCell.RowIndex - 1));
                        break;

                    // Toggles the current row's "Select All" value in the cache table, then brings
                    // the header to Checked, Indeterminate or Unchecked by counting matching rows.
                    // For example, with 10 rows of which 9 are checked, checking the tenth makes
                    // the count 10, which equals RowCount, so the header becomes Checked and
                    // evt_TopCkBoxChecked(true) is raised.
                    case "check":
                        // The current value is read from grid column 0 and parsed from its string
                        // form, so the cell must hold a bool that prints as "True" or "False".
                        if (!bool.Parse(sysDataGridViewMails[0, sysDataGridViewMails.CurrentCell.RowIndex].Value.ToString()))
                        {
                            // The write goes to the cache table, not to the grid cell. The Refresh
                            // after the switch makes the change visible.
                            sysDataGridViewMails.m_dtCacheSource.Rows[sysDataGridViewMails.CurrentCell.RowIndex]["Select All"] = true;


                            if (sysDataGridViewMails.RowCount == sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    // Suppresses the bulk row rewrite that the header change would
                                    // otherwise trigger in m_CkBox_CheckedChanged.
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    if (null != evt_TopCkBoxChecked)
                                        evt_TopCkBoxChecked(true);
                                }
                            }
                            else
                            {
                                // Some but not all rows are checked. Only Checked and Unchecked
                                // move to Indeterminate; an Unchecked header first reports true,
                                // because a selection now exists.
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        if (null != evt_TopCkBoxChecked)
                                            evt_TopCkBoxChecked(true);
                                    }
                                    // Going from Checked to Indeterminate keeps Checked true, so
                                    // no CheckedChanged fires, and CheckStateChanged resets this
                                    // flag instead.
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }

                        }
                        else
                        {
                            if (bool.Parse(sysDataGridViewMails[0, sysDataGridViewMails.CurrentCell.RowIndex].Value.ToString()))
                            {
                                // Unchecking mirrors the checking path, counting rows whose value
                                // is false.
                                sysDataGridViewMails.m_dtCacheSource.Rows[sysDataGridViewMails.CurrentCell.RowIndex]["Select All"] = false;

                                // For example, with 10 rows and only this one checked, unchecking
                                // it gives 10 false rows, so the header becomes Unchecked and
                                // false is reported.
                                if (sysDataGridViewMails.RowCount == sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = false").Length)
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
                                    // An Indeterminate header already shows a partial selection,
                                    // so only Checked and Unchecked change here.
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                                }

                            }
                        }

                        // Repaints the grid so that the cache-table change and the header state
                        // are shown.
                        sysDataGridViewMails.Refresh();

                        break;

                    // Flips the header: Indeterminate or Unchecked becomes Checked, and Checked
                    // becomes Unchecked. ProcessChkedChange is not cleared first, so a change in
                    // Checked runs m_CkBox_CheckedChanged and rewrites every cached row.
                    case "checkall":

                        if (m_CkBox.CheckState == CheckState.Indeterminate || m_CkBox.CheckState == CheckState.Unchecked)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;
                        // Reuses the mouse handler so that subscribers get the same notification
                        // as a real click on the header box.
                        m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

                        // Hides the full-row highlight after a select-all toggle. CellClick puts
                        // the system highlight colours back.
                        sysDataGridViewMails.DefaultCellStyle.SelectionBackColor = Color.White;
                        sysDataGridViewMails.DefaultCellStyle.SelectionForeColor = Color.Black;
                        break;

                    default:
                        // Unmapped keys and unknown action names are left to the base class and
                        // its result.
                        return base.ProcessCmdKey(ref msg, keyData);

                }
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "ProcessCmdKey", e);
            }


            // Handled actions, and any logged exception, return false, so the key message still
            // goes on to normal key processing.
            return false;
        }

        #endregion

        #region ClearCatchedGridValue
        /// <summary>
        /// ClearCatchedGridValue
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                // Same Invoke pattern as AssignDataTable, using the parameterless m_Clear
                // delegate.
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new
                      m_Clear(ClearCatchedGridValue));
                    return;
                }


                sysDataGridViewMails.Rows.Clear();
                // Removes the grid rows and then lets the grid clear its own cached state.
                sysDataGridViewMails.ClearSysGridView();

                if (m_CkBox != null)
                    m_CkBox.Enabled = false;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearMailsViewUserCtrl", e);
            }
        }


        /// <summary>
        /// Unlike ClearCatchedGridValue, this empties the rows of the cache table directly instead
        /// of calling ClearSysGridView. The table object is kept, so later Select calls and row
        /// writes act on an empty table.
        /// </summary>
        public void ClearMailsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new
                       m_Clear(ClearMailsViewUserCtrl));
                    return;
                }


                sysDataGridViewMails.Rows.Clear();
                // The cache table may not exist yet, so its rows are cleared only when it is
                // present.
                if (sysDataGridViewMails.m_dtCacheSource != null)
                    sysDataGridViewMails.m_dtCacheSource.Rows.Clear();


                if (m_CkBox != null)
                    m_CkBox.Enabled = false;



            }
            catch (Exception e)
            {
                // Both clear methods log under this same name.
                MainUserControl.LogError(CLASS_NAME, "ClearMailsViewUserCtrl", e);
            }
        }
        #endregion ClearCatchedGridValue
        #region CheckCkBox

        /// <summary>
        /// Stores the value for later RowsAdded calls and sets the header's Checked. When that
        /// changes Checked while ProcessChkedChange is true, m_CkBox_CheckedChanged writes the
        /// value into every cached row.
        /// </summary>
        public void CheckCkBox(bool p_Check)
        {
            try
            {
                CKBoxValue = p_Check;
                m_CkBox.Checked = p_Check;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e);
            }
        }
        #endregion CheckCkBox

        #region UpdateCurrentFolderName
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                // Shows the folder name in the section label; the designer text "Mail" is only the
                // initial value.
                label_SectionName.Text = p_folderName;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", e);
            }
        }
        #endregion UpdateCurrentFolderName
        #region StoreCkBoxValue

        /// <summary>
        /// Only records the value, with no visual change. It takes effect the next time rows are
        /// added. Errors are logged under "CheckCkBox".
        /// </summary>
        public void StoreCkBoxValue(bool p_Check)
        {
            try
            {
                CKBoxValue = p_Check;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e);
            }
        }
        #endregion StoreCkBoxValue
        #endregion Methods

        #region EventHandlers

        #region panel_Section_Paint
        private void panel_Section_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Draws a sky-blue outline around the header panel's client area.
                System.Drawing.Rectangle tRctgl = panel_Section.ClientRectangle;
                e.Graphics.DrawRectangle(Pens.SkyBlue, tRctgl);
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "panel_Section_Paint", tExcp);
            }
        }
        #endregion panel_Section_Paint

        #region sysDataGridViewMails_CellClick

        /// <summary>
        /// sysDataGridViewMails_CellClick
        /// </summary>
        private void sysDataGridViewMails_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            #region UToolkit Addon Code 

            // Restores the system highlight colours that the "checkall" shortcut set to white and
            // black. This happens even for header clicks, before the early return.
            sysDataGridViewMails.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            sysDataGridViewMails.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            try
            {

                // Row -1 is the column header, reached by a real header click or by "up" on the
                // first row.
                if (e.RowIndex == -1)
                    return;

                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;

                // Requires a column named "Select All". Without it the lookup fails, the handler
                // ends in the catch, and no mail is reported.
                if (columnIndex == this.sysDataGridViewMails.Columns["Select All"].Index)
                {
                    // The header state comes from the clicked cell's value and from counts over
                    // the cache table, using the same Checked / Indeterminate / Unchecked rules as
                    // the "check" shortcut.
                    if (Convert.ToBoolean(this.sysDataGridViewMails[columnIndex, rowIndex].Value) == true)
                    {
                        if (this.sysDataGridViewMails.RowCount == this.sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = true").Length)
                        {
                            if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                            {
                                // Clears the flag so that this header change does not rewrite
                                // every row.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Checked;
                                if (null != evt_TopCkBoxChecked)
                                    evt_TopCkBoxChecked(true);
                            }
                        }
                        else
                        {
                            if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                // Only a change from Unchecked reports true, because that is where
                                // the first selection appears.
                                if (m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (null != evt_TopCkBoxChecked)
                                        evt_TopCkBoxChecked(true);
                                }
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                    else if (Convert.ToBoolean(this.sysDataGridViewMails[columnIndex, rowIndex].Value) == false)
                    {
                        // All rows false means nothing is selected, so the header is Unchecked and
                        // false is reported.
                        if (this.sysDataGridViewMails.RowCount == this.sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = false").Length)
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
                                // A partial selection leaves the header Indeterminate; a header
                                // already Indeterminate is left as it is.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                }

                // The ID comparison suppresses a repeat notification for the mail already
                // reported. The casts require every "Tag" value to be a GenericItemID.
                if (f_MailObj != null)
                {
                    SysMessagingItems.GenericItemID objTag = (SysMessagingItems.GenericItemID)this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value;
                    if (((SysMessagingItems.GenericItemID)f_MailObj).m_strGenericID != ((SysMessagingItems.GenericItemID)this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value).m_strGenericID)
                    {
                        // f_MailObj is updated before raising, so the next comparison uses the
                        // newly reported mail.
                        this.f_MailObj = this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value;
                        this.eGetMailObject(f_MailObj);

                    }
                }
                else
                {
                    // The first click after construction always stores and reports the row's Tag.
                    f_MailObj = this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value;
                    eGetMailObject(f_MailObj);

                }

                // Keeps focus on the grid. Its command keys pass up through this control's
                // ProcessCmdKey, so the shortcuts keep working.
                this.sysDataGridViewMails.Focus();
            }

            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_CellClick", tExcp);
            }
            #endregion UToolkit addon
        }

        #endregion sysDataGridViewMails_CellClick

        #region MailsViewUserControl_Load
        private void MailsViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                // When "Select All" is hidden, no header box is created and m_CkBox stays null.
                if (!this.sysDataGridViewMails.Columns["Select All"].Visible)
                    return;
                m_CkBox = new CheckBox();
                // The display rectangle of column 0's header cell; -1 is the header row index.
                Rectangle rect = sysDataGridViewMails.GetCellDisplayRectangle(0, -1, true);
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = System.Drawing.Color.Transparent;
                // Centres the 16×16 box in that header cell. For a 20×22 header cell: x = 10 - 8 +
                // 1 = 3 and y = 11 - 8 = 3.
                Point p = new Point(rect.Width / 2 - m_CkBox.Width / 2 + 1, rect.Height / 2 - m_CkBox.Height / 2);
                m_CkBox.Location = p;
                // The three handlers work together. CheckedChanged bulk-writes rows,
                // CheckStateChanged re-arms ProcessChkedChange, and MouseClick reports the state
                // to subscribers.
                m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.CheckStateChanged += (m_CkBox_CheckStateChanged);
                m_CkBox.MouseClick += new MouseEventHandler(m_CkBox_MouseClick);
                // Added to the grid's own Controls, so its location is in grid coordinates, over
                // the header.
                sysDataGridViewMails.Controls.Add(m_CkBox);

                // Stays disabled until AssignDataTable receives a non-null table.
                m_CkBox.Enabled = false;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "MailsViewUserControl_Load", ex);
            }
        }

        private void m_CkBox_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckBox raises CheckedChanged, when Checked flips, before CheckStateChanged. By
                // the time this runs, a pending suppression has either been consumed already or
                // applied to a change, such as Checked to Indeterminate, that never raised
                // CheckedChanged. Resetting here keeps the flag from swallowing the next real
                // change.
                ProcessChkedChange = true; //If the header checkbox is changed due to row changed, it shouldnot repeat going to m_CkBox_CheckChanged
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", ex);
            }
        }

        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Forces a partial state to Unchecked before reporting, so subscribers get a plain
                // checked or unchecked value.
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
        /// Writes the header's state into the "Select All" value of every cached row. Checked
        /// writes true, and every other state writes false.
        /// </summary>
        private void m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {


                // Consumes a one-shot suppression. For example, when code sets Unchecked to
                // Checked after clearing the flag, the handler re-arms the flag and returns, and
                // no row is touched.
                if (ProcessChkedChange == false)
                {
                    ProcessChkedChange = true;
                    return;
                }


                if (m_CkBox.CheckState == CheckState.Checked)
                {

                    // With no cache table yet, nothing is written, but the grid is still
                    // refreshed.
                    if (null != this.sysDataGridViewMails.m_dtCacheSource)
                    {
                        for (int i = 0; i < this.sysDataGridViewMails.m_dtCacheSource.Rows.Count; i++)
                            this.sysDataGridViewMails.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }

                }
                else
                {
                    if (null != this.sysDataGridViewMails.m_dtCacheSource)
                    {
                        for (int i = 0; i < this.sysDataGridViewMails.m_dtCacheSource.Rows.Count; i++)
                            this.sysDataGridViewMails.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }

                }
                // Repaints so that the rewritten values show in the virtual-mode grid.
                this.sysDataGridViewMails.Refresh();

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }
        #endregion MailsViewUserControl_Load

        #region Grid Cell Painting
        private void sysDataGridViewMails_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Only header cells of Bitmap-typed columns are painted here. The image is read
                // from the "Image" extended property of the matching m_DataTable column, found by
                // grid column index.
                if (null != this.sysDataGridViewMails)
                {

                    // Draw interception columns images over the images that falled over system default behavior
                    if (e.RowIndex == -1 && this.m_DataTable.Columns[e.ColumnIndex].DataType == typeof(System.Drawing.Bitmap))
                    {
                        // The image is stretched to fill the whole header cell.
                        e.Graphics.DrawImage((Image)(m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"]), e.CellBounds);
                        // Do not call the base class paint for this time!
                        e.Handled = true;
                    }
                }
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_CellPainting", tExcp);
            }
        }
        #endregion

        #region sysDataGridViewMails_RowEnter
        private void sysDataGridViewMails_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }
        #endregion

        #region sysDataGridViewMails_RowsAdded
        private void sysDataGridViewMails_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Batch additions (more than one row) restore the header from CKBoxValue and the
                // current counts. A single added row instead receives CKBoxValue in its own cache
                // row.
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue == true)
                        {
                            if (this.sysDataGridViewMails.RowCount == this.sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                // The handler is also called directly, so the rows are written to
                                // true even when the CheckState assignment raised no
                                // CheckedChanged.
                                m_CkBox.CheckState = CheckState.Checked;
                                m_CkBox_CheckedChanged(sender, e);
                            }
                            else
                            {
                                // Only some rows are checked, so the header shows Indeterminate
                                // without rewriting the rows.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }

                        }
                        else
                        {
                            // If every row is already false, the bulk handler is still run to
                            // write false through the cache and repaint.
                            m_CkBox.CheckState = CheckState.Unchecked;
                            if (this.sysDataGridViewMails.RowCount == this.sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        // For example, with CKBoxValue true and a new row at index 7, the header
                        // becomes Checked and cache row 7 gets "Select All" = true.
                        m_CkBox.Checked = CKBoxValue;
                        if (CKBoxValue)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;
                        this.sysDataGridViewMails.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;

                    }
                    catch { }
                }

                // Walks only the newly added range. Rows whose "m_IsDeleted" value is true get a
                // red foreground in every cell; the cast needs a non-null bool in that column.
                for (int l_intRow = e.RowIndex; l_intRow < e.RowIndex + e.RowCount; l_intRow++)
                    if ((bool)(this.sysDataGridViewMails.m_dtCacheSource.Rows[l_intRow]["m_IsDeleted"]))

                    {
                        foreach (DataGridViewCell cell in this.sysDataGridViewMails.Rows[l_intRow].Cells)
                        {
                            cell.Style.ForeColor = Color.Red;
                        }


                    }
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_RowsAdded", tExcp);
            }
        }
        #endregion

        #region sysDataGridViewMails_MouseClick
        private void sysDataGridViewMails_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // HitTest returns -1 for the header row and for empty space below the rows, so
                // both are ignored.
                int rowIndex = this.sysDataGridViewMails.HitTest(e.X, e.Y).RowIndex;
                if (rowIndex < 0)
                    return;

                {
                    int columnIndex = this.sysDataGridViewMails.HitTest(e.X, e.Y).ColumnIndex;
                    // Only right-clicks act here. It selects just the clicked row and reports its
                    // Tag; left clicks go through CellClick.
                    if (e.Button == MouseButtons.Right)
                    {
                        sysDataGridViewMails.ClearSelection();
                        this.sysDataGridViewMails.Rows[rowIndex].Selected = true;
                        if (null != evt_RightClick)
                            evt_RightClick(this.sysDataGridViewMails["Tag", rowIndex].Value, rowIndex, columnIndex);
                    }

                }
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_MouseClick", tExcp);
            }
        }
        #endregion

        #region sysDataGridViewMails_ColumnHeaderMouseClick
        /// <summary>
        /// This event is raised when user click on header
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewMails_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // An empty grid has no first row to report.
                if (this.sysDataGridViewMails.RowCount == 0)
                    return;
                // Reports the first row's Tag without updating f_MailObj, so CellClick's duplicate
                // check still compares against the last clicked mail.
                object objTag = this.sysDataGridViewMails.Rows[0].Cells["Tag"].Value;
                if (objTag != null)
                {
                    if (null != this.eGetMailObject)
                    {
                        this.eGetMailObject(objTag);
                    }
                }
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_ColumnHeaderMouseClick", tExcp);
            }

        }

        #endregion

        #endregion EventHandlers

        #region IDisposable and Finalizer
        #region DisposeMembers

        /// <summary>
        /// Disposes the schema table and the grid. Failures are logged so that Dispose can go on to
        /// base.Dispose.
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                if (m_DataTable != null)
                    m_DataTable.Dispose();
                if (this.sysDataGridViewMails != null)
                    this.sysDataGridViewMails.Dispose();
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", tExcp);
            }
        }
        #endregion DisposeMembers

        #region Dispose

        /// <summary>
        /// This method is for implementing Dispose Pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                // Members are released only on explicit disposal, not during finalization.
                if (disposing)
                    DisposeMembers();
            }
            catch (Exception tExcp)
            {
                MainUserControl.LogError(CLASS_NAME, "  Dispose", tExcp);
            }

            // Runs even when member disposal failed, because that failure was caught above.
            base.Dispose(disposing);
        }
        #endregion void Dispose

        #endregion IDisposable and Finalizer

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Lays out a two-row table: a 26-pixel header panel with icon and folder label above a
        /// grid that fills the rest. The grid is read-only, in virtual mode, uses full-row
        /// selection, and has its click, paint, row-added and mouse handlers attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Section = new System.Windows.Forms.Panel();
            this.label_SectionName = new System.Windows.Forms.Label();
            this.pictureBox_SectionIcon = new System.Windows.Forms.PictureBox();
            this.sysDataGridViewMails = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMails)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewMails, 0, 1);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(448, 377);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // panel_Section
            // 
            this.panel_Section.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            this.panel_Section.Controls.Add(this.label_SectionName);
            this.panel_Section.Controls.Add(this.pictureBox_SectionIcon);
            this.panel_Section.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Section.Location = new System.Drawing.Point(0, 0);
            this.panel_Section.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Section.Name = "panel_Section";
            this.panel_Section.Size = new System.Drawing.Size(448, 26);
            this.panel_Section.TabIndex = 0;
            this.panel_Section.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Section_Paint);
            // 
            // label_SectionName
            // 
            this.label_SectionName.AutoSize = true;
            this.label_SectionName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SectionName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(80)))), ((int)(((byte)(138)))));
            this.label_SectionName.Location = new System.Drawing.Point(29, 1);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new System.Drawing.Size(44, 21);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Mail";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Image = GalneVan.Widgets.BriroNex.Properties.Resources.mail;
            this.pictureBox_SectionIcon.Location = new System.Drawing.Point(3, 1);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new System.Drawing.Size(24, 22);
            this.pictureBox_SectionIcon.TabIndex = 0;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysDataGridViewMails
            // 
            this.sysDataGridViewMails.AllowUserToAddRows = false;
            this.sysDataGridViewMails.AllowUserToDeleteRows = false;
            this.sysDataGridViewMails.AllowUserToResizeRows = false;
            this.sysDataGridViewMails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewMails.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewMails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysDataGridViewMails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewMails.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewMails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewMails.EnableHeadersVisualStyles = false;
            this.sysDataGridViewMails.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewMails.Location = new System.Drawing.Point(0, 26);
            this.sysDataGridViewMails.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewMails.Name = "sysDataGridViewMails";
            this.sysDataGridViewMails.PagingSize = 0;
            this.sysDataGridViewMails.ReadOnly = true;
            this.sysDataGridViewMails.RowHeadersVisible = false;
            this.sysDataGridViewMails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewMails.Size = new System.Drawing.Size(448, 351);
            this.sysDataGridViewMails.TabIndex = 1;
            this.sysDataGridViewMails.VirtualMode = true;
            this.sysDataGridViewMails.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewMails_CellClick);
            this.sysDataGridViewMails.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.sysDataGridViewMails_CellPainting);
            this.sysDataGridViewMails.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewMails_ColumnHeaderMouseClick);
            this.sysDataGridViewMails.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDataGridViewMails_RowsAdded);
            this.sysDataGridViewMails.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysDataGridViewMails_MouseClick);
            // 
            // MailsViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MailsViewUserControl";
            this.Size = new System.Drawing.Size(448, 377);
            this.Load += new System.EventHandler(this.MailsViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.panel_Section.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMails)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_Section;
        private System.Windows.Forms.PictureBox pictureBox_SectionIcon;
        private System.Windows.Forms.Label label_SectionName;
        /// <summary>
        /// The grid's m_dtCacheSource is the table that all row-check logic reads, writes, counts
        /// and refreshes.
        /// </summary>
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewMails;

        #endregion

        #region Delegates
        /// <summary>
        /// Signature of evt_TopCkBoxChecked; the argument is the select-all state being reported.
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);

        #region UpdateCtrlDel
        /// <summary>
        /// These delegates only wrap methods for Control.Invoke when a call arrives off the UI
        /// thread.
        /// </summary>
        private delegate void m_AssignDataTable(DataTable p_Dt);
        private delegate void m_Clear();

        #endregion

        #region RefreshDel
        private delegate void m_Refresh();
        #endregion

        #endregion Delegates
    }

    #endregion MailsViewUserControl
}
