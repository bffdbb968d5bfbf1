/*
 * Prepares calendar appointments for display by rewriting their HTMLBody. InitViewDetails hands
 * any AppointmentItem with a non-empty HTMLBody to ProcessHTMLBody, and the result is stored back
 * on the same object. ProcessHTMLBody picks a body through GetHtmlBody and passes it through
 * m_GetHighlightedHtmlBody. GetHtmlBody falls back from HTMLBody to plain text extracted from
 * RTFBody, then to Body. getEncodingFromHtmlStr chooses a text encoding from the item's code page
 * or a charset string.
 */
using System;
using TORTEZA.SysMessagingItems;
using System.Text;


namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    internal class NormalCalendarViewPresenter : ViewPresenter
    {
        private const string CLASS_NAME = "NormalCalendarViewPresenter";
        internal override object InitViewDetails(object p_objectToView)
        {
            // The "is" test passes null and non-appointment objects through untouched; an
            // appointment is changed in place and the same reference is returned.
            if (p_objectToView is AppointmentItem)
            {
                AppointmentItem objAppItem = p_objectToView as AppointmentItem;
                if (!string.IsNullOrEmpty(objAppItem.HTMLBody)) objAppItem.HTMLBody = ProcessHTMLBody(objAppItem);
            }

            return p_objectToView;
        }

        /// <summary>
        /// Called from InitViewDetails only when HTMLBody is non-empty, so GetHtmlBody returns that
        /// HTMLBody here. If anything throws, the original HTMLBody is returned, and the caller's
        /// reassignment leaves the body as it was.
        /// </summary>
        protected string ProcessHTMLBody(AppointmentItem p_objAppointmentItem)
        {
            string lstrHTMLBody = string.Empty;
            string strHtmlBody = string.Empty;

            AppointmentItem l_objAppItem = null;
            try
            {
                bool htmlBodyType;
                string HtmlBody = GetHtmlBody(p_objAppointmentItem, out htmlBodyType);
                strHtmlBody = m_GetHighlightedHtmlBody(HtmlBody);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ProcessHTMLBody", ex);
                strHtmlBody = p_objAppointmentItem.HTMLBody;
            }
            finally
            {
                l_objAppItem = null;
                p_objAppointmentItem = null;
            }
            return strHtmlBody;
        }

        /// <summary>
        /// A code page from 1 to 65535 wins. Otherwise a charset containing "unicode", or a blank
        /// one, maps to UTF-8. Any other name goes to Encoding.GetEncoding, which throws for
        /// unknown names; there is no catch here.
        /// </summary>
        private Encoding getEncodingFromHtmlStr(AppointmentItem objAppointmentItem, string str)
        {
            Encoding encode = null;
            string strCharSet = getCharSet(str);
            if (objAppointmentItem.InternetCodepage > 0 && objAppointmentItem.InternetCodepage <= 65535)
                encode = Encoding.GetEncoding(objAppointmentItem.InternetCodepage);
            else if (strCharSet.Contains("unicode") || strCharSet.Trim() == "")
                encode = Encoding.GetEncoding("utf-8");
            else
            {
                encode = Encoding.GetEncoding(strCharSet);
            }
            return encode;
        }

        /// <summary>
        /// Loads the RTF into a temporary WinForms RichTextBox and reads its Text, which drops all
        /// formatting. Invalid RTF throws, is logged, and gives null; null or empty input also
        /// gives null.
        /// </summary>
        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            string szPlain = null;
            try
            {
                try
                {
                    if (!string.IsNullOrEmpty(RtfScript))
                    {
                        using (System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox())
                        {
                            rtb.Rtf = RtfScript;
                            szPlain = rtb.Text;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MainUserControl.LogError(CLASS_NAME, "GetPlainTextFromRtfScript", ex);
                }
            }
            finally
            {
                RtfScript = null;
            }
            return szPlain;
        }

        /// <summary>
        /// Fallback order is HTMLBody, then plain text from RTFBody, then Body; each step runs only
        /// when the previous result was null or empty. HtmlBodyType is true only when HTMLBody was
        /// used, and a null appointment returns null.
        /// </summary>
        private string GetHtmlBody(AppointmentItem p_objAppointmentItem, out bool HtmlBodyType)
        {
            HtmlBodyType = false;
            string strBody = null;
            string pHtmlBody = null;
            try
            {
                if (p_objAppointmentItem != null)
                {
                    strBody = null;
                    if (string.IsNullOrEmpty(strBody))
                    {
                        strBody = p_objAppointmentItem.HTMLBody;
                        if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                        {
                            HtmlBodyType = true;
                        }
                    }
                    if (string.IsNullOrEmpty(strBody))
                    {
                        strBody = GetPlainTextFromRtfScript(p_objAppointmentItem.RTFBody);
                    }
                    if (string.IsNullOrEmpty(strBody))
                    {
                        strBody = p_objAppointmentItem.Body;
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetHtmlBody", ex);
            }
            return strBody;
        }
    }
}
