/*
 * Builds a demo mail-examiner window over one in-memory file node whose four folders each hold a
 * DataTable of sample items. The constructor lays out the controls and calls BuildFolders, which
 * creates the tables, registers each mail in m_dictMails and maps each folder node to its table in
 * m_dictFolderItems. Selecting a folder in the tree runs ShowFolder, which swaps in a list view
 * for that folder kind and routes the view's item events to Preview and its other events to the
 * status bar. The Export button hands the same tree nodes to the export dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ExportModule;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.Contacts;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using TORTEZA.SysMessagingItems;

namespace MailExaminerExample
{
    /// <summary>
    /// A task and a journal entry of the example's own (the item model has no type for them)
    /// </summary>
    public class ExampleTask
    {
        /// <summary>
        /// An instance goes into the Tag column of the Tasks table's only row, beside a Due text
        /// column built separately from DueDate.
        /// </summary>
        public string Subject;
        public DateTime DueDate;
        public string Status;
    }

    /// <summary>
    /// An instance goes into the Tag column of the Journal table's only row, with its Subject and
    /// EntryType also copied into the visible columns.
    /// </summary>
    public class ExampleJournalEntry
    {
        public string Subject;
        public DateTime Start;
        public string EntryType;
    }

    /// <summary>
    /// The calling program's main window: folder tree, the list view of the selected folder, the preview, and Export
    /// </summary>
    public class ExampleForm : Form
    {
        /// <summary>
        /// Used both as the file node's text and as the FilePath of every NodeInfo built here.
        /// </summary>
        private const string FILE_PATH = "/data/alice.pst";
        private TreeView m_objFolderTree = new TreeView();
        private Panel m_pnlList = new Panel();
        private SysMailPreviewTabControl m_objPreview = new SysMailPreviewTabControl();
        private ToolStripStatusLabel m_lblStatus = new ToolStripStatusLabel();
        /// <summary>
        /// Maps the id string given to NewMail to its Mail. The Inbox table's Tag column holds only
        /// the GenericItemID, so the mail preview relies on this lookup to get the Mail back.
        /// </summary>
        private Dictionary<string, Mail> m_dictMails = new Dictionary<string, Mail>();
        /// <summary>
        /// Filled by NewFolderNode and read by ShowFolder, keyed by node object. The file node is
        /// never added, so selecting it leaves the current view in place.
        /// </summary>
        private Dictionary<TreeNode, DataTable> m_dictFolderItems = new Dictionary<TreeNode, DataTable>();

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for COM-based features such as the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }

        public ExampleForm()
        {
            Text = "Mail Examiner (example)";
            ClientSize = new Size(1000, 640);
            ToolStrip l_objToolStrip = new ToolStrip();
            l_objToolStrip.Renderer = new MySR();
            l_objToolStrip.Items.Add("Export...", null, (s, e) => OpenExport()).Name = "Export";
            StatusStrip l_objStatus = new StatusStrip();
            l_objStatus.Items.Add(m_lblStatus);
            m_objFolderTree.Dock = DockStyle.Left;
            m_objFolderTree.Width = 200;
            m_objFolderTree.AfterSelect += (s, e) => ShowFolder(e.Node);
            m_objPreview.Dock = DockStyle.Right;
            m_objPreview.Width = 400;
            m_pnlList.Dock = DockStyle.Fill;
            // Docking is laid out in reverse order of adding, so the two strips take the top and
            // bottom edges first, then the tree and the preview take the left and right. The fill
            // panel, added first, gets what is left.
            Controls.Add(m_pnlList);
            Controls.Add(m_objPreview);
            Controls.Add(m_objFolderTree);
            Controls.Add(l_objToolStrip);
            Controls.Add(l_objStatus);
            BuildFolders();
        }

        #region Items

        /// <summary>
        /// Columns come out as: Select All, the given columns in order, then the hidden Tag and
        /// m_IsDeleted. Every Rows.Add in BuildFolders passes values in that order. For example,
        /// NewTable("Subject", "From") gives five columns.
        /// </summary>
        private static DataTable NewTable(params string[] p_arrColumns)
        {
            DataTable l_dtItems = new DataTable();
            l_dtItems.Columns.Add("Select All", typeof(bool));
            foreach (string l_strColumn in p_arrColumns)
                l_dtItems.Columns.Add(l_strColumn, typeof(string));
            l_dtItems.Columns.Add("Tag", typeof(object)).ExtendedProperties["Hidden"] = true;
            l_dtItems.Columns.Add("m_IsDeleted", typeof(bool)).ExtendedProperties["Hidden"] = true;
            return l_dtItems;
        }

        /// <summary>
        /// Each mail gets the same folder path and the tag "Reviewed". Its header is the given
        /// Received lines followed by two fixed lines. A repeated id replaces the dictionary entry
        /// but still adds a second row.
        /// </summary>
        private Mail NewMail(DataTable p_dtMails, string p_strId, string p_strSubject, string p_strFrom, bool p_bDeleted, string p_strReceived)
        {
            Mail l_objMail = new Mail();
            l_objMail.m_objMail_ID = new GenericItemID(p_strId);
            l_objMail.m_strFolderPath = "alice.pst\\Alice\\Inbox";
            l_objMail.m_strMessageHeader = p_strReceived + "X-Originating-IP: [192.0.2.9]\nSubject: " + p_strSubject + "\n";
            l_objMail.m_TagList.Add("Reviewed");
            m_dictMails[p_strId] = l_objMail;
            // The Tag column holds the GenericItemID rather than the Mail, which is why the Inbox
            // handler in ShowFolder goes through m_dictMails.
            p_dtMails.Rows.Add(false, p_strSubject, p_strFrom, l_objMail.m_objMail_ID, p_bDeleted);
            return l_objMail;
        }

        /// <summary>
        /// Wraps a Folder with a fixed reader id in a NodeInfo of type Folder. Name is set to the
        /// display name because ShowFolder picks the view kind by switching on Name.
        /// </summary>
        private TreeNode NewFolderNode(string p_strName, string p_strMailbox, string p_strMailboxId, DataTable p_dtItems)
        {
            Folder l_objFolder = new Folder();
            l_objFolder.m_strMailboxName = p_strMailbox;
            l_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = "R1";
            l_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID = p_strMailboxId;
            Settings.Common.NodeInfo l_objInfo = new Settings.Common.NodeInfo();
            l_objInfo.Nodetype = Settings.Common.NodeType.Folder;
            l_objInfo.Fldr = l_objFolder;
            l_objInfo.FilePath = FILE_PATH;
            TreeNode l_objNode = new TreeNode(p_strName);
            l_objNode.Name = p_strName;
            l_objNode.Tag = l_objInfo;
            m_dictFolderItems[l_objNode] = p_dtItems;
            return l_objNode;
        }

        private void BuildFolders()
        {
            // The Inbox gets three mails. Only the first has an attachment, and the third is
            // flagged deleted and has an empty Received header.
            DataTable l_dtMails = NewTable("Subject", "From");
            Mail l_objMail = NewMail(l_dtMails, "M-1", "Budget 2027", "bob@contoso.test", false,
                "Received: from mail.contoso.test ([203.0.113.5]) by mx.example.test with ESMTP; Tue, 01 Dec 2026 10:00:02 +0000\n" +
                "Received: from laptop.contoso.test ([198.51.100.7]) by mail.contoso.test with SMTP; Tue, 01 Dec 2026 10:00:00 +0000\n");
            Attachment l_objAttachment = new Attachment();
            l_objAttachment.FileName = "figures.csv";
            l_objAttachment.Extension = ".csv";
            l_objAttachment.AsArray = Encoding.UTF8.GetBytes("item,amount\nrent,1200\n");
            l_objMail.m_lstAttachments.Add(l_objAttachment);
            NewMail(l_dtMails, "M-2", "Lunch on Friday?", "carol@contoso.test", false,
                "Received: from relay.fabrikam.test ([203.0.113.77]) by mx.example.test with ESMTP; Wed, 02 Dec 2026 12:30:00 +0000\n");
            NewMail(l_dtMails, "M-3", "Old newsletter (deleted)", "news@fabrikam.test", true, "");

            // One appointment has only an HTML body and the other only an RTF body, so both body
            // kinds reach the preview.
            DataTable l_dtCalendar = NewTable("Subject", "Start");
            AppointmentItem l_objAppointment = new AppointmentItem();
            l_objAppointment.HTMLBody = "<html><body><p>Quarterly budget review in room 4.</p></body></html>";
            l_dtCalendar.Rows.Add(false, "Budget review", "03-12-2026 09:00", l_objAppointment, false);
            AppointmentItem l_objRtfAppointment = new AppointmentItem();
            l_objRtfAppointment.RTFBody = @"{\rtf1\ansi Team offsite, bring laptops.}";
            l_dtCalendar.Rows.Add(false, "Offsite", "10-12-2026 08:00", l_objRtfAppointment, false);

            DataTable l_dtTasks = NewTable("Subject", "Due");
            ExampleTask l_objTask = new ExampleTask();
            l_objTask.Subject = "Send the figures";
            l_objTask.DueDate = new DateTime(2026, 12, 4);
            l_objTask.Status = "In progress";
            l_dtTasks.Rows.Add(false, l_objTask.Subject, "04-12-2026", l_objTask, false);

            DataTable l_dtJournal = NewTable("Subject", "Type");
            ExampleJournalEntry l_objEntry = new ExampleJournalEntry();
            l_objEntry.Subject = "Call with Bob";
            l_objEntry.Start = new DateTime(2026, 12, 1, 15, 0, 0);
            l_objEntry.EntryType = "Phone call";
            l_dtJournal.Rows.Add(false, l_objEntry.Subject, l_objEntry.EntryType, l_objEntry, false);

            // The root node's NodeInfo is of type FileNode and carries no Folder. It is
            // deliberately left out of m_dictFolderItems.
            Settings.Common.NodeInfo l_objFileInfo = new Settings.Common.NodeInfo();
            l_objFileInfo.Nodetype = Settings.Common.NodeType.FileNode;
            l_objFileInfo.FilePath = FILE_PATH;
            TreeNode l_objFile = new TreeNode(FILE_PATH);
            l_objFile.Tag = l_objFileInfo;
            l_objFile.Nodes.Add(NewFolderNode("Inbox", "Alice", "MB1", l_dtMails));
            l_objFile.Nodes.Add(NewFolderNode("Calendar", "Alice", "MB1", l_dtCalendar));
            l_objFile.Nodes.Add(NewFolderNode("Tasks", "Alice", "MB1", l_dtTasks));
            l_objFile.Nodes.Add(NewFolderNode("Journal", "Alice", "MB1", l_dtJournal));
            m_objFolderTree.Nodes.Add(l_objFile);
            l_objFile.Expand();
        }

        #endregion

        #region Views

        /// <summary>
        /// Shows the folder's items in the list view of its kind
        /// </summary>
        private void ShowFolder(TreeNode p_objNode)
        {
            DataTable l_dtItems;
            // Returns early for any node without a table, such as the file node, so the old view
            // stays visible.
            if (!m_dictFolderItems.TryGetValue(p_objNode, out l_dtItems))
                return;
            // Clear only detaches controls, so the old views are disposed first to release their
            // handles along with the handlers attached to them.
            foreach (Control l_objOld in m_pnlList.Controls)
                l_objOld.Dispose();
            m_pnlList.Controls.Clear();
            Control l_objView;
            // "Inbox", "Calendar" and "Tasks" get their own views. Any other name, including
            // "Journal", falls through to the journal view.
            switch (p_objNode.Name)
            {
                case "Inbox":
                    // Clone copies only the schema, so the constructor receives the columns with
                    // no rows. The filled table is passed later through AssignDataTable.
                    MailsViewUserControl l_objMails = new MailsViewUserControl(l_dtItems.Clone());
                    // Casts the event argument to GenericItemID and looks up its m_strGenericID,
                    // which must match a key NewMail stored. For example, the row added for "M-1"
                    // maps back to the mail carrying the CSV attachment.
                    l_objMails.eGetMailObject += p => Preview(m_dictMails[((GenericItemID)p).m_strGenericID]);
                    l_objMails.evt_TopCkBoxChecked += p => Status("Header check box: " + p);
                    l_objMails.evt_RightClick += (p, r, c) => Status("Right click on row " + r);
                    m_pnlList.Controls.Add(l_objMails);
                    l_objMails.AssignDataTable(l_dtItems);
                    l_objMails.UpdateCurrentFolderName(p_objNode.Text);
                    l_objView = l_objMails;
                    break;
                case "Calendar":
                    CalendarsViewUserControl l_objCalendar = new CalendarsViewUserControl(l_dtItems.Clone());
                    l_objCalendar.eGetCalendarObject += Preview;
                    l_objCalendar.evt_TopCkBoxChecked += p => Status("Header check box: " + p);
                    l_objCalendar.evt_RightClick += (p, r, c) => Status("Right click on row " + r);
                    m_pnlList.Controls.Add(l_objCalendar);
                    l_objCalendar.AssignDataTable(l_dtItems);
                    l_objView = l_objCalendar;
                    break;
                case "Tasks":
                    TasksViewUserControl l_objTasks = new TasksViewUserControl(l_dtItems.Clone());
                    l_objTasks.eGetTaskObject += Preview;
                    l_objTasks.evt_TopCkBoxChecked += p => Status("Header check box: " + p);
                    l_objTasks.evt_RightClick += (p, r, c) => Status("Right click on row " + r);
                    m_pnlList.Controls.Add(l_objTasks);
                    l_objTasks.AssignDataTable(l_dtItems);
                    l_objView = l_objTasks;
                    break;
                default:
                    JournalsViewUserControl l_objJournals = new JournalsViewUserControl(l_dtItems.Clone());
                    l_objJournals.eGetJournalObject += Preview;
                    l_objJournals.evt_TopCkBoxChecked += p => Status("Header check box: " + p);
                    l_objJournals.evt_RightClick += (p, r, c) => Status("Right click on row " + r);
                    m_pnlList.Controls.Add(l_objJournals);
                    l_objJournals.AssignDataTable(l_dtItems);
                    l_objView = l_objJournals;
                    break;
            }
            l_objView.Dock = DockStyle.Fill;
            l_objView.Select();
        }

        /// <summary>
        /// The status text depends only on OnSelect's result. For an ExampleTask, true gives
        /// "Previewing ExampleTask", and false gives "Same item, preview kept".
        /// </summary>
        private void Preview(object p_objItem)
        {
            Status(m_objPreview.OnSelect(p_objItem) ? "Previewing " + p_objItem.GetType().Name : "Same item, preview kept");
        }

        private void Status(string p_strText)
        {
            m_lblStatus.Text = p_strText;
        }

        /// <summary>
        /// Opens the Export Module in folder-tree mode on the same folders
        /// </summary>
        private void OpenExport()
        {
            // The using block disposes the dialog once ShowDialog returns and the status has been
            // read.
            using (ExportOptionView l_objExport = new ExportOptionView(true, false))
            {
                // Passes the live node collection, so the export tree shows the same file and
                // folder nodes with their NodeInfo tags. An empty ImageList is supplied.
                l_objExport.ShowFolderSelTreeView(m_objFolderTree.Nodes, new ImageList());
                l_objExport.ShowDialog(this);
                // ExpAs and m_strDestinationFolderPath are static and read after the dialog
                // closes, so they show whatever the dialog left in them.
                Status(l_objExport.ExportCanceled ? "Export canceled" : "Export as " + ExportOptionView.ExpAs + " to " + Settings.GeneralSettings.m_strDestinationFolderPath);
            }
        }

        #endregion
    }
}
