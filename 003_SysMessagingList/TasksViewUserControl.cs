/*
 * Shows a task list as a virtual-mode grid under a header strip holding a section name and an
 * icon. The constructor builds one grid column per column of a schema DataTable, and
 * AssignDataTable later hands row data to the grid; the clear methods empty it again. When the
 * "Select All" column is visible, Load lays a checkbox over its header. Grid clicks, mapped
 * shortcut keys and row additions keep that checkbox's Checked, Unchecked and Indeterminate states
 * in step with the "Select All" values in the grid's m_dtCacheSource, and the ProcessChkedChange
 * flag stops CheckedChanged from rewriting every row when the state is set from code. Row picks,
 * header-checkbox changes and right-clicks are passed to listeners through events, and the public
 * grid methods re-run themselves on the grid's thread through Invoke.
 */
#region Using Directives
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Tools.SysMVPCommon;
#endregion

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Class to handle task user control
    /// </summary>
    public class TasksViewUserControl : MVPUserControlView
    {
        /// <summary>
        /// Variable to store class name
        /// </summary>
        private const string CLASS_NAME = "TasksViewUserControl";
        /// <summary>
        /// Variable to store the checkbox
        /// </summary>
        private CheckBox m_CkBox = null;
        /// <summary>
        /// Variable to store the check box value
        /// </summary>
        private bool CKBoxValue = false;
        /// <summary>
        /// Variable to get the check box status
        /// </summary>
        private bool ProcessChkedChange = true;
        /// <summary>
        /// Variable to assign the table with value
        /// </summary>
        private DataTable m_DataTable = null;

        /// <summary>
        /// public variables to store values
        /// </summary>
        public bool HeaderCheckDisable;
        public bool HeaderCheckboxVal;

        /// <summary>
        /// Raised with the value in the "Tag" column of a row: the clicked row, the next or
        /// previous row for the up and down keys, the first row added, or row 0 after a column
        /// header click.
        /// </summary>
        public delegate void GetTaskObject(object p_TaskObj);
        public event GetTaskObject eGetTaskObject;
        /// <summary>
        /// Raised with the new selection state of the header checkbox when it is clicked, toggled
        /// by key, or brought to Checked or Unchecked by row edits.
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        /// <summary>
        /// Raised on a right-click over a row, with that row's "Tag" value and the row and column
        /// indices returned by the hit test.
        /// </summary>
        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        public event del_RightClick evt_RightClick;

        /// <summary>
        /// Holds the shortcut-key dictionary that ProcessCmdKey copies in from
        /// ResourceFetcher.LocalManager on every key press.
        /// </summary>
        private Common m_objCommon = new Common();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Two rows: a fixed 26-pixel strip with the icon and section name, and the grid filling
        /// the rest.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel_Main;
        private Panel panel_Section;
        private Label label_SectionName;
        private PictureBox pictureBox_SectionIcon;
        private SysDataGridView sysDataGridViewTasks;

        #region Constructors

        /// <summary>
        /// Constructor..
        /// </summary>
        public TasksViewUserControl()
        {
            // Builds only the designer layout and no grid columns; handlers that look up "Select
            // All" or "Tag" by name need the columns that the schema constructor creates.
            InitializeComponent();
        }

        /// <summary>
        /// Overloaded Constructor..
        /// </summary>
        /// <param name="p_ColsDataTable"></param>
        public TasksViewUserControl(DataTable p_ColsDataTable)
        {
            try
            {
                InitializeComponent();

                #region Fill Rows and Cols datatable
                // Kept so CellPainting can read a column's DataType and "Image" extended property
                // by grid column index; this works because grid columns are added in the same
                // order as the schema columns.
                m_DataTable = p_ColsDataTable;
                //get the columns
                DataGridViewColumn m_NewColumn = null;
                foreach (DataColumn m_column in p_ColsDataTable.Columns)
                {
                    // The cell type follows the data type: Boolean gives a checkbox column, Image
                    // or Bitmap gives an image column, and anything else gives a text column.
                    if (m_column.DataType == typeof(Boolean))
                        m_NewColumn = new DataGridViewCheckBoxColumn();
                    else if (m_column.DataType == typeof(Image) || m_column.DataType == typeof(Bitmap))
                    {
                        m_NewColumn = new DataGridViewImageColumn();
                        // With NullValue set to null, an empty image cell draws nothing rather
                        // than the image column's default missing-image picture.
                        m_NewColumn.DefaultCellStyle.NullValue = null;
                    }
                    else
                        m_NewColumn = new DataGridViewTextBoxColumn();

                    // The "Select All" column and Bitmap columns become fixed 20-pixel, centred,
                    // non-resizable columns with no header text; the header of a Bitmap column is
                    // drawn as an image in CellPainting.
                    if ((m_column.ColumnName == "Select All") || m_column.DataType == typeof(Bitmap))
                    {
                        m_NewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        m_NewColumn.Name = m_column.ColumnName;
                        m_NewColumn.HeaderText = "";
                        m_NewColumn.Width = 20;
                        m_NewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        m_NewColumn.Resizable = DataGridViewTriState.False;
                    }
                    else
                    {
                        m_NewColumn.Name = m_column.ColumnName;
                    }

                    // Convert.ToBoolean returns false for a missing (null) "Hidden" property, so a
                    // column is hidden only when the property is set to true.
                    if (Convert.ToBoolean(m_column.ExtendedProperties["Hidden"]))
                        m_NewColumn.Visible = false;

                    sysDataGridViewTasks.Columns.Add(m_NewColumn);
                }
                // Fill mode shares the free width among the text columns, while the 20-pixel
                // columns keep their width because their AutoSizeMode is None.
                sysDataGridViewTasks.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                #endregion Fill Rows and Cols datatable

            }
            catch (Exception e)
            {
                // Any failure is logged, and the columns added before it stay in the grid.
                MainUserControl.LogError(CLASS_NAME, "TasksViewUserControl", e);
            }
        }
        #endregion Constructors

        #region Assign Datatable
        /// <summary>
        /// Delegate type used to marshal AssignDataTable onto the grid's thread.
        /// </summary>
        delegate void m_AssignDataTable(DataTable p_Dt);
        /// <summary>
        /// Function to fill the datatable
        /// </summary>
        /// <param name="p_DataTable"></param>
        public void AssignDataTable(DataTable p_DataTable)
        {
            try
            {
                // Off the UI thread the method calls itself again through Invoke, which blocks
                // until the UI thread has run it, and then returns so the work is not done twice.
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    sysDataGridViewTasks.Invoke(new m_AssignDataTable(AssignDataTable), p_DataTable);
                    return;
                }
                sysDataGridViewTasks.SetVirtualDataSource(p_DataTable);
                // Double buffering is turned on again each time data is assigned, to cut flicker
                // while the virtual grid repaints.
                DoubleBuffered(sysDataGridViewTasks, true);

                // The header checkbox is created disabled in Load and disabled by both clear
                // methods, so it becomes usable only once a non-null table arrives; it is null
                // when the "Select All" column was hidden at load.
                if (p_DataTable != null && m_CkBox != null)
                    m_CkBox.Enabled = true;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        #endregion Assign Datatable

        #region  SysdatagridviewProperty
        /// <summary>
        /// DoubleBuffered is a protected property of Control, so it is reached through reflection
        /// with the NonPublic and Instance flags on the grid's runtime type.
        /// </summary>
        public void DoubleBuffered(SysDataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
        #endregion
        #region API Check Check
        /// <summary>
        /// Function to change the check state
        /// </summary>
        /// <param name="p_Check"></param>
        public void CheckCkBox(bool p_Check)
        {
            try
            {
                // The stored value is what RowsAdded applies to later rows; setting Checked also
                // raises CheckedChanged, which rewrites "Select All" in every cached row unless
                // ProcessChkedChange is false. If the checkbox was never created, the resulting
                // exception is logged.
                CKBoxValue = p_Check;
                m_CkBox.Checked = p_Check;

            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }
        #endregion API Check Check

        #region API UpdateCurrentFolderName

        /// <summary>
        /// Function to update the current folder name
        /// </summary>
        /// <param name="p_folderName"></param>
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                // The label auto-sizes, so a longer folder name widens it to the right of the
                // icon.
                label_SectionName.Text = p_folderName;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        #endregion API UpdateCurrentFolderName

        delegate void m_Refresh();
        /// <summary>
        /// Function to refresh the datatable
        /// </summary>
        public void UpdateTasksViewUserCtrl()
        {
            try
            {
                // Same marshaling pattern as AssignDataTable: re-invoke on the grid's thread, then
                // return.
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    sysDataGridViewTasks.Invoke(new m_Refresh(UpdateTasksViewUserCtrl));
                    return;
                }
                sysDataGridViewTasks.UpdateSysGridView();
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", e);
            }
        }

        /// <summary>
        /// Delegate type shared by both clear methods for Invoke marshaling.
        /// </summary>
        delegate void m_Clear();
        /// <summary>
        /// Function to clear the data table
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    sysDataGridViewTasks.Invoke(new m_Clear(ClearCatchedGridValue));
                    return;
                }
                // Removes the displayed rows first and then has the grid clear its own cached
                // data; ClearTasksViewUserCtrl does only the first of these two steps.
                sysDataGridViewTasks.Rows.Clear();
                sysDataGridViewTasks.ClearSysGridView();
                // The header checkbox stays disabled until AssignDataTable supplies a non-null
                // table again.
                if(m_CkBox != null)
                m_CkBox.Enabled = false;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearTasksViewUserCtrl", e);
            }
        }

        /// <summary>
        /// Method for processing the command keys
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key map is read again on each key press and is keyed by the integer value of
            // Keys, which includes modifier bits, so Ctrl+A and A are separate entries.
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            // Unmapped keys leave this string empty, which falls through to the default branch and
            // ordinary key handling.
            string tempString = "";
            if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
            {
                m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out tempString);
            }
            switch (tempString)
            {
                // Simulates a click on the row below, which publishes that row's Tag but does not
                // move the current cell; CellClick uses only the row index. For example, with row
                // 3 current, the Tag of row 4 is sent.
                case "down":
                    if (sysDataGridViewTasks.CurrentCell != null)
                        sysDataGridViewTasks_CellClick(sysDataGridViewTasks, new DataGridViewCellEventArgs(sysDataGridViewTasks.CurrentCell.ColumnIndex + 1, sysDataGridViewTasks.CurrentCell.RowIndex + 1));
                    break;
                // Above row 0 the simulated row index is -1, which CellClick ignores.
                case "up":
                    if (sysDataGridViewTasks.CurrentCell != null)
                        sysDataGridViewTasks_CellClick(sysDataGridViewTasks, new DataGridViewCellEventArgs(sysDataGridViewTasks.CurrentCell.ColumnIndex - 1, sysDataGridViewTasks.CurrentCell.RowIndex - 1));
                    break;
                // Toggles the current row's "Select All" value in the cached table, reading the
                // value from grid column 0, and then sets the header checkbox from how many cached
                // rows are selected.
                case "check":
                    if (sysDataGridViewTasks.CurrentCell == null || m_CkBox == null)
                        break;
                    if (!Boolean.Parse(sysDataGridViewTasks[0, sysDataGridViewTasks.CurrentCell.RowIndex].Value.ToString()))
                    {
                        sysDataGridViewTasks.m_dtCacheSource.Rows[sysDataGridViewTasks.CurrentCell.RowIndex]["Select All"] = true;
                        // With 5 rows and 4 already selected, selecting the fifth gives 5 matching
                        // rows, equal to RowCount, so the header becomes Checked and listeners get
                        // true.
                        if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All]= true").Length)
                        {
                            if (m_CkBox.CheckState != CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                            {
                                // ProcessChkedChange is cleared before each state change made from
                                // code so that, when CheckedChanged fires, the handler resets the
                                // flag and skips rewriting every row.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Checked;
                                if (evt_TopCkBoxChecked != null)
                                    evt_TopCkBoxChecked(true);
                            }
                        }
                        else
                        {
                            // A partial selection makes the header Indeterminate; when it was
                            // Unchecked, listeners are first told true because at least one row is
                            // now selected.
                            if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (evt_TopCkBoxChecked != null)
                                        evt_TopCkBoxChecked(true);
                                }
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                    else
                    {
                        if (Boolean.Parse(sysDataGridViewTasks[0, sysDataGridViewTasks.CurrentCell.RowIndex].Value.ToString()))
                        {
                            sysDataGridViewTasks.m_dtCacheSource.Rows[sysDataGridViewTasks.CurrentCell.RowIndex]["Select All"] = false;
                            // When no row remains selected, the header drops to Unchecked and
                            // listeners get false; a partial selection makes it Indeterminate with
                            // no event.
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All]= false").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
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
                    }
                    // Repaints so the checkbox cells show the updated cached values.
                    sysDataGridViewTasks.Refresh();
                    break;
                // Works only from a definite state: it flips Checked and Unchecked, which raises
                // CheckedChanged to mark every row, and then runs the click handler so listeners
                // get the new value.
                case "checkall":
                    if (m_CkBox != null && m_CkBox.CheckState != CheckState.Indeterminate)
                    {
                        if (m_CkBox.CheckState == CheckState.Checked)
                            m_CkBox.CheckState = CheckState.Unchecked;
                        else
                            m_CkBox.CheckState = CheckState.Checked;
                        m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

                        // White selection colours keep the current row from showing a highlight
                        // after a bulk toggle.
                        sysDataGridViewTasks.DefaultCellStyle.SelectionBackColor = Color.White;
                        sysDataGridViewTasks.DefaultCellStyle.SelectionForeColor = Color.Black;
                    }
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
            // Mapped actions return false, so the key is not reported as consumed.
            return false;
        }

        /// <summary>
        /// Empties the displayed rows and disables the header checkbox, but unlike
        /// ClearCatchedGridValue leaves the grid's cached data alone.
        /// </summary>
        public void ClearTasksViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    sysDataGridViewTasks.Invoke(new m_Clear(ClearTasksViewUserCtrl));
                    return;
                }
                sysDataGridViewTasks.Rows.Clear();
                if(m_CkBox != null)
                m_CkBox.Enabled = false;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        #region API StoreCkBoxValue
        /// <summary>
        /// Function to store the value of the control
        /// </summary>
        /// <param name="p_Check"></param>
        public void StoreCkBoxValue(bool p_Check)
        {
            try
            {
                // Only records the value used by RowsAdded and CheckCkBox; the checkbox and the
                // rows are not changed.
                CKBoxValue = p_Check;

            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e);
            }
        }
        #endregion API StoreCkBoxValue

        #region User control events

        /// <summary>
        /// Function to handle the cell click value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewTasks_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column header clicks have row index -1 and publish nothing here.
                if (e.RowIndex == -1)
                    return;

                // Rows whose "Tag" cell is null raise no event; an out-of-range row index throws
                // and is logged below.
                object point = sysDataGridViewTasks.Rows[e.RowIndex].Cells["Tag"].Value;
                if (point != null && eGetTaskObject != null)
                {
                    eGetTaskObject(point);
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Function to handle the load function of the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TasksViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                // If checkbox is not visible return
                if (!sysDataGridViewTasks.Columns["Select All"].Visible)
                    return;

                m_CkBox = new CheckBox();
                // Only the size of the header rectangle of grid column 0 is used, so the box is
                // centred in the header of the leftmost column. For a 20x24 header the location is
                // (20/2 - 16/2 + 1, 24/2 - 16/2) = (3, 4).
                Rectangle m_HeaderSize = sysDataGridViewTasks.GetCellDisplayRectangle(0, -1, true);
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = Color.Transparent;
                Point p = new Point(m_HeaderSize.Width / 2 - m_CkBox.Width / 2 + 1, m_HeaderSize.Height / 2 - m_CkBox.Height / 2);
                m_CkBox.Location = p;
                m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new MouseEventHandler(m_CkBox_MouseClick);
                // Added as a child of the grid, so its location is measured from the grid's
                // top-left corner.
                sysDataGridViewTasks.Controls.Add(m_CkBox);
                m_CkBox.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Function to handle the mouse click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // An Indeterminate header is forced to Unchecked before listeners are told its
                // Checked value; ProcessCmdKey also calls this with a synthetic left click.
                if (m_CkBox.CheckState == CheckState.Indeterminate)
                    m_CkBox.CheckState = CheckState.Unchecked;

                if (evt_TopCkBoxChecked != null)
                    evt_TopCkBoxChecked(m_CkBox.Checked);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Function to handle the checkbox when the value is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void  m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The flag suppresses exactly one change: it is reset here and that change is
                // ignored.
                if(!ProcessChkedChange)
                {
                    ProcessChkedChange =true;
                    return;
                }
                 
                // Checked marks every cached row as selected; any other state, Unchecked or
                // Indeterminate, clears every row.
                if (m_CkBox.CheckState == CheckState.Checked)
                {
                    if (sysDataGridViewTasks.m_dtCacheSource != null)
                        for (int i = 0; i < sysDataGridViewTasks.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewTasks.m_dtCacheSource.Rows[i]["Select All"] = true;
                }
                else
                {
                    if (sysDataGridViewTasks.m_dtCacheSource != null)
                        for (int i = 0; i < sysDataGridViewTasks.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewTasks.m_dtCacheSource.Rows[i]["Select All"] = false;
                }
                sysDataGridViewTasks.Refresh();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Function to handle the cell painting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewTasks_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Guards against painting after the grid field has been released.
                if (null == sysDataGridViewTasks)
                        return;
                // Header cells of Bitmap columns draw the "Image" extended property of the
                // matching schema column, stretched to the cell bounds, and Handled stops the
                // default header painting.
                if ((e.RowIndex == -1) && (m_DataTable.Columns[e.ColumnIndex].DataType == typeof(Bitmap)))
                {
                    e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Function to handle the row enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewTasks_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Function to handle while adding the rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewTasks_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                #region CheckBox
                // Several rows at once, as in a bulk load, set the header from the cached
                // selection counts; a single row instead takes the stored CKBoxValue.
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue)
                        {
                            // When every cached row is already selected, the header is set to
                            // Checked and the handler is also called directly, so all rows are
                            // marked even if the state did not change and no event fired.
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All]= true").Length)
                            {
                                m_CkBox.CheckState = CheckState.Checked;
                                m_CkBox_CheckedChanged(sender, e);
                            }
                            else
                            {
                                // A partial selection shows Indeterminate, and the flag is cleared
                                // so that any CheckedChanged event is skipped.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else
                        {
                            // With CKBoxValue false the header is set to Unchecked, and when no
                            // row is selected the direct handler call clears every row.
                            m_CkBox.CheckState = CheckState.Unchecked; 
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All]= false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        // A single new row copies CKBoxValue into both the header checkbox and its
                        // own "Select All" cell; failures here, such as a missing checkbox, are
                        // silently ignored.
                        m_CkBox.Checked = CKBoxValue;
                        if (CKBoxValue)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;

                        sysDataGridViewTasks.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                    }
                    catch
                    {
                    }
                }
                #endregion

                // When rows start at index 0, row 0 is published as if clicked; the column index 1
                // is not read by CellClick.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs cellArgs = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewTasks_CellClick(sender, cellArgs);
                }

                // Each row added in this batch whose cached "m_IsDeleted" value is true is drawn
                // with red text in every cell.
                for (int l_intRow = e.RowIndex; l_intRow < e.RowIndex + e.RowCount; l_intRow++)
                    if ((Boolean)sysDataGridViewTasks.m_dtCacheSource.Rows[l_intRow]["m_IsDeleted"])
                    {
                        foreach (DataGridViewCell dcr in sysDataGridViewTasks.Rows[l_intRow].Cells)
                        {
                            dcr.Style.ForeColor = Color.Red;
                        }
                    }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Function to handle the mouse click methods for all the records
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewTasks_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // HitTest returns -1 for the header and for empty space below the rows, and those
                // clicks are ignored.
                int m_RowIndex = sysDataGridViewTasks.HitTest(e.X, e.Y).RowIndex;
                if (m_RowIndex < 0)
                    return;
                int m_ColumnIndex = sysDataGridViewTasks.HitTest(e.X, e.Y).ColumnIndex;
                if (e.Button == MouseButtons.Right)
                {
                    // Right-clicking selects only that row before its Tag and indices are sent to
                    // listeners.
                    sysDataGridViewTasks.ClearSelection();
                    sysDataGridViewTasks.Rows[m_RowIndex].Selected = true;

                    if (evt_RightClick != null)
                        evt_RightClick(sysDataGridViewTasks["Tag", m_RowIndex].Value, m_RowIndex, m_ColumnIndex);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A left click in the "Select All" column reads that row's current value and
                    // applies the same header rules as the check key, based on how many cached
                    // rows are selected or unselected.
                    if (m_ColumnIndex == (int)sysDataGridViewTasks.Columns["Select All"].Index)
                    {
                        if (Convert.ToBoolean(sysDataGridViewTasks[m_ColumnIndex, m_RowIndex].Value))
                        {
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All]= true").Length)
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
                        else if (!Convert.ToBoolean(sysDataGridViewTasks[m_ColumnIndex, m_RowIndex].Value))
                        {
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All]= false").Length)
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
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void sysDataGridViewTasks_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A header click on an empty grid does nothing; otherwise the Tag of whichever row
                // is now first is published.
                if (sysDataGridViewTasks.RowCount == 0)
                    return;
                object point = sysDataGridViewTasks.Rows[0].Cells["Tag"].Value;
                if (point != null && eGetTaskObject != null)
                {
                    eGetTaskObject(point);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Function to handle the header checkbox event
        /// </summary>
        /// <param name="CheckBoxVal"></param>
        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {
            
        }

        #endregion User control events

        #region Dispose
        /// <summary>
        /// Function to dispose the member variables
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                // The control disposes the schema table that was passed to its constructor, so the
                // caller must not use it afterwards.
                if (m_DataTable != null)
                    m_DataTable.Dispose();
                if (sysDataGridViewTasks != null)
                    sysDataGridViewTasks.Dispose();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex);
            }
        }

        /// <summary>
        /// Releases the resources used by the Control.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released first, then the schema table and the grid, and base
            // disposal runs last, even if member disposal fails and is logged.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                if (disposing)
                    DisposeMembers();
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "  Dispose", e);
            }
            
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.tableLayoutPanel_Main = new TableLayoutPanel();
            this.panel_Section = new Panel();
            this.label_SectionName = new Label();
            this.pictureBox_SectionIcon = new PictureBox();
            this.sysDataGridViewTasks = new SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((ISupportInitialize)(this.sysDataGridViewTasks)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewTasks, 0, 1);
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
            this.label_SectionName.Size = new Size(51, 21);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Tasks";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Image = GalneVan.Widgets.BriroNex.Properties.Resources.tasks;
            this.pictureBox_SectionIcon.Location = new Point(3, 1);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new Size(24, 22);
            this.pictureBox_SectionIcon.TabIndex = 0;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysDataGridViewTasks
            // 
            this.sysDataGridViewTasks.AllowUserToAddRows = false;
            this.sysDataGridViewTasks.AllowUserToDeleteRows = false;
            this.sysDataGridViewTasks.AllowUserToResizeRows = false;
            this.sysDataGridViewTasks.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewTasks.BackgroundColor = Color.White;
            this.sysDataGridViewTasks.BorderStyle = BorderStyle.None;
            this.sysDataGridViewTasks.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(219, 234, 253);
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.sysDataGridViewTasks.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewTasks.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewTasks.Dock = DockStyle.Fill;
            this.sysDataGridViewTasks.EnableHeadersVisualStyles = false;
            this.sysDataGridViewTasks.GridColor = Color.FromArgb(190, 218, 255);
            this.sysDataGridViewTasks.Location = new Point(0, 26);
            this.sysDataGridViewTasks.Margin = new Padding(0);
            this.sysDataGridViewTasks.MultiSelect = false;
            this.sysDataGridViewTasks.Name = "sysDataGridViewTasks";
            this.sysDataGridViewTasks.PagingSize = 0;
            this.sysDataGridViewTasks.ReadOnly = true;
            this.sysDataGridViewTasks.RowHeadersVisible = false;
            this.sysDataGridViewTasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewTasks.Size = new Size(448, 351);
            this.sysDataGridViewTasks.TabIndex = 1;
            this.sysDataGridViewTasks.VirtualMode = true;
            this.sysDataGridViewTasks.RowEnter += new DataGridViewCellEventHandler(this.sysDataGridViewTasks_RowEnter);
            this.sysDataGridViewTasks.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.sysDataGridViewTasks_ColumnHeaderMouseClick);
            this.sysDataGridViewTasks.MouseClick += new MouseEventHandler(this.sysDataGridViewTasks_MouseClick);
            this.sysDataGridViewTasks.RowsAdded += new DataGridViewRowsAddedEventHandler(this.sysDataGridViewTasks_RowsAdded);
            this.sysDataGridViewTasks.CellPainting += new DataGridViewCellPaintingEventHandler(this.sysDataGridViewTasks_CellPainting);
            this.sysDataGridViewTasks.CellClick += new DataGridViewCellEventHandler(this.sysDataGridViewTasks_CellClick);
            // 
            // TasksViewUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(0);
            this.Name = "TasksViewUserControl";
            this.Size = new Size(448, 377);
            this.Load += new EventHandler(this.TasksViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.panel_Section.PerformLayout();
            ((ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((ISupportInitialize)(this.sysDataGridViewTasks)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
