using System;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.TabControls.Presenter;
using GalneVan.Widgets.BriroNex.TabPages.View;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.BriroNex.TabControls
{
    /// <summary>
    /// Tab control that previews the selected item, one tab page per page presenter
    /// </summary>
    public class SysMailPreviewTabControl : TabControl
    {
        private const string CLASS_NAME = "SysMailPreviewTabControl";
        private SysMailPreviewTabControlPresenter m_objPresenter;

        public SysMailPreviewTabControl()
        {
            // The presenter raises eShowItem only for an item it does not treat as already shown.
            m_objPresenter = new SysMailPreviewTabControlPresenter();
            m_objPresenter.eShowItem += ShowItem;
            // Every page must be a PreviewPageView, because ShowItem casts each tab page to that
            // type.
            this.TabPages.AddRange(new TabPage[] { new HierarchicalView(), new EmailHopView(), new MailImportanceView(), new NormalCalendarView(),
                new NormalAttachmentView(), new NormalDocumentView(), new NormalContactView(), new GpsLocationView() });
        }

        /// <summary>
        /// Previews the item; false when it is the mail already shown
        /// </summary>
        public bool OnSelect(object p_objItem)
        {
            if (p_objItem is Mail)
                return m_objPresenter.OnSelect(p_objItem);
            // the presenter compares mails only: other items are always shown, and the next mail is shown again
            m_objPresenter.OnSelect(null);
            ShowItem(p_objItem);
            return true;
        }

        private void ShowItem(object p_objItem)
        {
            foreach (PreviewPageView l_objPage in this.TabPages)
            {
                // Each page is tried on its own, so one failing page does not stop the rest from
                // showing the item.
                try
                {
                    l_objPage.ShowItem(p_objItem);
                }
                catch (Exception ex)
                {
                    MainUserControl.LogError(CLASS_NAME, "ShowItem", ex);
                }
            }
        }
    }
}
