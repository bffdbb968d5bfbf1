// Stand-in for the Exchange server and its Active Directory (ADExchangeManager), which can't be had here.
// It opens no connection: it knows the servers, accounts and mailboxes of a small XML file that the
// program's .config names (appSettings key "ExchangeStandInData", a path beside the program) and answers
// from that data whether credentials are good, whether a mailbox exists and whether an account is an admin.
using System;
using System.Configuration;
using System.IO;
using System.Xml;

namespace ADExchangeManager
{
    public class ExchangeManager
    {
        private XmlDocument m_xmlData = new XmlDocument();

        public ExchangeManager(string p_strDataFile)
        {
            m_xmlData.Load(p_strDataFile);
        }

        /// <summary>
        /// The stand-in on the data file that the program's .config names
        /// </summary>
        public static ExchangeManager Open()
        {
            string l_strDataFile = ConfigurationManager.AppSettings["ExchangeStandInData"] ?? Path.Combine("XML", "ExchangeStandIn.xml");
            return new ExchangeManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l_strDataFile));
        }

        /// <summary>
        /// The Exchange server at this address with this Active Directory server; Office 365 when the address is null
        /// </summary>
        private XmlNode FindServer(string p_strServer, string p_strActiveDirectory)
        {
            foreach (XmlNode l_objServer in m_xmlData.DocumentElement.ChildNodes)
            {
                if (l_objServer.NodeType != XmlNodeType.Element)
                    continue;
                if (p_strServer == null ? l_objServer.Name == "Office365"
                    : l_objServer.Name == "Server" && SameName(l_objServer, "address", p_strServer) && SameName(l_objServer, "activeDirectory", p_strActiveDirectory))
                    return l_objServer;
            }
            return null;
        }

        private static bool SameName(XmlNode p_objNode, string p_strAttribute, string p_strValue)
        {
            return p_objNode.Attributes[p_strAttribute] != null && string.Equals(p_objNode.Attributes[p_strAttribute].Value, (p_strValue ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private XmlNode FindAccount(string p_strServer, string p_strActiveDirectory, string p_strName)
        {
            XmlNode l_objServer = FindServer(p_strServer, p_strActiveDirectory);
            if (l_objServer != null)
                foreach (XmlNode l_objAccount in l_objServer.SelectNodes("Account"))
                    if (SameName(l_objAccount, "name", p_strName))
                        return l_objAccount;
            return null;
        }

        /// <summary>
        /// Does this account exist with this password
        /// </summary>
        public bool IsValidUser(string p_strServer, string p_strActiveDirectory, string p_strUser, string p_strPassword)
        {
            XmlNode l_objAccount = FindAccount(p_strServer, p_strActiveDirectory, p_strUser);
            return l_objAccount != null && l_objAccount.Attributes["password"] != null && l_objAccount.Attributes["password"].Value == p_strPassword;
        }

        /// <summary>
        /// May this account reach other mailboxes (impersonation)
        /// </summary>
        public bool IsAdmin(string p_strServer, string p_strActiveDirectory, string p_strUser)
        {
            XmlNode l_objAccount = FindAccount(p_strServer, p_strActiveDirectory, p_strUser);
            return l_objAccount != null && SameName(l_objAccount, "admin", "true");
        }

        public bool MailboxExists(string p_strServer, string p_strActiveDirectory, string p_strMailbox)
        {
            return FindAccount(p_strServer, p_strActiveDirectory, p_strMailbox) != null;
        }
    }
}
