/*
 * Reduces the item shown in the hierarchical view to a folder path string. For a Mail it returns
 * m_strFolderPath, or an empty string when that is null or empty. An Attachment or any other type
 * yields an empty string.
 */
using System;

using TORTEZA.SysMessagingItems;
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    internal class HierarchicalViewPresenter : ViewPresenter
    {
        private string CLASS_NAME;
        public HierarchicalViewPresenter()
        {
            CLASS_NAME = "HierarchicalViewPresenter";
            try
            {
                // GetType().Name gives the runtime class name, so a subclass logs under its own
                // name; the literal serves only as the fallback.
                CLASS_NAME = this.GetType().Name;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }

        internal override object InitViewDetails(object p_objectToView)
        {
            string pFolderPath = string.Empty;
            Mail l_objMail = null;
            Attachment l_attachment = null;
            try
            {
                // Exact type comparison, so a subclass of Mail or Attachment matches neither
                // branch and gets an empty path. A null argument throws here, is logged, and still
                // yields an empty string.
                if (p_objectToView.GetType() == typeof(Attachment))
                {
                    l_attachment = (Attachment)p_objectToView;                   
                }
                else if (p_objectToView.GetType() == typeof(Mail))
                {
                    l_objMail = (Mail)p_objectToView;

                    if (!string.IsNullOrEmpty(l_objMail.m_strFolderPath))
                    {
                        pFolderPath = l_objMail.m_strFolderPath;
                    }
                    else
                    {
                        pFolderPath = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }
            return pFolderPath;
        }
    }
}
