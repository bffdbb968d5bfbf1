namespace ExportModule.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("ExportModule.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap folder16 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("folder16"); } }
        internal static global::System.Drawing.Bitmap Inbox { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Inbox"); } }
        internal static global::System.Drawing.Bitmap Mailbox { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Mailbox"); } }
        internal static global::System.Drawing.Bitmap notes16 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("notes16"); } }
        internal static global::System.Drawing.Bitmap Search { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Search"); } }
        internal static global::System.Drawing.Bitmap SentItems { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SentItems"); } }
        internal static global::System.Drawing.Bitmap tasks16 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("tasks16"); } }
        internal static global::System.Drawing.Bitmap Root_Folder { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Root_Folder"); } }
        internal static global::System.Drawing.Bitmap journal16 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("journal16"); } }
        internal static global::System.Drawing.Bitmap Drafts { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Drafts"); } }
        internal static global::System.Drawing.Bitmap DeletedItems { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DeletedItems"); } }
        internal static global::System.Drawing.Bitmap valid { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("valid"); } }
        internal static global::System.Drawing.Bitmap Invalid { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invalid"); } }
        internal static global::System.Drawing.Bitmap Unknown { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Unknown"); } }
        internal static global::System.Drawing.Bitmap loading1 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("loading1"); } }
        internal static global::System.Drawing.Bitmap FolderHierarchy { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FolderHierarchy"); } }
    }
}
