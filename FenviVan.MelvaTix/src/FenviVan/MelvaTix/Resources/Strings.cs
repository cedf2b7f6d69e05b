namespace FenviVan.MelvaTix.Resources
{
	/// <summary>
	/// The strings of Resources/Strings.resx that the files read by name.
	/// </summary>
	internal class Strings
	{
		internal static string strChangedRoof
		{
			get { return ResourceHelper.GetString("strChangedRoof"); }
		}
	}
}
