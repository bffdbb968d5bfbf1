/*
 * Shows the rows of a DataTable in a read-only, virtual-mode grid and keeps a header "select all"
 * checkbox in step with a boolean "Select All" column held in the grid's m_dtCacheSource table.
 * The column-description constructor builds the grid columns, Load places the header checkbox over
 * column 0, and AssignDataTable later supplies rows and enables that checkbox. Clicks, the
 * keyboard shortcuts, header clicks and the arrival of a block starting at row 0 pass a row's
 * "Tag" value out through eGetCalendarObject; right clicks raise evt_RightClick. The
 * ProcessChkedChange flag lets code set the header state without the CheckedChanged handler
 * rewriting every row, and CKBoxValue carries the wanted header value into RowsAdded. The public
 * update and clear methods marshal to the grid's thread through Invoke.
 */
using System;
using System.Drawing;
using System.Data;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysDataGridView;
using System.Windows.Forms;

namespace GalneVan.Widgets.BriroNex
{
    public partial class CalendarsViewUserControl : MVPUserControlView
    {
        #region Constants
        /// <summary>
        /// Method-owner name passed to MainUserControl.LogError by every catch block in the class.
        /// </summary>
        private const string CLASS_NAME = "CalendarsViewUserControl";
        #endregion

        #region Members

        /// <summary>
        /// Header checkbox built in Load; it stays null if the "Select All" column is hidden or
        /// Load has not run, which is why most users of it test for null first.
        /// </summary>
        private CheckBox m_CkBox;
        /// <summary>
        /// Header value to apply when rows arrive; CheckCkBox and StoreCkBoxValue set it and
        /// RowsAdded copies it into the checkbox and into single added rows.
        /// </summary>
        private bool CKBoxValue = false;
        /// <summary>
        /// One-shot guard: when false, the next m_CkBox_CheckedChanged call resets it to true and
        /// returns without touching any row. Code sets it to false just before changing the header
        /// state to mirror row values, so mixed selections are not overwritten.
        /// </summary>
        private bool ProcessChkedChange = true;
        /// <summary>
        /// Column-description table from the constructor; CellPainting indexes it with grid column
        /// indexes, which only works because the constructor adds grid columns in the same order.
        /// It is null when the parameterless constructor is used.
        /// </summary>
        private DataTable m_DataTable = null;
        /// <summary>
        /// Holds the shortcut-key map that ProcessCmdKey refreshes on each key press.
        /// </summary>
        private Common m_objCommon = new Common();
        public bool HeaderCheckDisable;
        public bool HeaderCheckboxVal = false;
        #endregion

        #region Prototypes
        /// <summary>
        /// Raised with the "Tag" cell value of the row the user or code activates.
        /// </summary>
        public delegate void GetCalendarObject(object p_CalendarObj);
        public event GetCalendarObject eGetCalendarObject;

        /// <summary>
        /// Raised with a checked value when the header checkbox changes to all, to none, or from
        /// none to some rows selected.
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        /// <summary>
        /// Raised on a right click over a row with that row's "Tag" value and the clicked row and
        /// column indexes.
        /// </summary>
        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        public event del_RightClick evt_RightClick;

