/*
 * A presenter whose InitViewDetails returns the view object unchanged. Its constructor only sets
 * the class name field.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    #region "using"
    using Logger;
    #endregion

    internal class NormalContactViewPresenter : ViewPresenter
    {
        /// <summary>
        /// Returns the argument itself, so the caller gets back exactly what it passed in.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {
            return p_objectToView;
        }

        #region "private variables"
        /// <summary>
        /// Specifies the name of the class
        /// </summary>
        private string CLASS_NAME;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public NormalContactViewPresenter()
        {
            CLASS_NAME = "NormalContactViewPresenter";
        }
    }
}
