/*
 * Thin subclasses of WinForms controls: some only rename an existing property (DoubleBuffer,
 * TextDrawMode), some store extra designer values that nothing in these classes reads, and
 * SysPanel and SysLabel each create their own SysFormMover in the constructor. With a mover
 * attached, a left-button drag on the control moves the form that holds it. The movable flag is
 * read through a delegate on every mouse move, so it can be switched at any time without attaching
 * again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools
{
    /// <summary>
    /// Lets a control drag the form that holds it (used by the Sys* controls that have Movable)
    /// </summary>
    internal class SysFormMover
    {
        /// <summary>
        /// Cursor position inside the control at mouse down; each later move is measured from this
        /// grab point.
        /// </summary>
        private Point m_ptMouseDown;
        private bool m_bDragging;

        internal void Attach(Control p_objControl, System.Func<bool> p_fnMovable)
        {
            // Only a left press starts a drag; any other button clears the flag, so a right click
            // never moves the form.
            p_objControl.MouseDown += (s, e) => { m_bDragging = e.Button == MouseButtons.Left; m_ptMouseDown = e.Location; };
            p_objControl.MouseUp += (s, e) => { m_bDragging = false; };
            p_objControl.MouseMove += (s, e) =>
            {
                Form l_objForm = p_objControl.FindForm();
                // Example: grabbed at (10,5) and moved to (14,3), the form moves by +4,-2. Because
                // e.X and e.Y are relative to the control, which moves with the form, the grab
                // point stays under the cursor. A control not yet on a form has no FindForm result
                // and does nothing.
                if (m_bDragging && p_fnMovable() && l_objForm != null)
                    l_objForm.Location = new Point(l_objForm.Left + e.X - m_ptMouseDown.X, l_objForm.Top + e.Y - m_ptMouseDown.Y);
            };
        }
    }
}

namespace GalneVan.Tools.SysPanel
{
    public class SysPanel : Panel
    {
        public enum MyEnum
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight
        }

        private bool m_bMovable;

        public SysPanel()
        {
            new SysFormMover().Attach(this, () => Movable);
        }

        public bool DoubleBuffer
        {
            get { return DoubleBuffered; }
            set { DoubleBuffered = value; }
        }

        public bool IsCurledEdge { get; set; }

        public MyEnum PanelBorderColor { get; set; }

        /// <summary>
        /// When true, dragging the panel moves its form
        /// </summary>
        public bool Movable
        {
            get { return m_bMovable; }
            // Turning Movable on also shows the SizeAll cursor as a hint; turning it off sets
            // Default, replacing any cursor set before.
            set { m_bMovable = value; Cursor = value ? Cursors.SizeAll : Cursors.Default; }
        }
    }
}

namespace GalneVan.Tools.SysGroupBox
{
    public class SysGroupBox : GroupBox
    {
        public Color GroupBoxBorderColor { get; set; }
    }
}

namespace GalneVan.Tools.SysLabel
{
    public class SysLabel : Label
    {
        public SysLabel()
        {
            // Unlike SysPanel, Movable here is a plain auto property and leaves the cursor as it
            // is.
            new SysFormMover().Attach(this, () => Movable);
        }

        /// <summary>
        /// When true, dragging the label moves its form
        /// </summary>
        public bool Movable { get; set; }
    }
}

namespace GalneVan.Tools.SysCheckBox
{
    public class SysCheckBox : CheckBox
    {
    }
}

namespace GalneVan.Tools.SysButton
{
    public class SysButton : Button
    {
    }
}

namespace GalneVan.Tools.SysTableLayout
{
    public class SysTableLayoutPanel : TableLayoutPanel
    {
    }
}

namespace GalneVan.Tools.SysPictureBox
{
    public class SysPictureBox : PictureBox
    {
    }
}

namespace GalneVan.Tools.SysTreeView
{
    public class SysTreeView : TreeView
    {
        public TreeViewDrawMode TextDrawMode
        {
            get { return DrawMode; }
            set { DrawMode = value; }
        }
    }
}

namespace GalneVan.Tools.SysTextBox
{
    public class SysTextBox : TextBox
    {
        /// <summary>
        /// Hint text of the box
        /// </summary>
        public string CueText { get; set; }
    }
}
