/*
 * Tab pages of the item preview, each owning one presenter. ShowItem hands the selected object to
 * the presenter's InitViewDetails and shows the result, either as text in a read-only box or as
 * rows of a grid. The base class builds that text box for text pages. It also offers helpers that
 * pick the attachment to preview, describe a preview file the presenter wrote, and list an
 * object's public fields and properties by reflection. Pages that can't use an item leave their
 * controls empty.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Widgets.BriroNex.TabPages.Presenter;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.BriroNex.TabPages.View
{
    /// <summary>
    /// A tab page of the item preview; each page shows what its presenter makes of the item
    /// </summary>
    public abstract class PreviewPageView : TabPage
    {
        /// <summary>
        /// Created only for text pages; it stays null on the grid pages, which never touch it.
        /// </summary>
        protected TextBox m_txtDetails;

        protected PreviewPageView(string p_strTitle, bool p_bTextPage)
        {
            this.Text = p_strTitle;
            // The runtime type name becomes the page name, so TabPages can look a page up by its
            // class name.
            this.Name = GetType().Name;
            if (p_bTextPage)
            {
                m_txtDetails = new TextBox();
                m_txtDetails.Multiline = true;
                m_txtDetails.ReadOnly = true;
                m_txtDetails.ScrollBars = ScrollBars.Both;
                m_txtDetails.Dock = DockStyle.Fill;
                this.Controls.Add(m_txtDetails);
            }
        }

        public string DetailsText
        {
            // Null for grid pages, which have no text box.
            get { return m_txtDetails == null ? null : m_txtDetails.Text; }
        }

        public abstract void ShowItem(object p_objItem);

        /// <summary>
        /// The attachment that the page previews: the item itself, or the first attachment of a mail
        /// </summary>
        protected static Attachment GetAttachment(object p_objItem)
        {
            // A mail without attachments gives null, and so does any object that is neither Mail
            // nor Attachment, through the as cast.
            Mail l_objMail = p_objItem as Mail;
            if (l_objMail != null)
                return l_objMail.m_lstAttachments.Count > 0 ? l_objMail.m_lstAttachments[0] : null;
            return p_objItem as Attachment;
        }

        protected static string DescribePreviewFile(PreviewAttachmentsDetails p_objDetails)
        {
            if (p_objDetails == null)
                return "No preview for this item.";
            // For a PDF only the byte count is shown, so AttachmentFileByteArray must be set
            // whenever IsPDFFile is true.
            if (p_objDetails.IsPDFFile)
                return "PDF kept in memory: " + p_objDetails.AttachmentFileByteArray.Length + " bytes";
            return "Preview file: " + p_objDetails.FilePath + Environment.NewLine + "Extension: " + p_objDetails.FileExtension
                + Environment.NewLine + "Office file: " + (p_objDetails.IsOfficeFile ? "yes" : "no");
        }

        protected static string DescribeItem(object p_objItem)
        {
            if (p_objItem == null)
                return "";
            // Example: a DocumentItem gives its type name, then lines such as 'FileName: ...' and
            // 'FilePath: ...'; a null value prints as nothing after the colon.
            StringBuilder l_sbText = new StringBuilder(p_objItem.GetType().Name + Environment.NewLine);
            // Fields and properties are read separately because the items mix both: Mail and
            // Attachment use public fields, and AppointmentItem has HTMLBody as a property. A list
            // field such as m_TagList prints its type name, not its entries.
            foreach (FieldInfo l_objField in p_objItem.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                l_sbText.AppendLine(l_objField.Name + ": " + Convert.ToString(l_objField.GetValue(p_objItem)));
            foreach (PropertyInfo l_objProperty in p_objItem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                l_sbText.AppendLine(l_objProperty.Name + ": " + Convert.ToString(l_objProperty.GetValue(p_objItem, null)));
            return l_sbText.ToString();
        }
    }

    /// <summary>
    /// Folder path of the mail
    /// </summary>
    public class HierarchicalView : PreviewPageView
    {
        private HierarchicalViewPresenter m_objPresenter = new HierarchicalViewPresenter();

        public HierarchicalView() : base("Hierarchy", true) { }

        public override void ShowItem(object p_objItem)
        {
            // Convert.ToString turns whatever the presenter returns into text, so a null result
            // gives an empty box.
            m_txtDetails.Text = Convert.ToString(m_objPresenter.InitViewDetails(p_objItem));
        }
    }

    /// <summary>
    /// Hops of the mail from its Received and X-Originating-IP headers
    /// </summary>
    public class EmailHopView : PreviewPageView
    {
        private EmailHopViewPresenter m_objPresenter = new EmailHopViewPresenter();
        public SysDataGridView sysDataGridViewHops;
        public Label lblDestinationDomain;

        public EmailHopView() : base("Email Hops", false)
        {
            sysDataGridViewHops = new SysDataGridView();
            sysDataGridViewHops.Dock = DockStyle.Fill;
            sysDataGridViewHops.ReadOnly = true;
            sysDataGridViewHops.AllowUserToAddRows = false;
            sysDataGridViewHops.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            sysDataGridViewHops.Columns.Add("Source", "Source");
            sysDataGridViewHops.Columns.Add("Destination", "Destination");
            sysDataGridViewHops.Columns.Add("Time", "Time");
            lblDestinationDomain = new Label();
            lblDestinationDomain.Dock = DockStyle.Top;
            // Controls added later are docked first, so the label added after the Fill grid takes
            // the top strip and the grid fills the rest.
            this.Controls.Add(sysDataGridViewHops);
            this.Controls.Add(lblDestinationDomain);
        }

        public override void ShowItem(object p_objItem)
        {
            // Anything other than a Mail with a non-empty header leaves the grid empty and the
            // label blank, because both are reset before this check.
            Mail l_objMail = m_objPresenter.InitViewDetails(p_objItem) as Mail;
            sysDataGridViewHops.Rows.Clear();
            lblDestinationDomain.Text = "";
            if (l_objMail == null || string.IsNullOrEmpty(l_objMail.m_strMessageHeader))
                return;
            string l_strDestinationDomain;
            ArrayList l_lstHops;
            // GetIP also hands back the destination domain through its out parameter; the label
            // shows it at the end.
            ArrayList l_lstIPs = m_objPresenter.GetIP(l_objMail.m_strMessageHeader, out l_strDestinationDomain);
            m_objPresenter.GetData(l_lstIPs, l_strDestinationDomain, out l_lstHops);
            // The originating entry is looked up only when the headers gave at least one hop; the
            // ref lets GetOriginatingEntry change or replace the list.
            if (l_lstHops.Count > 0)
                m_objPresenter.GetOriginatingEntry(l_objMail.m_strMessageHeader, ref l_lstHops);
            // Each hop becomes one row in list order, filling the Source, Destination and Time
            // columns made in the constructor.
            foreach (EmailHopViewPresenter.EmailHopDetails l_objHop in l_lstHops)
                sysDataGridViewHops.Rows.Add(l_objHop.SourceIP, l_objHop.DestinationIP, l_objHop.Time);
            lblDestinationDomain.Text = "Destination domain: " + l_strDestinationDomain;
        }
    }

    /// <summary>
    /// Tags of the mail, in a grid whose columns the presenter makes
    /// </summary>
    public class MailImportanceView : PreviewPageView
    {
        private MailImportancePresenter m_objPresenter = new MailImportancePresenter();
        public SysDataGridView sysDataGridViewTags;

        public MailImportanceView() : base("Importance", false)
        {
            sysDataGridViewTags = new SysDataGridView();
            sysDataGridViewTags.Dock = DockStyle.Fill;
            sysDataGridViewTags.AllowUserToAddRows = false;
            sysDataGridViewTags.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // The check box column is added before the tag column, and ShowItem's Rows.Add(true,
            // tag) relies on that order.
            m_objPresenter.AddColumnsToDataGridView("Tagged", "", true, MailImportancePresenter.ColumnType.Checkbox, ref sysDataGridViewTags);
            m_objPresenter.AddColumnsToDataGridView("TagName", "Tag", true, MailImportancePresenter.ColumnType.TextBox, ref sysDataGridViewTags);
            this.Controls.Add(sysDataGridViewTags);
        }

        public override void ShowItem(object p_objItem)
        {
            Mail l_objMail = m_objPresenter.InitViewDetails(p_objItem) as Mail;
            sysDataGridViewTags.Rows.Clear();
            if (l_objMail != null)
                foreach (string l_strTag in l_objMail.m_TagList)
                    sysDataGridViewTags.Rows.Add(true, l_strTag);
        }
    }

    /// <summary>
    /// Body of the appointment: HTML, else RTF as plain text, else the plain body
    /// </summary>
    public class NormalCalendarView : PreviewPageView
    {
        private NormalCalendarViewPresenter m_objPresenter = new NormalCalendarViewPresenter();

        public NormalCalendarView() : base("Appointment", true) { }

        public override void ShowItem(object p_objItem)
        {
            AppointmentItem l_objAppointment = m_objPresenter.InitViewDetails(p_objItem) as AppointmentItem;
            m_txtDetails.Text = "";
            if (l_objAppointment == null)
                return;
            // The HTML body wins when it is non-empty; otherwise the RTF is turned into plain text
            // by the presenter; otherwise Body is shown, and a null Body leaves the box empty.
            if (!string.IsNullOrEmpty(l_objAppointment.HTMLBody))
                m_txtDetails.Text = l_objAppointment.HTMLBody;
            else if (!string.IsNullOrEmpty(l_objAppointment.RTFBody))
                m_txtDetails.Text = m_objPresenter.GetPlainTextFromRtfScript(l_objAppointment.RTFBody);
            else
                m_txtDetails.Text = l_objAppointment.Body;
        }
    }

    /// <summary>
    /// Preview file of an attachment or a document
    /// </summary>
    public class NormalAttachmentView : PreviewPageView
    {
        private NormalAttachmentViewPresenter m_objPresenter = new NormalAttachmentViewPresenter();

        public NormalAttachmentView() : base("Attachment", true) { }

        public override void ShowItem(object p_objItem)
        {
            // A DocumentItem is passed on as it is, a Mail gives only its first attachment, and an
            // Attachment gives itself.
            object l_objAttachment = p_objItem is DocumentItem ? p_objItem : GetAttachment(p_objItem);
            // A presenter result that isn't PreviewAttachmentsDetails becomes null through the as
            // cast and shows 'No preview for this item.'
            m_txtDetails.Text = l_objAttachment == null ? "" : DescribePreviewFile(m_objPresenter.InitViewDetails(l_objAttachment) as PreviewAttachmentsDetails);
        }
    }

    /// <summary>
    /// Preview file of a document attachment
    /// </summary>
    public class NormalDocumentView : PreviewPageView
    {
        private NormalDocumentViewPresenter m_objPresenter = new NormalDocumentViewPresenter();

        public NormalDocumentView() : base("Document", true) { }

        public override void ShowItem(object p_objItem)
        {
            // Unlike the attachment page, a DocumentItem gives null here, so this page stays empty
            // for it.
            Attachment l_objAttachment = GetAttachment(p_objItem);
            m_txtDetails.Text = l_objAttachment == null ? "" : DescribePreviewFile(m_objPresenter.InitViewDetails(l_objAttachment) as PreviewAttachmentsDetails);
        }
    }

    /// <summary>
    /// The item as it is passed on
    /// </summary>
    public class NormalContactView : PreviewPageView
    {
        private NormalContactViewPresenter m_objPresenter = new NormalContactViewPresenter();

        public NormalContactView() : base("Details", true) { }

        public override void ShowItem(object p_objItem)
        {
            // Lists every public field and property of whatever the presenter returns; a null
            // result gives an empty box.
            m_txtDetails.Text = DescribeItem(m_objPresenter.InitViewDetails(p_objItem));
        }
    }

    /// <summary>
    /// The location data passed on with the item
    /// </summary>
    public class GpsLocationView : PreviewPageView
    {
        private GpsLocationPresenter m_objPresenter = new GpsLocationPresenter();

        public GpsLocationView() : base("Location", true) { }

        public override void ShowItem(object p_objItem)
        {
            // Same reflection listing as the details page, but of what the location presenter
            // returns.
            m_txtDetails.Text = DescribeItem(m_objPresenter.InitViewDetails(p_objItem));
        }
    }
}