        /// <summary>
        /// These delegates let the public methods call themselves again through Invoke on the
        /// grid's owning thread.
        /// </summary>
        private delegate void m_AssignDataTable(DataTable p_Dt);
        private delegate void m_Clear();
        private delegate void m_Refresh();
        
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarsViewUserControl"/> class.
        /// </summary>
        public CalendarsViewUserControl()
        {
            // Builds only the designer layout; no grid columns are created on this path.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarsViewUserControl"/> class.
        /// </summary>
        /// <param name="p_ColsDataTable">Table describing the grid columns.</param>
        public CalendarsViewUserControl(DataTable p_ColsDataTable)
        {
            // Must run first, since it creates sysDataGridViewCalendar, which the loop below
            // fills.
            InitializeComponent();

            // Kept so CellPainting can read each column's type and its "Image" extended property.
            m_DataTable = p_ColsDataTable;
            DataGridViewColumn m_DataGridViewColumn = null;
            // One grid column per DataColumn, in table order, so grid column i always describes
            // m_DataTable.Columns[i].
            foreach (DataColumn tmpColumn in p_ColsDataTable.Columns)
            {
                // Boolean columns become checkbox columns, Image or Bitmap columns become image
                // columns, and every other type becomes a text column.
                if (tmpColumn.DataType == typeof(Boolean))
                    m_DataGridViewColumn = new DataGridViewCheckBoxColumn();
                else if (tmpColumn.DataType == typeof(Image) || tmpColumn.DataType == typeof(Bitmap))
                {
                    m_DataGridViewColumn = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells draw nothing instead of the grid's
                    // default placeholder image.
                    m_DataGridViewColumn.DefaultCellStyle.NullValue = null;
                }
                else
                    m_DataGridViewColumn = new DataGridViewTextBoxColumn();

                // The "Select All" column and any Bitmap column get a fixed, centred, 20-pixel
                // column with empty header text: the checkbox header later hosts m_CkBox and
                // Bitmap headers are drawn by CellPainting.
                if (tmpColumn.ColumnName == "Select All" || tmpColumn.DataType == typeof(Bitmap))
                {
                    m_DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    m_DataGridViewColumn.Name = tmpColumn.ColumnName;
                    m_DataGridViewColumn.HeaderText = "";
                    m_DataGridViewColumn.Width = 20;
                    m_DataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    m_DataGridViewColumn.Resizable = DataGridViewTriState.False;
                }
                else
                    m_DataGridViewColumn.Name = tmpColumn.ColumnName;
                // Gives the grid column the same value type as the source column so cell values
                // are handled by their real type.
                m_DataGridViewColumn.ValueType = tmpColumn.DataType;
                // A missing "Hidden" property reads as null, which Convert.ToBoolean turns into
                // false, so such columns stay visible.
                if (Convert.ToBoolean(tmpColumn.ExtendedProperties["Hidden"]) == true)
                    m_DataGridViewColumn.Visible = false;

                sysDataGridViewCalendar.Columns.Add(m_DataGridViewColumn);
            }

        }

        #endregion

        #region Interface Methods
        /// <summary>
        /// Used to assign the DataTable to Grid
        /// </summary>
        /// <param name="p_DataTable"></param>
        public void AssignDataTable(DataTable p_DataTable)
        {
            // Any failure here is logged rather than thrown to the caller.
            try
            {
                // Calls from a worker thread are re-sent to the grid's thread with the same table,
                // then return after that call completes.
                if (sysDataGridViewCalendar.InvokeRequired)
                {
                    sysDataGridViewCalendar.Invoke(new m_AssignDataTable(AssignDataTable), p_DataTable);
                }
                else
                {
                    // The table, even a null one, becomes the grid's virtual source; only a
                    // non-null table turns the header checkbox back on.
                    sysDataGridViewCalendar.SetVirtualDataSource(p_DataTable);
                    if (p_DataTable != null)
                        if (m_CkBox != null) m_CkBox.Enabled = true;
                }
            } catch(Exception e) {MainUserControl.LogError (CLASS_NAME , "AssignDataTable" , e);}
        }

        /// <summary>
        /// Used to Check the m_CkBox Control
        /// </summary>
        /// <param name="p_Check"></param>
        public void CheckCkBox(bool p_Check)
        {
            // Failures are logged; with no header checkbox the assignment below throws after
            // CKBoxValue is already stored.
            try
            {
                CKBoxValue = p_Check;
                // If this changes Checked, CheckedChanged runs and, unless ProcessChkedChange is
                // false, writes the value into every cached row.
                m_CkBox.Checked = p_Check;
            } catch (Exception e) { MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e); }
        }
        /// <summary>
        /// Used to Update the Calendar with Current FolderName
        /// </summary>
        /// <param name="p_folderName"></param>
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                // Sets the section heading text directly, without the thread check the other
                // public methods make.
                label_SectionName.Text = p_folderName;
            } catch (Exception e) { MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", e); }
        }
        /// <summary>
        /// Used to update the Calendars view User Contol
        /// </summary>
        public void UpdateCalendarsViewUserCtrl()
        {
            try
            {
                // Same thread hand-off as AssignDataTable, then the grid's own UpdateSysGridView
                // redraws it; failures are logged under the name "Refresh".
                if (sysDataGridViewCalendar.InvokeRequired)
                {
                    sysDataGridViewCalendar.Invoke(new m_Refresh(UpdateCalendarsViewUserCtrl));
                }
                else
                {
                    sysDataGridViewCalendar.UpdateSysGridView();
                }
            } catch (Exception e) { MainUserControl.LogError(CLASS_NAME, "Refresh", e); }
        }

        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {

        }

