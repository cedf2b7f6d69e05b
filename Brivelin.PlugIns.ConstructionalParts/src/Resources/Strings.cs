namespace Brivelin.PlugIns.ConstructionalParts.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The plug-in's strings (Resources/Strings.resx), by name.
    /// </summary>
    internal class Strings
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of the plug-in's strings.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the strings are looked up for (null: the current UI culture).
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up the string CircleThreePoints.
        /// </summary>
        internal static string CircleThreePoints
        {
            get { return ResourceManager.GetString("CircleThreePoints", Culture); }
        }

        /// <summary>
        /// Looks up the string CircleTwoPointsDiameter.
        /// </summary>
        internal static string CircleTwoPointsDiameter
        {
            get { return ResourceManager.GetString("CircleTwoPointsDiameter", Culture); }
        }

        /// <summary>
        /// Looks up the string CircleTwoPointsRadius.
        /// </summary>
        internal static string CircleTwoPointsRadius
        {
            get { return ResourceManager.GetString("CircleTwoPointsRadius", Culture); }
        }

        /// <summary>
        /// Looks up the string strBasePlate.
        /// </summary>
        internal static string strBasePlate
        {
            get { return ResourceManager.GetString("strBasePlate", Culture); }
        }

        /// <summary>
        /// Looks up the string strConus.
        /// </summary>
        internal static string strConus
        {
            get { return ResourceManager.GetString("strConus", Culture); }
        }

        /// <summary>
        /// Looks up the string strFoundationToolName.
        /// </summary>
        internal static string strFoundationToolName
        {
            get { return ResourceManager.GetString("strFoundationToolName", Culture); }
        }

        /// <summary>
        /// Looks up the string strHowPolygon.
        /// </summary>
        internal static string strHowPolygon
        {
            get { return ResourceManager.GetString("strHowPolygon", Culture); }
        }

        /// <summary>
        /// Looks up the string strHowRect.
        /// </summary>
        internal static string strHowRect
        {
            get { return ResourceManager.GetString("strHowRect", Culture); }
        }

        /// <summary>
        /// Looks up the string strMultiTwoPoints.
        /// </summary>
        internal static string strMultiTwoPoints
        {
            get { return ResourceManager.GetString("strMultiTwoPoints", Culture); }
        }

        /// <summary>
        /// Looks up the string strSingeFoundation.
        /// </summary>
        internal static string strSingeFoundation
        {
            get { return ResourceManager.GetString("strSingeFoundation", Culture); }
        }

        /// <summary>
        /// Looks up the string strStripFoundations.
        /// </summary>
        internal static string strStripFoundations
        {
            get { return ResourceManager.GetString("strStripFoundations", Culture); }
        }

        /// <summary>
        /// Looks up the string strTwoPoints.
        /// </summary>
        internal static string strTwoPoints
        {
            get { return ResourceManager.GetString("strTwoPoints", Culture); }
        }
    }
}
