using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Identifies one item (mail, appointment, ...) of a scanned file
    /// </summary>
    public class GenericItemID
    {
        public string m_strGenericID;

        public GenericItemID(string p_strGenericID)
        {
            m_strGenericID = p_strGenericID;
        }

        /// <summary>
        /// Returns the stored ID unchanged; nothing here checks that it is unique.
        /// </summary>
        public string GetUniqueID()
        {
            return m_strGenericID;
        }
    }

    /// <summary>
    /// A mail message
    /// </summary>
    public class Mail
    {
        public GenericItemID m_objMail_ID;
        public string m_strFolderPath;
        public string m_strMessageHeader;
        /// <summary>
        /// Both lists start empty, so a new Mail never has a null tag or attachment list.
        /// </summary>
        public List<string> m_TagList = new List<string>();
        public List<Attachment> m_lstAttachments = new List<Attachment>();
    }

    /// <summary>
    /// An attachment of a mail
    /// </summary>
    public class Attachment
    {
        public string FileName;
        public string Extension;
        public string Attachment_Path;
        public byte[] AsArray;
        public bool IsEmbeded;
        /// <summary>
        /// Lets an attachment carry a nested Mail.
        /// </summary>
        public Mail EmbeddedMessage;
    }

    /// <summary>
    /// A document file of a scanned source
    /// </summary>
    public class DocumentItem
    {
        public string FileName;
        public string FilePath;
    }

    /// <summary>
    /// A calendar appointment
    /// </summary>
    public class AppointmentItem
    {
        public string HTMLBody { get; set; }
        public string RTFBody;
        public string Body;
        public int InternetCodepage;
    }

    /// <summary>
    /// Mailbox of a scanned file: reader and mailbox ids
    /// </summary>
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;
    }

    public class FolderID
    {
        /// <summary>
        /// Created with the folder ID, so m_objFolderID.m_objMailboxId is never null on a new
        /// Folder.
        /// </summary>
        public MailboxID m_objMailboxId = new MailboxID();
    }

    /// <summary>
    /// A folder of a mailbox
    /// </summary>
    public class Folder
    {
        public string m_strMailboxName;
        public FolderID m_objFolderID = new FolderID();
    }
}
