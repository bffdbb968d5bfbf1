/*
 * Shows a fixed-layout modal message box. ShowAlert builds a SysAlertView from the title, message,
 * button choice and icon, shows it modally and returns the DialogResult of the button pressed or
 * of closing. The form is disposed as soon as the answer is known.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalneVan.Tools
{
    public enum Choice
    {
        OK,
        YESNO
    }

    public enum IconType
    {
        Information,
        Question
    }

    public static class SysUtil
    {
        /// <summary>
        /// Shows a message with the buttons and icon asked for and returns the answer
        /// </summary>
        public static DialogResult ShowAlert(string p_strCaption, string p_strTitle, string p_strMessage, Choice p_enumChoice, IconType p_enumIcon)
        {
            // A form shown with ShowDialog is only hidden when it closes, so the using block is
            // what disposes it.
            using (SysAlertView l_objAlert = new SysAlertView(p_strTitle, p_strMessage, p_enumChoice, p_enumIcon))
            {
                return l_objAlert.ShowDialog();
            }
        }
    }

    /// <summary>
    /// The message box that SysUtil.ShowAlert shows
    /// </summary>
    public class SysAlertView : Form
    {
        public Label sysLblMessage;
        private PictureBox sysPicIcon;
        private FlowLayoutPanel sysPnlButtons;

        public SysAlertView(string p_strTitle, string p_strMessage, Choice p_enumChoice, IconType p_enumIcon)
        {
            InitializeComponent();
            this.Text = p_strTitle;
            this.sysLblMessage.Text = p_strMessage;
            // ToBitmap copies the system icon into a bitmap for the picture box; any IconType
            // other than Question gets the information icon.
            this.sysPicIcon.Image = (p_enumIcon == IconType.Question ? SystemIcons.Question : SystemIcons.Information).ToBitmap();
            if (p_enumChoice == Choice.YESNO)
            {
                // The button panel flows right to left, so No, added first, sits rightmost and Yes
                // appears to its left.
                AddButton("&No", DialogResult.No);
                AddButton("&Yes", DialogResult.Yes);
            }
            else
                AddButton("OK", DialogResult.OK);
        }

        private void AddButton(string p_strText, DialogResult p_enumResult)
        {
            Button l_objButton = new Button();
            l_objButton.Text = p_strText;
            l_objButton.DialogResult = p_enumResult;
            this.sysPnlButtons.Controls.Add(l_objButton);
            // Each added button becomes AcceptButton in turn, so the last one added (Yes, or OK)
            // answers the Enter key.
            this.AcceptButton = l_objButton;
        }

        private void InitializeComponent()
        {
            this.sysPicIcon = new PictureBox();
            this.sysLblMessage = new Label();
            this.sysPnlButtons = new FlowLayoutPanel();
            this.SuspendLayout();
            this.sysPicIcon.Location = new Point(12, 14);
            this.sysPicIcon.Size = new Size(32, 32);
            this.sysLblMessage.Location = new Point(56, 14);
            this.sysLblMessage.Name = "sysLblMessage";
            this.sysLblMessage.Size = new Size(320, 60);
            this.sysPnlButtons.Dock = DockStyle.Bottom;
            this.sysPnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.sysPnlButtons.Height = 36;
            this.ClientSize = new Size(390, 120);
            this.Controls.Add(this.sysPicIcon);
            this.Controls.Add(this.sysLblMessage);
            this.Controls.Add(this.sysPnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SysAlertView";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
