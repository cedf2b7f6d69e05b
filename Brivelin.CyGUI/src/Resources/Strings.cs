using System.Globalization;
using System.Resources;

namespace Brivelin.CyGUI.Resources
{
	/// <summary>
	/// A strongly-typed resource class for looking up the localized strings of CyGUI (Strings.resx).
	/// </summary>
	internal class Strings
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Strings()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("Brivelin.CyGUI.Resources.Strings", typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
		/// </summary>
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		/// The file name of the predefined line types.
		/// </summary>
		internal static string filLineTypes
		{
			get { return ResourceManager.GetString("filLineTypes", resourceCulture); }
		}

		/// <summary>
		/// The file name of the user line types.
		/// </summary>
		internal static string filUserLineTypes
		{
			get { return ResourceManager.GetString("filUserLineTypes", resourceCulture); }
		}

		/// <summary>
		/// The message for a file without write access ({0}: the file).
		/// </summary>
		internal static string strNoWriteAccess
		{
			get { return ResourceManager.GetString("strNoWriteAccess", resourceCulture); }
		}

		/// <summary>
		/// The caption of a segment of a line type.
		/// </summary>
		internal static string strSegment
		{
			get { return ResourceManager.GetString("strSegment", resourceCulture); }
		}

		/// <summary>
		/// The default name of a user line type.
		/// </summary>
		internal static string strUserLine
		{
			get { return ResourceManager.GetString("strUserLine", resourceCulture); }
		}
	}
}
