namespace GalneVan.Widgets.BriroNex.Properties
{
    /// <summary>
    /// Strongly-typed resource class for Properties/Resources.resx (blank placeholder images)
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("GalneVan.Widgets.BriroNex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap mail { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mail"); } }
        internal static global::System.Drawing.Bitmap calendar { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("calendar"); } }
        internal static global::System.Drawing.Bitmap tasks { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("tasks"); } }
        internal static global::System.Drawing.Bitmap journal { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("journal"); } }
    }
}
