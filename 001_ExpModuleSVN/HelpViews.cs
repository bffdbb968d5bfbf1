/*
 * Two fixed-size help dialogs with static content: a text list of system folders and a zoomed
 * folder-hierarchy picture from the resources. In each, the OK button's DialogResult closes the
 * form when it is shown with ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;

namespace ExportModule
{
    /// <summary>
    /// Help dialog of the "What are system folders ?" link
    /// </summary>
    public class SystemFolder : Form
    {
        private Label sysLblSystemFolders;
        private SysButton sysBtnOk;

        public SystemFolder()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.sysLblSystemFolders = new Label();
            this.sysBtnOk = new SysButton();
            this.SuspendLayout();
            this.sysLblSystemFolders.Location = new Point(12, 12);
            this.sysLblSystemFolders.Name = "sysLblSystemFolders";
            this.sysLblSystemFolders.Size = new Size(340, 140);
            this.sysLblSystemFolders.Text = "System folders are the folders that the mail client keeps for itself, not for your mail:\n\n"
                + "Deleted Items, Drafts, Junk E-mail, Outbox, RSS Feeds, Sync Issues (Conflicts, Local Failures, Server Failures), "
                + "Search Folders and Conversation Action Settings.\n\nWith \"Ignore System Folders\" they are left out of the export.";
            this.sysBtnOk.DialogResult = DialogResult.OK;
            this.sysBtnOk.FlatStyle = FlatStyle.Flat;
            this.sysBtnOk.Location = new Point(277, 158);
            this.sysBtnOk.Name = "sysBtnOk";
            this.sysBtnOk.Size = new Size(75, 26);
            this.sysBtnOk.Text = "OK";
            this.AcceptButton = this.sysBtnOk;
            this.ClientSize = new Size(364, 194);
            this.Controls.Add(this.sysLblSystemFolders);
            this.Controls.Add(this.sysBtnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemFolder";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "System Folders";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Help dialog of the "[?]" link: a picture of an export that keeps the folder hierarchy
    /// </summary>
    public class MaintainFolderImage : Form
    {
        private PictureBox sysPicHierarchy;
        private SysButton sysBtnOk;

        public MaintainFolderImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zoom scales the bitmap to fit 340x180 while keeping its aspect ratio.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysPicHierarchy = new PictureBox();
            this.sysBtnOk = new SysButton();
            this.SuspendLayout();
            this.sysPicHierarchy.Image = ExportModule.Properties.Resources.FolderHierarchy;
            this.sysPicHierarchy.Location = new Point(12, 12);
            this.sysPicHierarchy.Name = "sysPicHierarchy";
            this.sysPicHierarchy.Size = new Size(340, 180);
            this.sysPicHierarchy.SizeMode = PictureBoxSizeMode.Zoom;
            this.sysBtnOk.DialogResult = DialogResult.OK;
            this.sysBtnOk.FlatStyle = FlatStyle.Flat;
            this.sysBtnOk.Location = new Point(277, 200);
            this.sysBtnOk.Name = "sysBtnOk";
            this.sysBtnOk.Size = new Size(75, 26);
            this.sysBtnOk.Text = "OK";
            this.AcceptButton = this.sysBtnOk;
            this.ClientSize = new Size(364, 236);
            this.Controls.Add(this.sysPicHierarchy);
            this.Controls.Add(this.sysBtnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaintainFolderImage";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Maintain Folder Hierarchy";
            this.ResumeLayout(false);
        }
    }
}