        ///<summary>
        ///Added to catch Key press
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The shortcut map is reloaded from ResourceFetcher.LocalManager on every key, keyed
            // by the integer value of keyData, so modifier keys are part of the key.
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            string str_forkeydown = "";

            // Keys absent from the map go straight to the base handler.
            if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
            {
                if (m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out str_forkeydown))
                {
                    switch (str_forkeydown)
                    {
                        // Sends the CellClick handler the row below the current cell, so listeners
                        // receive that row's Tag; past the last row the row lookup throws and
                        // CellClick logs it.
                        case "down":
                            if (sysDataGridViewCalendar.CurrentCell != null)
                                sysDataGridViewCalendar_CellClick(sysDataGridViewCalendar, new DataGridViewCellEventArgs(sysDataGridViewCalendar.CurrentCell.ColumnIndex + 1, sysDataGridViewCalendar.CurrentCell.RowIndex + 1));
                            break;
                        // Same for the row above; from row 0 the row index becomes -1 and
                        // CellClick ignores it.
                        case "up":
                            if (sysDataGridViewCalendar.CurrentCell != null)
                                sysDataGridViewCalendar_CellClick(sysDataGridViewCalendar, new DataGridViewCellEventArgs(sysDataGridViewCalendar.CurrentCell.ColumnIndex - 1, sysDataGridViewCalendar.CurrentCell.RowIndex - 1));
                            break;
                        // Toggles the current row's selection and recomputes the header: all rows
                        // clear gives Unchecked and raises false, all rows set gives Checked and
                        // raises true, and a mix gives Indeterminate.
                        case "check":
                            if (sysDataGridViewCalendar.CurrentCell == null || m_CkBox == null)
                                break;
                            // Reads the value from grid column 0 but writes by the name "Select
                            // All", so "Select All" has to be the first column.
                            if (bool.Parse(this.sysDataGridViewCalendar[0, this.sysDataGridViewCalendar.CurrentCell.RowIndex].Value.ToString()))
                            {
                                sysDataGridViewCalendar.m_dtCacheSource.Rows[sysDataGridViewCalendar.CurrentCell.RowIndex]["Select All"] = false;
                                // Example: with 5 rows, after clearing this row, if Select finds 5
                                // rows with false then none is selected and the header becomes
                                // Unchecked.
                                if (sysDataGridViewCalendar.RowCount == sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = false").Length)
                                {
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        // Suppresses CheckedChanged so this header change does not
                                        // rewrite every row.
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Unchecked;
                                        if (evt_TopCkBoxChecked != null)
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
                            else
                            {
                                sysDataGridViewCalendar.m_dtCacheSource.Rows[sysDataGridViewCalendar.CurrentCell.RowIndex]["Select All"] = true;
                                if (sysDataGridViewCalendar.RowCount == sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = true").Length)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Checked;
                                        if (evt_TopCkBoxChecked != null)
                                            evt_TopCkBoxChecked(true);
                                    }
                                }
                                else
                                {
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        // Moving from Unchecked to a partial selection tells
                                        // listeners that some rows are now selected; moving down
                                        // from Checked raises nothing.
                                        if (m_CkBox.CheckState == CheckState.Unchecked && evt_TopCkBoxChecked != null)
                                            evt_TopCkBoxChecked(true);
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                                }
                            }
                            // Repaints so the grid shows the changed cached value.
                            sysDataGridViewCalendar.Refresh();
                            break;
                        // Flips the header between all and none; the state change runs
                        // CheckedChanged to rewrite every row, and the MouseClick handler then
                        // raises evt_TopCkBoxChecked with the new value.
                        case "checkall":
                            if (m_CkBox == null)
                                break;
                            if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                m_CkBox.CheckState = CheckState.Checked;
                            else
                                m_CkBox.CheckState = CheckState.Unchecked;
                            m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0));
                            // Selected rows are drawn white on black from here on, since nothing
                            // in this class restores the earlier selection colours.
                            sysDataGridViewCalendar.DefaultCellStyle.SelectionBackColor = Color.White;
                            sysDataGridViewCalendar.DefaultCellStyle.SelectionForeColor = Color.Black;
                            break;
                        // A mapped key with an action name not listed here gets the base handling.
                        default:
                            return base.ProcessCmdKey(ref msg, keyData);
                    }
                }
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            // Returning false reports the key as not handled, so the grid still processes it after
            // the actions above.
            return false;
        }

        /// <summary>
        /// To clear the Current Folder App Data in Grid
        /// </summary>
        public void ClearCatchedGridValue()
        {
            // Thread hand-off as in AssignDataTable; the header checkbox is disabled until the
            // next non-null AssignDataTable.
            try
            {
                if (sysDataGridViewCalendar.InvokeRequired)
                {
                    sysDataGridViewCalendar.Invoke(new m_Clear(ClearCatchedGridValue));
                }
                else
                {
                    // Clear the Rows - To free Memory
                    sysDataGridViewCalendar.Rows.Clear();
                    // Unlike ClearCalendarViewUserCtrl, this also clears the grid's own cached
                    // data through ClearSysGridView.
                    sysDataGridViewCalendar.ClearSysGridView();
                    if (m_CkBox != null) m_CkBox.Enabled = false;
                }
            }
            catch (Exception e) { MainUserControl.LogError(CLASS_NAME, "ClearCalendarViewUserCtrl", e); }
        }

        /// <summary>
        /// Used to clear the Calendarview Grid Value
        /// </summary>
        public void ClearCalendarViewUserCtrl()
        {
            // Clears only the displayed rows and disables the header checkbox; the grid's cache is
            // left as it is.
            try
            {
                if (sysDataGridViewCalendar.InvokeRequired)
                {
                    sysDataGridViewCalendar.Invoke(new m_Clear(ClearCalendarViewUserCtrl));
                }
                else
                {
                    // Clear the Rows - To free Memory
                    sysDataGridViewCalendar.Rows.Clear();
                    if (m_CkBox != null) m_CkBox.Enabled = false;
                }
            } catch (Exception e) { MainUserControl.LogError(CLASS_NAME, "ClearCalendarViewUserCtrl", e); }
        }

        /// <summary>
        /// Used to store CheckBox Value without Checking the checkbox
        /// </summary>
        /// <param name="p_Check"></param>
        public void StoreCkBoxValue(bool p_Check)
        {
            // Stores the value without touching the checkbox, so no row changes until RowsAdded
            // applies it.
            try
            {
                CKBoxValue = p_Check;
            }
            catch (Exception e) { MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e); }
        }

        #endregion

        /// <summary>
        /// Header clicks (row -1) are ignored; any other row passes its "Tag" value out if both the
        /// value and a subscriber exist. The keyboard and RowsAdded also call this directly.
        /// </summary>
        private void sysDataGridViewCalendar_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1) return;
                object m_CalendarObj = sysDataGridViewCalendar.Rows[e.RowIndex].Cells["Tag"].Value;
                if (m_CalendarObj != null && eGetCalendarObject != null) eGetCalendarObject(m_CalendarObj);
            }
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_CellClick", err); }
        }

        /// <summary>
        /// Failures, such as a grid without a "Select All" column, are logged and leave m_CkBox
        /// null.
        /// </summary>
        private void CalendarsViewUserControl_Load(Object sender, EventArgs e)
        {
            try
            {
                // With the "Select All" column hidden no header checkbox is created and m_CkBox
                // stays null.
                if (!sysDataGridViewCalendar.Columns["Select All"].Visible) return;//for maildistribution
                //Call this for adding the CheckBox to header
                m_CkBox = new CheckBox();
                // Row index -1 gives column 0's header rectangle, used to centre the 16x16 box;
                // for a 20x26 header the box lands at x = 10 - 8 + 1 = 3, y = 13 - 8 = 5.
                Rectangle rect = sysDataGridViewCalendar.GetCellDisplayRectangle(0, -1, true);
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = Color.Transparent;
                Point p2 = new Point(rect.Width / 2 - m_CkBox.Width / 2 + 1, rect.Height / 2 - m_CkBox.Height / 2);
                m_CkBox.Location = p2;
                m_CkBox.CheckedChanged += new System.EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new System.Windows.Forms.MouseEventHandler(m_CkBox_MouseClick);
                sysDataGridViewCalendar.Controls.Add(m_CkBox);
                // Starts disabled until AssignDataTable supplies a non-null table.
                m_CkBox.Enabled = false;
            }
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "CalendarsViewUserControl_Load", err); }
        }

        /// <summary>
        /// To Change the CheckBox in "Indeterminate" state to "Uncheck" when Clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Turns an Indeterminate header into Unchecked, which also runs CheckedChanged and can
            // clear every row, then reports the resulting Checked value; ProcessCmdKey calls this
            // too.
            try
            {
                if (m_CkBox.CheckState == CheckState.Indeterminate)
                    m_CkBox.CheckState = CheckState.Unchecked;
                if (evt_TopCkBoxChecked != null)
                    evt_TopCkBoxChecked(m_CkBox.Checked);
            } catch(Exception err) { MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", err); }
        }

        /// <summary>
        /// To Update and bound Check values in Grid DataTable when CheckBox state changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Failures while writing rows are logged and the repaint is skipped.
            try
            {
                // Return If ProcessChkedChange is not true
                if (ProcessChkedChange != true)
                {
                    // The guard is consumed here, so it suppresses only one change.
                    ProcessChkedChange = true;
                    return;
                }
                // Checked marks every cached row selected; any other state, Indeterminate
                // included, clears every row.
                if (m_CkBox.CheckState == CheckState.Checked)
                {
                    if (sysDataGridViewCalendar.m_dtCacheSource != null)
                        for (int i = 0; i < sysDataGridViewCalendar.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewCalendar.m_dtCacheSource.Rows[i]["Select All"] = true;
                }
                else
                {
                    if (sysDataGridViewCalendar.m_dtCacheSource != null)
                        for (int i = 0; i < sysDataGridViewCalendar.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewCalendar.m_dtCacheSource.Rows[i]["Select All"] = false;
                } 
                // Repaints so the grid shows the rewritten values.
                sysDataGridViewCalendar.Refresh();
            }
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", err); }
        }

        /// <summary>
        /// To Add (grid Header) User Selected Image to Grid Header.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewCalendar_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Failures, for example with no column table, are logged on each paint call.
            try
            {
                // For header cells of Bitmap columns the image stored in the column's "Image"
                // extended property is stretched over the whole cell, and Handled stops the
                // default header painting.
                if (sysDataGridViewCalendar != null)
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(Bitmap))
                    {
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                        e.Handled = true;
                    }
            }
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_CellPainting", err); }
        }

        private void sysDataGridViewCalendar_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// A block of several rows updates the header from the cached values, while a single row
        /// gets CKBoxValue itself; after that row 0 may be reported and deleted rows are coloured.
        /// </summary>
        private void sysDataGridViewCalendar_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Inner catches are empty, so a missing header checkbox or cache here does not
                // stop the colouring below.
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue == true)
                        {
                            // All cached rows already selected: set Checked and call
                            // CheckedChanged directly so every row is written and the grid
                            // repainted.
                            if (sysDataGridViewCalendar.RowCount == sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                m_CkBox.CheckState = CheckState.Checked;
                                m_CkBox_CheckedChanged(sender, e);
                            }
                            else
                            {
                                // Partial selection: show Indeterminate while the guard keeps row
                                // values as they are.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else
                        {
                            // Header off; if every cached row is already false, CheckedChanged
                            // runs once to write and repaint.
                            m_CkBox.CheckState = CheckState.Unchecked;
                            if (sysDataGridViewCalendar.RowCount == sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        // Example: CKBoxValue true and one row added at index 7 gives a Checked
                        // header and row 7's "Select All" set to true.
                        m_CkBox.Checked = CKBoxValue;
                        if (CKBoxValue == true)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;
                        // Used to update the individual row check value.
                        sysDataGridViewCalendar.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                    }
                    catch { }
                }
                // When the added block starts at row 0, that row is reported through the click
                // handler so listeners get the first row's Tag.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs e1 = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewCalendar_CellClick(sender, e1);
                }
                //Selecting deleted mails row
                for (int l_intRow = e.RowIndex; l_intRow < e.RowIndex + e.RowCount; l_intRow++)
                    if ((bool)sysDataGridViewCalendar.m_dtCacheSource.Rows[l_intRow]["m_IsDeleted"])
                    {
                        // Rows whose cached "m_IsDeleted" is true get red text in every cell; a
                        // value that is not a bool makes the cast throw, and the outer catch logs
                        // it and stops the loop.
                        foreach (DataGridViewCell rowtoUpdate in sysDataGridViewCalendar.Rows[l_intRow].Cells)
                        {
                            rowtoUpdate.Style.ForeColor = Color.Red;
                        }
                    }
            }
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_RowsAdded", err); }
        }


        /// <summary>
        /// Clicks on headers or empty space (hit-test row -1) are ignored.
        /// </summary>
        private void sysDataGridViewCalendar_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (sysDataGridViewCalendar.HitTest(e.X, e.Y).RowIndex < 0) return;
                int RowIndex = sysDataGridViewCalendar.HitTest(e.X, e.Y).RowIndex;
                int ColumnIndex = sysDataGridViewCalendar.HitTest(e.X, e.Y).ColumnIndex;
                // A right click makes the clicked row the only selected row before reporting it.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    //Deselect old rows if any
                    sysDataGridViewCalendar.ClearSelection();
                    //select new one
                    sysDataGridViewCalendar.Rows[RowIndex].Selected = true;
                    if (evt_RightClick != null)
                        evt_RightClick(sysDataGridViewCalendar["Tag", RowIndex].Value, RowIndex, ColumnIndex);
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // A left click in the "Select All" column syncs the header with the row values
                    // as they stand now, using the same all, none or mixed rules as the "check"
                    // shortcut.
                    if (ColumnIndex == sysDataGridViewCalendar.Columns["Select All"].Index)
                    {
                        if (Convert.ToBoolean(sysDataGridViewCalendar[ColumnIndex, RowIndex].Value) == true)
                        {

                            // Example: 4 rows, this cell true and Select finding 4 true rows gives
                            // Checked and raises true.
                            if (sysDataGridViewCalendar.RowCount == sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = true").Length)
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
                                    // Going from none selected to some raises true; going down
                                    // from Checked raises nothing.
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        evt_TopCkBoxChecked(true);
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else if (Convert.ToBoolean(sysDataGridViewCalendar[ColumnIndex, RowIndex].Value) == false)
                        {
                            if (sysDataGridViewCalendar.RowCount == sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = false").Length)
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
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_MouseClick", err); }
        }

        private void sysDataGridViewCalendar_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // After any header click the first row's Tag is reported; an empty grid does
                // nothing.
                if (sysDataGridViewCalendar.RowCount == 0) return;
                object m_CalendarObj = sysDataGridViewCalendar.Rows[0].Cells["Tag"].Value;
                if (m_CalendarObj != null && eGetCalendarObject != null)
                    eGetCalendarObject(m_CalendarObj);
            }
            catch (Exception err) { MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_ColumnHeaderMouseClick", err); }
        }
        ///<summary>
        /// This method is used for releasing the objects and memory allocated to the controls
        /// </summary>
        protected void DisposeMembers()
        {
            // Called only from Dispose(true); disposes the column table supplied to the
            // constructor, so callers must not reuse it after the control is disposed.
            try
            {
                if (m_DataTable != null) m_DataTable.Dispose();
                if (sysDataGridViewCalendar != null) sysDataGridViewCalendar.Dispose();
            }
            catch (Exception ex) { MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex); }
        }
        ///<summary>
        /// This method is used to dispose the components that we created while creating the view object 
        /// </summary><param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components go first, then this class's members, and the base control last.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                if (disposing) DisposeMembers();
            }
            catch (Exception ex) { MainUserControl.LogError(CLASS_NAME, "  Dispose", ex); }
            base.Dispose(disposing);
        }

    }
}
