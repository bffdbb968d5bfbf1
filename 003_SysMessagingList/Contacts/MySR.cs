#region

using System.Runtime.CompilerServices;
using System.Windows.Forms;

#endregion

namespace GalneVan.Widgets.BriroNex.Contacts
{
    public class MySR : ToolStripSystemRenderer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MySR()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }

}
