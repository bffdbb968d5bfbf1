/*
 * Hands the object to view back unchanged, with no preparation.
 */
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    internal class GpsLocationPresenter : ViewPresenter 
    {
        internal override object InitViewDetails(object p_objectToView)
        {
            return p_objectToView;
        }
       
    }
}
