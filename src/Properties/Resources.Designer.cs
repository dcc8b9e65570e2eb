namespace DSULogger.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DSULogger.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap save
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save"); }
        }

        internal static global::System.Drawing.Bitmap BRAMEDEX
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BRAMEDEX"); }
        }
    }
}
