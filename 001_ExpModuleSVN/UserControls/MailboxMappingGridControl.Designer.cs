namespace ExportModule.UserControls
{
    using ExportModule.Properties;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using GalneVan.Tools.SysDataGridView;
    using GalneVan.Tools.SysPanel;

    public partial class MailboxMappingGridControl
    {
        private IContainer components = null;
        internal SysDataGridView sysDataGridMailbox;
        private SysPanel sysPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            this.sysPanel1 = new SysPanel();
            this.sysDataGridMailbox = new SysDataGridView();
            this.sysPanel1.SuspendLayout();
            this.sysDataGridMailbox.BeginInit();
            base.SuspendLayout();
            this.sysPanel1.Controls.Add(this.sysDataGridMailbox);
            this.sysPanel1.Dock = DockStyle.Fill;
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new System.Drawing.Point(0, 0);
            this.sysPanel1.Margin = new Padding(0);
            this.sysPanel1.Movable = false;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = SysPanel.MyEnum.TopLeft;
            this.sysPanel1.Size = new System.Drawing.Size(0x2e0, 0x193);
            this.sysPanel1.TabIndex = 0;
            this.sysDataGridMailbox.AllowSort = true;
            this.sysDataGridMailbox.AllowToolTipText = true;
            this.sysDataGridMailbox.AllowUserToAddRows = false;
            this.sysDataGridMailbox.AllowUserToDeleteRows = false;
            this.sysDataGridMailbox.AllowUserToResizeRows = false;
            this.sysDataGridMailbox.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridMailbox.BackgroundColor = Color.White;
            this.sysDataGridMailbox.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = Color.AliceBlue;
            style.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            style.ForeColor = Color.MidnightBlue;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.False;
            this.sysDataGridMailbox.ColumnHeadersDefaultCellStyle = style;
            this.sysDataGridMailbox.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = SystemColors.Window;
            style2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style2.ForeColor = SystemColors.ControlText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.False;
            this.sysDataGridMailbox.DefaultCellStyle = style2;
            this.sysDataGridMailbox.Dock = DockStyle.Fill;
            this.sysDataGridMailbox.EditMode = DataGridViewEditMode.EditOnKeystroke;
            this.sysDataGridMailbox.EnableHeadersVisualStyles = false;
            this.sysDataGridMailbox.GridColor = Color.FromArgb(190, 0xda, 0xff);
            this.sysDataGridMailbox.Location = new System.Drawing.Point(0, 0);
            this.sysDataGridMailbox.Margin = new Padding(0);
            this.sysDataGridMailbox.MultiSelect = false;
            this.sysDataGridMailbox.Name = "sysDataGridMailbox";
            this.sysDataGridMailbox.PagingSize = 0;
            this.sysDataGridMailbox.ReadOnly = true;
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style3.ForeColor = SystemColors.WindowText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.sysDataGridMailbox.RowHeadersDefaultCellStyle = style3;
            this.sysDataGridMailbox.RowHeadersVisible = false;
            this.sysDataGridMailbox.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridMailbox.Size = new System.Drawing.Size(0x2e0, 0x193);
            this.sysDataGridMailbox.TabIndex = 0;
            this.sysDataGridMailbox.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.sysDataGridMailbox_CellBeginEdit);
            this.sysDataGridMailbox.CellEndEdit += new DataGridViewCellEventHandler(this.sysDataGridMailbox_CellEndEdit);
            this.sysDataGridMailbox.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.sysDataGridMailbox_EditingControlShowing);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.sysPanel1);
            base.Name = "MailboxMappingGridControl";
            base.Size = new System.Drawing.Size(0x2e0, 0x193);
            this.sysPanel1.ResumeLayout(false);
            this.sysDataGridMailbox.EndInit();
            base.ResumeLayout(false);
        }

    }
}
