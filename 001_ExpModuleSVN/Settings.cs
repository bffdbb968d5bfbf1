/*
 * Holds the export module's process-wide configuration as static fields grouped in nested classes:
 * XML tag and attribute names with the settings file path, user message text, validation flags,
 * general export options, PDF defaults, the export format enum, tree-node metadata types and a
 * mailbox-to-reader record. Because the fields are static, every caller in the process reads and
 * writes one shared copy, so a value set on one screen is what later export steps see. No locking
 * is done here, and defaults come from field initialisers when each nested class is first touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using TORTEZA.Writer.SysWriterCommon;

namespace ExportModule
{
    /// <summary>
    /// Static class to hold all configuration settings.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Nested class to hold settings related to XML Doc
        /// </summary>
        internal class XMLDoc
        {
            //load xml path
            internal static string m_strBasicExportSettings = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "XML", "BasicExportSettings2.xml");
            /// <summary>
            /// Element and attribute names used to look up entries in the settings XML; XML names
            /// are case-sensitive, so each string, including its mixed casing, must match the file
            /// exactly.
            /// </summary>
            internal static string m_strTagBasicExportSettings_Header = "Header";
            internal static string m_strTagBasicExportSettings_Footer = "Footer";
            internal static string m_strTagBasicExportSettings_CommonTabs = "ExportTabSettings";
            internal static string m_strTagBasicExportSettings_ExportTypes = "ExportType";
            internal static string m_strVisibility = "visibility";
            internal static string m_strAttribName = "name";
            internal static string m_strAttribDisplayName = "displayname";
            internal static string m_strAttribDisplayValue = "DisplayValue";
            internal static string m_strAttribFont = "Font";
            internal static string m_strAttribBackColor = "BackColor";
            internal static string m_strAttribForeColor = "ForeColor";
            internal static string m_strAttribValue = "value";
            internal static string m_strSameDates = "SameDates";
            /// <summary>
            /// A separate string from m_strAttribDisplayValue with different spelling, so the two
            /// match different attribute names.
            /// </summary>
            internal static string m_strAttribDisplyValue = "DisplyValue";
            internal static string m_strAttribSetting = "Settings";
            internal static string m_strExportType = "ExportType";
            internal static string m_strAttribDiscription = "description";
            internal static string m_strGeneralSettings = "General";
            public enum ImageStyle
            {
                None,
                Tile,
                Center,
                Stretch,
                Zoom
            }

            /// <summary>
            /// Starts null, so any reader must check it before use.
            /// </summary>
            internal static XmlDocument m_xmlDoc = null;
            internal static string m_ExportOptionVisibility = "ExportOptionUI";
        }

        /// <summary>
        /// Nested Class to hold all text related to UserControls
        /// </summary>
        internal class UserControls
        {
        }

        internal class Message
        {
            internal static string m_InvalidUser = "Please check mailbox name or advance settings and then try again.";
        }

        /// <summary>
        /// Nested class to hold all text constants
        /// </summary>
        internal class Constant
        {
            internal static string m_Product = "Export Module";
            /// <summary>
            /// These flags start false and stay shared for the whole run, so a value left set by
            /// one validation pass persists into the next unless reset.
            /// </summary>
            internal static bool m_IsExchangeSettingsInvalid = false;
            internal static bool m_IsCSVOptonSelected = false;
            internal static bool m_IsInvalidSettings = false;
            internal static bool m_boolStopValidation = false;
            public static string m_strExchangeMailBoxCSVFilePath { get; set; }
            /// <summary>
            /// Equals 45 × 1024³ (45 × 1,073,741,824).
            /// </summary>
            internal static long MAX_SPLIT_LIMIT = 48318382080L;
        }

        /// <summary>
        /// This class contains the general export options
        /// </summary>
        public class GeneralSettings
        {
            /// <summary>
            /// Default to empty strings rather than null, so string methods can be called on them
            /// before any value is chosen.
            /// </summary>
            public static string m_strDestinationFolderPath = "";
            public static string m_strSelectedExportType = "";
            public static bool m_bUseOutlook;
            public static bool m_bSkipSystemFolder;
            public static bool m_bMaintainFolderHirarchy;
            /// <summary>
            /// These two are bool despite the m_str prefix.
            /// </summary>
            public static bool m_strExchEnterMailbox = false;
            public static bool m_strExchUseCSV = false;
            public static string m_strExchCSVFilePath = "";
            /// <summary>
            /// Both stay null until credentials are assigned, so callers must check for null.
            /// </summary>
            public static ExchangeUserCredentials m_objExchangeUserCredentials = null;
            public static ExchangeUserCredentials m_objO365UserCredentials = null;

            /// <summary>
            /// Date filters
            /// </summary>
            public static bool m_bApplyDateFilter;
            /// <summary>
            /// An unset DateTime holds DateTime.MinValue, and nothing here checks that m_FromDate
            /// is not later than m_ToDate.
            /// </summary>
            public static DateTime m_FromDate;
            public static DateTime m_ToDate;

            /// <summary>
            /// Categories filter
            /// </summary>
            public static bool m_bApplyCategories;
            public static bool m_bApplySplitLimit;

            /// <summary>
            /// Holds a live Windows Forms control in static state, so it keeps that tree and its
            /// nodes reachable for as long as the reference is set.
            /// </summary>
            public static TreeView m_TreeNodeView;
            /// <summary>
            /// A static long that defaults to 0 until assigned.
            /// </summary>
            public static long m_lngPSTSplitLimit;

            //Select items to Export
            public static bool ExportMails = true;
            /// <summary>
            /// All item kinds default to true, so everything is exported unless a caller clears a
            /// flag.
            /// </summary>
            public static bool ExportCalenders = true;
            public static bool ExportContacts = true;
            public static bool ExportTask = true;
            public static bool ExportNotes = true;
            public static bool ExportJournals = true;

            public static string m_strNamingConvention = "";
            public static bool ExportToExchangServer2003 = false;
            /// <summary>
            /// Created empty with no columns; whoever fills it must also define its schema.
            /// </summary>
            public static DataTable m_dtMailboxInfo = new System.Data.DataTable();
            public static string m_strSamAccountName = "";
            public static bool m_bIsMailboxNameInvalid = false;
            public static bool m_UseImpersonationO365 = false;

            public static bool m_useImpersonationExch = false;
            /// <summary>
            /// Uses the default string comparer, which is ordinal and case-sensitive, so mailbox
            /// names differing only in case are separate keys; values are untyped and need casting.
            /// </summary>
            public static Dictionary<string, Object> m_dictMbName_O365Object = new Dictionary<string, object>();
            public static bool m_bIsvalidAdminCredentials = false;
            public static bool m_IsDemoVersion = false;
            public static bool m_bSingleLevel = false;
            public static bool m_bAsItIs = false;
            /// <summary>
            /// Defaults to true, unlike the neighbouring option flags.
            /// </summary>
            public static bool m_bAsSaveOnPin = true;
            public static bool m_bInternetMessageHeader = false;
            public static bool m_boolSearchInSubdomain = false;

            //For Product Name
            public static string m_ProductName = "";

            //For Export Data to SingleVCard
            public static bool m_ExportInToSingleVcard = false;
            /// <summary>
            /// A non-generic Hashtable, so both keys and values come out as object and must be
            /// cast.
            /// </summary>
            public static Hashtable m_mailboxName_ReaderID_MapHash = new Hashtable();

        }

        /// <summary>
        /// This class holds default settings for pdf export
        /// </summary>
        internal class DefalutPDFSettings
        {
            internal static bool f_usePDFBatesNumbering = false;
            /// <summary>
            /// One PdfBatesNum instance is created when the class initialises and is shared by
            /// every PDF export.
            /// </summary>
            internal static PdfBatesNum f_objPDFBatesNum = new PdfBatesNum();
            /// <summary>
            /// Paper size, margins and orientation are stored as text, so callers must parse the
            /// margin strings such as "2.0" into numbers.
            /// </summary>
            internal static string PaperSize = "Letter";
            internal static string TopMargin = "2.0";
            internal static string BottomMargin = "2.0";
            internal static string LeftMargin = "2.0";
            internal static string RightMargin = "2.0";
            internal static string PaperOrientation = "Landscape";
        }

        /// <summary>
        /// Enum to specify the various export format types
        /// </summary>
        public enum ExportAs
        {
            /// <summary>
            /// Members take implicit values from 0 (HTML) to 16 (Undefined); inserting a member
            /// earlier in the list renumbers every member after it, which changes any value stored
            /// as an integer.
            /// </summary>
            HTML,
            PST,
            MSG,
            EML,
            PDF,
            EXCHANGE,
            SingleVCard,
            vCard,
            Office365,
            PRINT,
            Wab,
            GoogleCSV,
            YahooCSV,
            CSV,
            MBOX,
            NSF,
            Undefined
        }
        internal class Common
        {
            /// <summary>
            /// Per-node data for the folder tree; Fldr is untyped, so callers must cast it to the
            /// folder object they stored.
            /// </summary>
            internal class NodeInfo
            {
                internal object Fldr;
                internal NodeType Nodetype;
                internal string FilePath;
                internal string ParentNodePath;
                internal bool IsCntUpdated;
                internal string NodeText;
                internal bool Processed;
                internal string FolderPath;
                internal bool FolderComplete;
            }
            internal class NodeTag
            {
                /// <summary>
                /// A lighter companion to NodeInfo that carries only a tag object, a file path and
                /// the node kind.
                /// </summary>
                internal object Tag;
                internal string FilePath;
                internal NodeType NodeType;
            }
            internal enum NodeType
            {
                /// <summary>
                /// Explicit values keep each node kind's number fixed even if members are
                /// reordered.
                /// </summary>
                VMFileNode = 0,
                FileNode = 1,
                Mailbox = 2,
                Folder = 3
            }
        }
        /// <summary>
        /// mailbox ReaderID Map
        /// </summary>
        internal class MailBoxReaderMap
        {
            internal string FilePath;
            internal string MailboxName;
            internal string Reader_MailboxID;
            /// <summary>
            /// Cleans the mailbox name before storing it, turning commas into underscores and
            /// removing double quotes; for example, Doe, "J" becomes Doe_ J. A null mailbox name
            /// throws on the Contains call, while the file path and reader ID are stored as given.
            /// </summary>
            internal MailBoxReaderMap(string p_FilePath, string p_MailboxName, string p_ReaderIdMailboxId)
            {
                if (p_MailboxName.Contains(","))
                    p_MailboxName = p_MailboxName.Replace(',', '_');
                if (p_MailboxName.Contains("\""))
                    p_MailboxName = p_MailboxName.Replace("\"", "");

                this.MailboxName = p_MailboxName;
                this.FilePath = p_FilePath;
                this.Reader_MailboxID = p_ReaderIdMailboxId;
            }
        }
    }
}
