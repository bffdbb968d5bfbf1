/*
 * Holds static state shared by the list widgets: one named exception logger that LogError forwards
 * every error to, a map from key codes to list-view commands, and the item-preview settings. The
 * supported preview extensions stay null until AddSupportedExtension fills them, so code reading
 * them must call it first. The preview folder is created in the temp directory when MessageClass
 * is first touched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// Error log of the widgets
    /// </summary>
    public static class MainUserControl
    {
        private static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("MainUserControl");

        public static void LogError(string p_strClassName, string p_strMethod, Exception p_objEx)
        {
            m_objLogFile.LogError(p_strClassName, p_strMethod, p_objEx);
        }
    }

    /// <summary>
    /// Values the list views share
    /// </summary>
    public class Common
    {
        public Dictionary<int, string> m_strShortcutKeys { get; set; }
    }

    public static class ResourceFetcher
    {
        public static class LocalManager
        {
            /// <summary>
            /// Keys of the list views and the command each one runs
            /// </summary>
            public static Dictionary<int, string> m_dictShortcutKeys = new Dictionary<int, string>
            {
                { (int)Keys.Down, "down" },
                { (int)Keys.Up, "up" },
                { (int)Keys.Space, "check" },
                { (int)(Keys.Control | Keys.A), "checkall" }
            };
        }
    }

    /// <summary>
    /// Settings of the item preview
    /// </summary>
    public static class MessageClass
    {
        public static bool ShowTagListInContrl = true;
        public static List<string> m_objSupportedPrevieFileExtention = null;
        /// <summary>
        /// Directory.CreateDirectory returns the existing folder when it is already there, so every
        /// run of the program reuses the same preview path.
        /// </summary>
        public static string str_AppFilePreviewPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SysMessagingPreview")).FullName;

        public static void AddSupportedExtension()
        {
            // The extensions are upper case with their leading dot, so a lookup has to match that
            // case.
            m_objSupportedPrevieFileExtention = new List<string> { ".PDF", ".TXT", ".RTF", ".HTM", ".HTML", ".MHT", ".EML", ".XML",
                ".JPG", ".JPEG", ".PNG", ".GIF", ".BMP", ".DOC", ".DOCX", ".XLS", ".XLSX", ".CSV", ".PPT", ".PPTX" };
        }
    }
}
