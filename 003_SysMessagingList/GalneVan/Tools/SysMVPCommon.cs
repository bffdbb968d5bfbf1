using System;
using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Base of the list views of the MVP widgets
    /// </summary>
    public class MVPUserControlView : UserControl
    {
    }

    /// <summary>
    /// Names a view and the panel of the main window that shows it
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NavigationInfoAttribute : Attribute
    {
        /// <summary>
        /// Private setters make both names fixed once the attribute is built.
        /// </summary>
        public string ViewName { get; private set; }
        public string PanelName { get; private set; }

        public NavigationInfoAttribute(string p_strViewName, string p_strPanelName)
        {
            ViewName = p_strViewName;
            PanelName = p_strPanelName;
        }
    }
}

namespace SysMVPCommon
{
    /// <summary>
    /// Presenter of a preview tab control: shows the selected item unless it is the one already shown
    /// </summary>
    public class SysPreviewTabControlPresenter
    {
        public delegate void ShowItem(object p_objItem);
        public event ShowItem eShowItem;

        protected object m_objSelectedItem = null;

        public SysPreviewTabControlPresenter()
        {
        }

        /// <summary>
        /// true when both objects are the same item
        /// </summary>
        protected virtual bool CompareObjects(object p_currentObject, object p_newObject)
        {
            // The default compares references; override it to treat two distinct objects, such as
            // ones with the same id, as the same item.
            return ReferenceEquals(p_currentObject, p_newObject);
        }

        /// <summary>
        /// Shows the item, skipped when it is the item already shown (null clears the selection). Returns whether it was shown.
        /// </summary>
        public bool OnSelect(object p_objItem)
        {
            // A null item clears the remembered one, so the next non-null item is always shown,
            // even if it was shown before.
            if (p_objItem == null || (m_objSelectedItem != null && CompareObjects(m_objSelectedItem, p_objItem)))
            {
                if (p_objItem == null)
                    m_objSelectedItem = null;
                return false;
            }
            // The item is remembered before the event is raised, so a handler that calls OnSelect
            // with the same item is skipped.
            m_objSelectedItem = p_objItem;
            if (eShowItem != null)
                eShowItem(p_objItem);
            return true;
        }
    }
}
