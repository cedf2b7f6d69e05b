/*
 * Lazily creates and caches the assembly, resource manager and culture that ResourceHelper reads.
 * Each getter builds its value on first access and returns that same instance afterwards.
 */
using System.Reflection;
using System.Resources;
using System.Globalization;

/// <summary>
/// Class which is used in ResourceHelper.cs.
/// </summary>
internal static class SR
{
	#region Attributes

	/// <summary>
	/// Each field stays null until the matching property is first read, and is never reset.
	/// </summary>
	private static Assembly assembly;
	private static ResourceManager resMan;
	private static CultureInfo culture;

	#endregion


	#region Properties

	/// <summary>
	/// Property to get the assembly of the 
	/// current extensions project.
	/// </summary>
	/// <see cref="ResourceHelper.LoadImage(string)"/>
	/// <value>The used resource assembly.</value>
	internal static Assembly ResAss
	{
		get
		{
			if (SR.assembly == null)
			{
				SR.assembly = Assembly.GetExecutingAssembly();
			}
			return SR.assembly;
		}
	}

	/// <summary>
	/// Property to get a resource manager 
	/// with a given base name and the actual assembly.
	/// No ResMan hand over as parameter, because SR.assembly direct 
	/// transmition is not possible at the moment.
	/// </summary>
	/// <value>The used resource manager.</value>
	/// <see cref="ResourceHelper.GetString(string)"/>
	/// <see cref="ResourceHelper.GetString(string, CultureInfo)"/>
	internal static ResourceManager ResMan
	{
		get
		{
			if (SR.resMan == null)
			{
				// Looks up resources under the base name "Resources" in this assembly. It calls
				// GetExecutingAssembly directly instead of going through ResAss, which yields the
				// same assembly because both calls run from this class.
				SR.resMan = new ResourceManager("Resources", Assembly.GetExecutingAssembly());
			}
			return SR.resMan;
		}
	}

	/// <summary>
	/// Property to get the language culture class,
	/// especially the language name is important.
	/// </summary>
	/// <value>The language culture.</value>
	/// <see cref="ResourceHelper.GetString(string)"/>
	/// <see cref="ResourceHelper.GetString(string, CultureInfo)"/>
	internal static CultureInfo Culture
	{
		get
		{
			if (SR.culture == null)
			{
				// The culture is fixed here and is not taken from the current thread or the system
				// settings.
				SR.culture = new CultureInfo("en-EN");
			}
			return SR.culture;
		}
	}

	#endregion

}
