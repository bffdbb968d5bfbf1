using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools.SysDataGridView
{
    /// <summary>
    /// DataGridView that shows a DataTable in virtual mode: the table is kept as m_dtCacheSource,
    /// cell values are read from it and written back to it.
    /// </summary>
    public class SysDataGridView : DataGridView
    {
        /// <summary>
        /// The table is public so callers can change it directly, but the grid only shows added
        /// rows after UpdateSysGridView.
        /// </summary>
        public DataTable m_dtCacheSource = null;

        public bool AllowSort { get; set; }

        public bool AllowToolTipText
        {
            get { return ShowCellToolTips; }
            set { ShowCellToolTips = value; }
        }

        public int PagingSize { get; set; }

        public void BeginInit()
        {
            ((ISupportInitialize)this).BeginInit();
        }

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }

        /// <summary>
        /// Shows the rows of the table through the virtual mode
        /// </summary>
        public void SetVirtualDataSource(DataTable p_dtSource)
        {
            // RowCount goes back to 0 so every row of the new table is added again, and each one
            // raises RowsAdded.
            m_dtCacheSource = p_dtSource;
            VirtualMode = true;
            RowCount = 0;
            UpdateSysGridView();
        }

        /// <summary>
        /// Shows the rows added to the table since it was set, one by one (each raises RowsAdded for its row)
        /// </summary>
        public void UpdateSysGridView()
        {
            // RowCount is never lowered here, so rows removed from the table stay counted until
            // SetVirtualDataSource or ClearSysGridView.
            while (m_dtCacheSource != null && m_dtCacheSource.Rows.Count > RowCount)
                RowCount++;
            Invalidate();
        }

        /// <summary>
        /// Drops the table the grid was showing
        /// </summary>
        public void ClearSysGridView()
        {
            m_dtCacheSource = null;
            RowCount = 0;
        }

        private bool HasCacheCell(int p_intColumnIndex, int p_intRowIndex)
        {
            // Grid columns are matched to table columns by Name, so grid columns with no table
            // column get no value. Rows past the end of the table are skipped.
            return m_dtCacheSource != null && p_intRowIndex >= 0 && p_intRowIndex < m_dtCacheSource.Rows.Count
                && p_intColumnIndex >= 0 && m_dtCacheSource.Columns.Contains(Columns[p_intColumnIndex].Name);
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            if (HasCacheCell(e.ColumnIndex, e.RowIndex))
            {
                object l_objValue = m_dtCacheSource.Rows[e.RowIndex][Columns[e.ColumnIndex].Name];
                // DBNull is shown as null so the column's NullValue is drawn.
                e.Value = l_objValue == DBNull.Value ? null : l_objValue;
            }
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            // A null value is written back as DBNull, because DataRow cells hold DBNull for empty
            // values.
            if (HasCacheCell(e.ColumnIndex, e.RowIndex))
                m_dtCacheSource.Rows[e.RowIndex][Columns[e.ColumnIndex].Name] = e.Value ?? DBNull.Value;
            base.OnCellValuePushed(e);
        }

        /// <summary>
        /// A click on a check box cell of a read-only virtual grid flips the value in the table (an unset value counts as unchecked)
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            // This works on a ReadOnly grid because the table is written directly rather than
            // through cell editing. The flip happens before base raises CellClick, so handlers
            // already see the new value.
            if (VirtualMode && HasCacheCell(e.ColumnIndex, e.RowIndex) && Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                DataRow l_objRow = m_dtCacheSource.Rows[e.RowIndex];
                string l_strColumn = Columns[e.ColumnIndex].Name;
                l_objRow[l_strColumn] = l_objRow.IsNull(l_strColumn) || !Convert.ToBoolean(l_objRow[l_strColumn]);
                InvalidateCell(e.ColumnIndex, e.RowIndex);
            }
            base.OnCellClick(e);
        }

        /// <summary>
        /// Columns bound to a DataTable with ExtendedProperties["Hidden"] are hidden
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            DataTable l_dtSource = DataSource as DataTable;
            foreach (DataGridViewColumn l_objColumn in Columns)
            {
                if (l_dtSource != null && l_dtSource.Columns.Contains(l_objColumn.DataPropertyName)
                    && Convert.ToBoolean(l_dtSource.Columns[l_objColumn.DataPropertyName].ExtendedProperties["Hidden"]))
                    l_objColumn.Visible = false;
            }
            base.OnDataBindingComplete(e);
        }

        /// <summary>
        /// An image value in a text column is drawn as the image
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // Base runs first so a CellPainting handler can claim the cell by setting Handled.
            base.OnCellPainting(e);
            Image l_objImage = e.Value as Image;
            if (!e.Handled && l_objImage != null && e.RowIndex >= 0 && !(Columns[e.ColumnIndex] is DataGridViewImageColumn))
            {
                e.PaintBackground(e.ClipBounds, true);
                // The image is centred in the cell. For example, a 16x16 image in a 40x20 cell is
                // drawn at X+12, Y+2. Larger images start above and left of the cell's corner.
                e.Graphics.DrawImage(l_objImage, e.CellBounds.X + (e.CellBounds.Width - l_objImage.Width) / 2, e.CellBounds.Y + (e.CellBounds.Height - l_objImage.Height) / 2);
                e.Handled = true;
            }
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // AllowSort is read as each column is added, so changing it later leaves existing
            // columns as they are.
            if (!AllowSort)
                e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            base.OnColumnAdded(e);
        }
    }
}
