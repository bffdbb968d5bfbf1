/*
 * Tests the preview side of the program. It covers the hop table built from a mail's headers, the
 * preview tab control skipping an item equal to the one already shown, and the presenters writing
 * attachments and documents to the preview folder. It also covers the Office file type lookup and
 * the choice of calendar body among HTML, RTF and plain text. NewPreviewFolder points the static
 * MessageClass.str_AppFilePreviewPath at a fresh temporary folder seeded with an old file, so the
 * file tests start from a known folder.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.TabControls;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using GalneVan.Widgets.BriroNex.TabPages.View;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace SysMessaging.Tests
{
    public class PreviewPresenterTests
    {
        /// <summary>
        /// Two Received lines, newest first, and an originating-IP line, which the hop test expects
        /// to read as two hops.
        /// </summary>
        internal const string HEADER =
            "Received: from mail.sender.test (mail.sender.test [203.0.113.5]) by mx.receiver.test with ESMTP id 42; Tue, 01 Dec 2026 10:00:02 +0000\n" +
            "Received: from client.sender.test ([198.51.100.7]) by mail.sender.test with SMTP; Tue, 01 Dec 2026 10:00:00 +0000\n" +
            "X-Originating-IP: [192.0.2.9]\n" +
            "Subject: Budget\n";

        /// <summary>
        /// Only the ID and the tags vary between calls, which lets the preview test build mails
        /// that it treats as equal.
        /// </summary>
        internal static Mail NewMail(string p_strId, params string[] p_arrTags)
        {
            Mail l_objMail = new Mail();
            l_objMail.m_objMail_ID = new GenericItemID(p_strId);
            l_objMail.m_strFolderPath = "Mailbox\\Inbox";
            l_objMail.m_strMessageHeader = HEADER;
            l_objMail.m_TagList.AddRange(p_arrTags);
            return l_objMail;
        }

        [Fact]
        public void EmailHops_FromReceivedLinesAndOriginatingIP()
        {
            EmailHopView l_objView = new EmailHopView();
            l_objView.ShowItem(NewMail("1"));

            string[][] l_arrHops = l_objView.sysDataGridViewHops.Rows.Cast<DataGridViewRow>()
                .Select(r => new[] { (string)r.Cells[0].Value, (string)r.Cells[1].Value, (string)r.Cells[2].Value }).ToArray();
            Assert.Equal(2, l_arrHops.Length);
            // Row 0 runs from the originating IP to the client of the older Received line and has
            // no time. Row 1 runs from that client to the relay in the newer line and carries that
            // line's time in upper case.
            Assert.Equal(new[] { "192.0.2.9", "198.51.100.7", null }, l_arrHops[0]);
            Assert.Equal(new[] { "198.51.100.7", "203.0.113.5", "TUE, 01 DEC 2026 10:00:02 +0000" }, l_arrHops[1]);
            Assert.Contains("mx.receiver", l_objView.lblDestinationDomain.Text);
        }

        [Fact]
        public void Preview_SkipsTheSameMail_ShowsAnotherOrRetagged()
        {
            SysMailPreviewTabControl l_objPreview = new SysMailPreviewTabControl();
            // OnSelect reports whether the view was refreshed. A mail with the same ID and tags is
            // skipped, while an added tag, another ID or another item type is shown.
            Assert.True(l_objPreview.OnSelect(NewMail("1", "Work")));
            Assert.False(l_objPreview.OnSelect(NewMail("1", "Work")));
            Assert.True(l_objPreview.OnSelect(NewMail("1", "Work", "Urgent")));
            Assert.True(l_objPreview.OnSelect(NewMail("2")));
            Assert.True(l_objPreview.OnSelect(new AppointmentItem()));
            // Mail 2 is shown again after the appointment, so only the last selected item is
            // compared.
            Assert.True(l_objPreview.OnSelect(NewMail("2")));
            Assert.Equal("Mailbox\\Inbox", ((HierarchicalView)l_objPreview.TabPages["HierarchicalView"]).DetailsText);
        }

        private static string NewPreviewFolder()
        {
            string l_strFolder = Path.Combine(Path.GetTempPath(), "PreviewTest_" + Path.GetRandomFileName());
            Directory.CreateDirectory(l_strFolder);
            File.WriteAllText(Path.Combine(l_strFolder, "Old.txt"), "earlier preview");
            MessageClass.str_AppFilePreviewPath = l_strFolder;
            return l_strFolder;
        }

        private static Attachment NewAttachment(string p_strFileName, string p_strText)
        {
            Attachment l_objAttachment = new Attachment();
            l_objAttachment.FileName = p_strFileName;
            l_objAttachment.Extension = Path.GetExtension(p_strFileName);
            // The text is stored as UTF-8 bytes, so the 8-character PDF marker gives the 8 bytes
            // asserted later.
            l_objAttachment.AsArray = Encoding.UTF8.GetBytes(p_strText);
            return l_objAttachment;
        }

        [Fact]
        public void Attachment_WrittenToPreviewFolder_OldPreviewDeleted_EmlAsMht_PdfInMemory()
        {
            string l_strFolder = NewPreviewFolder();
            NormalAttachmentViewPresenter l_objPresenter = new NormalAttachmentViewPresenter();

            // A text attachment is saved as Attachment plus its extension, whatever its own name,
            // and the earlier file is removed.
            PreviewAttachmentsDetails l_objDetails = (PreviewAttachmentsDetails)l_objPresenter.InitViewDetails(NewAttachment("notes.txt", "minutes"));
            Assert.Equal(Path.Combine(l_strFolder, "Attachment.txt"), l_objDetails.FilePath);
            Assert.Equal("minutes", File.ReadAllText(l_objDetails.FilePath));
            Assert.False(File.Exists(Path.Combine(l_strFolder, "Old.txt")));

            // An .eml keeps its base name but is saved with the .mht extension.
            l_objDetails = (PreviewAttachmentsDetails)l_objPresenter.InitViewDetails(NewAttachment("forwarded.eml", "Subject: x"));
            Assert.Equal(Path.Combine(l_strFolder, "forwarded.mht"), l_objDetails.FilePath);
            Assert.True(File.Exists(l_objDetails.FilePath));

            // A PDF stays in memory, and the empty folder shows that both earlier files were
            // cleared as well.
            l_objDetails = (PreviewAttachmentsDetails)l_objPresenter.InitViewDetails(NewAttachment("report.pdf", "%PDF-1.4"));
            Assert.True(l_objDetails.IsPDFFile);
            Assert.Equal(8, l_objDetails.AttachmentFileByteArray.Length);
            Assert.Empty(Directory.GetFiles(l_strFolder));
        }

        [Fact]
        public void Document_UnsupportedExtensionRefused_DocumentItemCopied()
        {
            string l_strFolder = NewPreviewFolder();
            // An .exe is refused with no path, and the seeded old file is still removed.
            PreviewAttachmentsDetails l_objDetails = (PreviewAttachmentsDetails)new NormalDocumentViewPresenter().InitViewDetails(NewAttachment("setup.exe", "MZ"));
            Assert.Null(l_objDetails.FilePath);
            Assert.Empty(Directory.GetFiles(l_strFolder));

            string l_strSource = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            File.WriteAllText(l_strSource, "a,b");
            // A DocumentItem has a source path instead of bytes, and the presenter copies that
            // file as Attachment.csv.
            DocumentItem l_objDocument = new DocumentItem();
            l_objDocument.FileName = "table.csv";
            l_objDocument.FilePath = l_strSource;
            l_objDetails = (PreviewAttachmentsDetails)new NormalAttachmentViewPresenter().InitViewDetails(l_objDocument);
            Assert.Equal("a,b", File.ReadAllText(Path.Combine(l_strFolder, "Attachment.csv")));
            Assert.Equal(".csv", l_objDetails.FileExtension);
        }

        [Fact]
        public void OfficeFile_TypeAndVersionFound_NotPreviewableWithoutOffice()
        {
            NormalAttachmentViewPresenter l_objPresenter = new NormalAttachmentViewPresenter();
            // .docx maps to Word 2007 or above and .xls to Excel 2003 or below, while a non-Office
            // extension gives null.
            NormalAttachmentViewPresenter.MSOfficeFileDetails l_objDocx = l_objPresenter.GetMSOfficeFileVersionAndType("plan.docx");
            Assert.Equal(NormalAttachmentViewPresenter.MSOfficeFileType.Word, l_objDocx.FileType);
            Assert.Equal(NormalAttachmentViewPresenter.OfficeComponent.WORD2007ORABOVE, l_objDocx.OfficeVersion);
            Assert.Equal(NormalAttachmentViewPresenter.OfficeComponent.EXCEL2003ORBELOW, l_objPresenter.GetMSOfficeFileVersionAndType("sums.xls").OfficeVersion);
            Assert.Null(l_objPresenter.GetMSOfficeFileVersionAndType("notes.txt"));
            // no Office is registered on this host
            Assert.False(l_objPresenter.CheckIsOfficeFile("plan.docx"));
            Assert.False(l_objPresenter.CheckIsOfficeFile("notes.txt"));
        }

        [Fact]
        public void CalendarBody_HtmlWithSearchedWordsMarked_ElseRtfAsText_ElsePlain()
        {
            // The searched-word list is static, so it is cleared before and after the test.
            ViewPresenter.m_lstSearchedWords.Clear();
            ViewPresenter.m_lstSearchedWords.Add("budget");
            NormalCalendarView l_objView = new NormalCalendarView();

            AppointmentItem l_objAppointment = new AppointmentItem();
            // Only text content is highlighted: the class value stays as it is, and Budget matches
            // budget regardless of case.
            l_objAppointment.HTMLBody = "<p class=\"budget\">Budget review</p>";
            l_objAppointment.Body = "plain";
            l_objView.ShowItem(l_objAppointment);
            Assert.Equal("<p class=\"budget\"><span style=\"background-color:yellow\">Budget</span> review</p>", l_objView.DetailsText);

            l_objAppointment = new AppointmentItem();
            // With no HTML body the RTF is shown as its text, and Trim allows for line breaks
            // added by the conversion.
            l_objAppointment.RTFBody = @"{\rtf1\ansi Quarterly plan}";
            l_objAppointment.Body = "plain";
            l_objView.ShowItem(l_objAppointment);
            Assert.Equal("Quarterly plan", l_objView.DetailsText.Trim());

            l_objAppointment = new AppointmentItem();
            l_objAppointment.Body = "plain body";
            l_objView.ShowItem(l_objAppointment);
            Assert.Equal("plain body", l_objView.DetailsText);
            ViewPresenter.m_lstSearchedWords.Clear();
        }
    }
}
