using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// Base of the presenters of the preview tab pages
    /// </summary>
    public abstract class ViewPresenter
    {
        /// <summary>
        /// Words the calling program searched for, marked in the bodies shown
        /// </summary>
        public static List<string> m_lstSearchedWords = new List<string>();

        private static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("ViewPresenter");

        /// <summary>
        /// Returns what the page view shows for the item
        /// </summary>
        internal abstract object InitViewDetails(object p_objectToView);

        /// <summary>
        /// Logs each preview file written
        /// </summary>
        protected void m_FileCreated(string p_strFilePath)
        {
            m_objLogFile.LogInfo(GetType().Name, "m_FileCreated", p_strFilePath);
        }

        /// <summary>
        /// Charset named in the html, or ""
        /// </summary>
        protected string getCharSet(string p_strHtml)
        {
            // Null counts as no html, and the quote is optional, so charset="utf-8" and
            // charset=utf-8 both give utf-8.
            Match l_objMatch = Regex.Match(p_strHtml ?? "", @"charset\s*=\s*[""']?([\w\-]+)", RegexOptions.IgnoreCase);
            return l_objMatch.Success ? l_objMatch.Groups[1].Value : "";
        }

        /// <summary>
        /// The html with the searched words marked in its text (not in its tags)
        /// </summary>
        protected string m_GetHighlightedHtmlBody(string p_strHtml)
        {
            if (string.IsNullOrEmpty(p_strHtml))
                return p_strHtml;
            foreach (string l_strWord in m_lstSearchedWords)
            {
                // An empty pattern would match at every position, so empty words are skipped.
                if (string.IsNullOrEmpty(l_strWord))
                    continue;
                // Each match is a run of text at the start or right after a '>', so tags and
                // attribute values are never searched; group 1 puts the '>' back. Example:
                // "<b>Cat</b>" with word "cat" gives "<b><span ...>Cat</span></b>", keeping case
                // through $0.
                p_strHtml = Regex.Replace(p_strHtml, "(^|>)([^<]+)", l_objText => l_objText.Groups[1].Value +
                    Regex.Replace(l_objText.Groups[2].Value, Regex.Escape(l_strWord), "<span style=\"background-color:yellow\">$0</span>", RegexOptions.IgnoreCase));
            }
            return p_strHtml;
        }
    }

    /// <summary>
    /// What the attachment and document presenters wrote for the preview
    /// </summary>
    public class PreviewAttachmentsDetails
    {
        public bool IsPDFFile;
        public byte[] AttachmentFileByteArray;
        public string FilePath;
        public string FileExtension;
        public bool IsOfficeFile;
    }
}
