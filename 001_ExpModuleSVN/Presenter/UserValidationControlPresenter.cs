using System;
using System.Threading;
using ADExchangeManager;
using Logger;
using TORTEZA.Writer.SysWriterCommon;

namespace ExportModule.Presenter
{
    /// <summary>
    /// State of one validation: the result, the event the caller waits on, the grid row validated
    /// </summary>
    public class ValidateUserParam
    {
        /// <summary>
        /// False until ValidateUser proves every check.
        /// </summary>
        public bool m_blResult = false;
        /// <summary>
        /// Starts unsignaled; ValidateUser sets it exactly once, pass or fail.
        /// </summary>
        public ManualResetEvent m_objDone = new ManualResetEvent(false);
        public int m_RowIndex = -1;
    }

    /// <summary>
    /// Validates an Exchange or Office 365 account and mailbox against the server
    /// </summary>
    public class UserValidationControlPresenter
    {
        private const string CLASS_NAME = "UserValidationControlPresenter";
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        private Settings.ExportAs m_enumExportAs;
        public ExchangeUserCredentials m_objExchangeUserCredentials;
        public ExchangeUserCredentials m_objO365UserCredentials;

        /// <summary>
        /// Only the field matching p_enumExportAs is filled; the other stays null.
        /// </summary>
        public UserValidationControlPresenter(ExchangeUserCredentials p_objCredentials, Settings.ExportAs p_enumExportAs)
        {
            m_enumExportAs = p_enumExportAs;
            if (p_enumExportAs == Settings.ExportAs.EXCHANGE)
                m_objExchangeUserCredentials = p_objCredentials;
            else
                m_objO365UserCredentials = p_objCredentials;
        }

        /// <summary>
        /// Validates the credentials (a ValidateUserParam is the state): the account logs on with its password,
        /// the mailbox SamAccountName exists, and it is the account's own mailbox or the account is an admin.
        /// Always sets m_objDone.
        /// </summary>
        public void ValidateUser(object p_objState)
        {
            // The state must be a non-null ValidateUserParam. The cast sits outside the try, so a
            // wrong type throws before m_objDone could be set.
            ValidateUserParam l_objParam = (ValidateUserParam)p_objState;
            try
            {
                bool l_bExchange = m_enumExportAs == Settings.ExportAs.EXCHANGE;
                ExchangeUserCredentials l_objCredentials = l_bExchange ? m_objExchangeUserCredentials : m_objO365UserCredentials;
                // For Office 365 the server and directory addresses are passed to every
                // ExchangeManager call as null.
                string l_strServer = l_bExchange ? l_objCredentials.ExchangeServerIP : null;
                string l_strActiveDirectory = l_bExchange ? l_objCredentials.ExchangeActDirIP : null;
                ExchangeManager l_objServer = ExchangeManager.Open();
                // The checks short-circuit, so each server call runs only if the one before
                // passed. A null UserAdmin gives false with no server call, and a logon name equal
                // to SamAccountName (case-insensitive) skips the admin query.
                l_objParam.m_blResult = l_objCredentials.UserAdmin != null
                    && l_objServer.IsValidUser(l_strServer, l_strActiveDirectory, l_objCredentials.UserAdmin.UserName, l_objCredentials.UserAdmin.Password)
                    && l_objServer.MailboxExists(l_strServer, l_strActiveDirectory, l_objCredentials.SamAccountName)
                    && (string.Equals(l_objCredentials.UserAdmin.UserName, l_objCredentials.SamAccountName, StringComparison.OrdinalIgnoreCase)
                        || l_objServer.IsAdmin(l_strServer, l_strActiveDirectory, l_objCredentials.UserAdmin.UserName));
                // Only a pass clears the shared flag; a failure leaves it as it was.
                if (l_objParam.m_blResult)
                    Settings.GeneralSettings.m_bIsMailboxNameInvalid = false;
            }
            catch (Exception ex)
            {
                // Any exception counts as a failed validation and is logged.
                l_objParam.m_blResult = false;
                m_objLogFile.LogError(CLASS_NAME, "ValidateUser", ex);
            }
            finally
            {
                // Set in finally so a thread waiting on the event is always released.
                l_objParam.m_objDone.Set();
            }
        }
    }
}
