namespace Brivelin.PlugIns.RoofConsEx
{
    using System.Resources;

    /// <summary>
    /// The strongly typed resource class that ResourceHelper reads its strings from
    /// (Resources.resx beside it).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The cached ResourceManager of this class's strings.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
