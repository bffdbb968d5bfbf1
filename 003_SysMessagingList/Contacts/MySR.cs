/*
 * Renders tool strips in the system style, except that the empty override below skips the base
 * border painting.
 */
#region

using System.Windows.Forms;

#endregion

namespace GalneVan.Widgets.BriroNex.Contacts
{
    public class MySR : ToolStripSystemRenderer
    {
        public MySR()
        {
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }

}
