/*
 * Decides whether two objects passed to a preview tab presenter are the same mail, by overriding
 * the base `CompareObjects`. Two mails match when both are null, or when the unique IDs from their
 * `m_objMail_ID` are equal. When `MessageClass.ShowTagListInContrl` is set, matching mails must
 * also have the same tag set. Any exception is logged and the result reached so far is returned.
 */
using SysMVPCommon;

// Skips Onselect is the same Item
/// <summary>
/// Sys Mail Preview Tab Control Presenter Skipping
/// </summary>
namespace GalneVan.Widgets.BriroNex.TabControls.Presenter
{
    using System;

    using TORTEZA.SysMessagingItems;

    /// <summary>
    /// Class SysMailPreviewTabControlPresenter.
    /// </summary>
    internal class SysMailPreviewTabControlPresenter : SysPreviewTabControlPresenter
    {
        /// <summary>
        /// The c l a s s_ NAM e_.
        /// </summary>
        private string CLASS_NAME;

        /// <summary>
        /// Initializes a new instance of the <see cref="SysMailPreviewTabControlPresenter" /> class.
        /// </summary>
        public SysMailPreviewTabControlPresenter()
            : base()
        {
            // The name is set from `typeof` first, so the catch below has a value to log if
            // `GetType` throws.
            this.CLASS_NAME = typeof(SysMailPreviewTabControlPresenter).Name;

            try
            {
                this.CLASS_NAME = this.GetType().Name;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, "Constructor", ex);
            }
        }

        /// <summary>
        /// Compares the objects.
        /// </summary>
        /// <param name="p_currentObject">The p_current object.</param>
        /// <param name="p_newObject">The p_new object.</param>
        /// <returns>bool.</returns>
        protected override bool CompareObjects(object p_currentObject, object p_newObject)
        {
            string METHOD = "CompareObjects";
            // Starts false, so an argument that is not a `Mail` makes the cast throw, gets logged,
            // and returns false.
            bool result = false;

            Mail MailNew = null;
            Mail MailCurrent = null;

            try
            {
                MailCurrent = (Mail)p_currentObject;
                MailNew = (Mail)p_newObject;
                // Two null mails count as the same item.
                if (MailCurrent == null && null == MailNew)
                {
                    result = true;
                }

                // If only one mail is null, or either ID is null, no match is found here and the
                // result stays false.
                if (MailCurrent != null && MailNew != null && MailCurrent.m_objMail_ID != null && null != MailNew.m_objMail_ID)
                {
                    string uniqueID_old = MailCurrent.m_objMail_ID.GetUniqueID();
                    string uniqueID_new = MailNew.m_objMail_ID.GetUniqueID();

                    // The comparison is case-sensitive. For example, "A1" against "A1" gives 0 and
                    // a match, while "A1" against "a1" does not.
                    if (0 == string.Compare(uniqueID_old, uniqueID_new))
                    {
                        result = true;
                    }
                }

                if (MessageClass.ShowTagListInContrl)
                {
                    // Tags are checked only for mails already judged equal, so a tag check never
                    // turns a mismatch into a match.
                    if (result == true)
                    {
                        // This guard keeps the both-null case true without touching tag lists.
                        if (MailNew != null && null != MailCurrent)
                        {
                            if (MailNew.m_TagList.Count == MailCurrent.m_TagList.Count)
                            {
                                // Equal counts plus every current tag found in the new list means
                                // a match. For example, {x,y} against {y,x} is true, while {x,y}
                                // against {x,z} stops at y and is false.
                                foreach (string item in MailCurrent.m_TagList)
                                {
                                    if (MailNew.m_TagList.Contains(item))
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        result = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(this.CLASS_NAME, METHOD, ex);
            }
            finally
            {
                // Clearing these only affects this call's local copies, and `result` is
                // unaffected.
                p_currentObject = null;
                p_newObject = null;
                MailNew = null;
                MailCurrent = null;
            }

            return result;
        }
    }
}
