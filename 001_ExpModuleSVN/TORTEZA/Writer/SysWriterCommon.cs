namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// Destination mailbox and its password, as read from the mapping CSV
    /// </summary>
    public class UserCredentials
    {
        public string UserName;
        public string UserPass;
    }

    /// <summary>
    /// An account name and its password
    /// </summary>
    public class Credentials
    {
        public string UserName;
        public string Password;

        /// <summary>
        /// Neither value is checked; null or empty is stored as given.
        /// </summary>
        public Credentials(string p_strUserName, string p_strPassword)
        {
            UserName = p_strUserName;
            Password = p_strPassword;
        }
    }

    public enum ExchangeVersion
    {
        /// <summary>
        /// Implicit values 0 to 4 follow declaration order.
        /// </summary>
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013
    }

    /// <summary>
    /// The Exchange (or Office 365) server, the account that logs on to it and the mailbox to reach
    /// </summary>
    public class ExchangeUserCredentials
    {
        public string ExchangeServerIP;
        public string ExchangeActDirIP;
        public ExchangeVersion ExchangeVersion;
        /// <summary>
        /// May be null; ValidateUser treats that as a failed validation.
        /// </summary>
        public Credentials UserAdmin;
        /// <summary>
        /// ValidateUser compares this to UserAdmin.UserName ignoring case to decide whether the
        /// admin check is needed.
        /// </summary>
        public string SamAccountName;
    }

    public class PdfBatesNum
    {
    }

    /// <summary>
    /// Page settings of a PDF export
    /// </summary>
    public class PDFSettings2
    {
        public string Bottom_Margin;
        public string Left_Margin;
        public string Right_Margin;
        public string Top_Margin;
        public string Paper_Orientation;
        public string Paper_Size;
        public bool BatesNumbering;
        public PdfBatesNum PdfBatesNum;
        public bool MIMEView;
        public bool SaveAttachOnPin;
    }
}
