/*
 * Builds Windows Forms grid columns on request. AddColumnsToDataGridView picks a column class from
 * the ColumnType value, sets its name, header text and visibility, appends it to the given
 * SysDataGridView and refreshes the grid. Exceptions go to the logger that the constructor
 * creates. InitViewDetails hands its argument back unchanged.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    #region "using"
    using Logger;
    using GalneVan.Tools.SysDataGridView;
    using GalneVan.Widgets.BriroNex.TabPages.View;
    using System;
    using System.Windows.Forms;
    #endregion

    internal class MailImportancePresenter : ViewPresenter
    {
        #region "Enums"
        /// <summary>
        /// Selects which column class AddColumnsToDataGridView builds and which extra settings it
        /// applies.
        /// </summary>
        internal enum ColumnType
        {
            TextBox = 0,

            Checkbox = 1,

            Image = 2,

            DropDownList = 3,

            /// <summary>
            /// Built as a text box column whose value type is DateTime, not as a separate column
            /// class.
            /// </summary>
            DateTime = 4,

            Link = 5,

            Object = 6,
        }
        #endregion

        #region "private variables"
        /// <summary>
        /// Specifies the name of the class
        /// </summary>
        private const string CLASS_NAME = "MailImportancePresenter";

        /// <summary>
        /// The object for error logging
        /// </summary>
        private Logger.ExceptionLogger m_objLogFile;

        #endregion

        /// <summary>
        /// Returns the passed object as-is; no view details are derived from it.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {
            return p_objectToView;
        }

        #region "internal methods"

        /// <summary>
        /// Each call appends one column, so the order of calls sets the left-to-right order of the
        /// columns. The grid is passed by ref, but only its Columns collection is changed and the
        /// grid is refreshed. Each branch sets Name, HeaderText and Visible, then adds the column
        /// and calls Update.
        /// </summary>
        internal void AddColumnsToDataGridView(string ColumnName, string HeaderText, Boolean Visible, ColumnType colType, ref SysDataGridView p_dataGridView)
        {
            try
            {
                if (colType == ColumnType.TextBox)
                {
                    DataGridViewTextBoxColumn colTb = new DataGridViewTextBoxColumn();
                    colTb.Name = ColumnName;
                    colTb.HeaderText = HeaderText;
                    colTb.Visible = Visible;
                    // Text columns are left-aligned; link and DateTime columns keep the grid's
                    // default alignment.
                    colTb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    p_dataGridView.Columns.Add(colTb);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Checkbox)
                {
                    DataGridViewCheckBoxColumn colchk = new DataGridViewCheckBoxColumn();
                    colchk.Name = ColumnName;
                    colchk.HeaderText = HeaderText;
                    colchk.Visible = Visible;
                    // Checkbox and image columns get a fixed width of 17 pixels; the other kinds
                    // keep the default width.
                    colchk.Width = 17;
                    p_dataGridView.Columns.Add(colchk);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Image)
                {
                    DataGridViewImageColumn colImg = new DataGridViewImageColumn();
                    colImg.Name = ColumnName;
                    colImg.HeaderText = HeaderText;
                    colImg.Visible = Visible;
                    colImg.Width = 17;
                    colImg.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    p_dataGridView.Columns.Add(colImg);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DropDownList)
                {
                    DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
                    cb.Name = ColumnName;
                    cb.HeaderText = HeaderText;
                    cb.Visible = Visible;
                    // Cell values are typed as strings. No Items are added here, so the drop-down
                    // list starts empty.
                    cb.ValueType = typeof(string);
                    cb.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    p_dataGridView.Columns.Add(cb);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Link)
                {
                    DataGridViewLinkColumn colLink = new DataGridViewLinkColumn();
                    colLink.Name = ColumnName;
                    colLink.HeaderText = HeaderText;
                    colLink.Visible = Visible;
                    p_dataGridView.Columns.Add(colLink);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DateTime)
                {
                    DataGridViewTextBoxColumn colTb = new DataGridViewTextBoxColumn();
                    colTb.Name = ColumnName;
                    colTb.HeaderText = HeaderText;
                    colTb.Visible = Visible;
                    // With DateTime as the value type, the grid parses edited text into DateTime
                    // values rather than keeping strings.
                    colTb.ValueType = typeof(DateTime);
                    p_dataGridView.Columns.Add(colTb);
                    p_dataGridView.Update();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the class and method names and then swallowed. The
                // caller gets no signal, and the grid lacks the column.
                m_objLogFile.LogError(CLASS_NAME, "AddColumnsToDataGridView", ex);
            }
        }
        #endregion

        #region "public methods"
        /// <summary>
        /// Constructor
        /// </summary>
        public MailImportancePresenter()
        {
            // Created here so that the catch block in AddColumnsToDataGridView has a logger to
            // write to.
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
        }

        #endregion
    }
}
