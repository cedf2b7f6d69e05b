using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

/// <summary>
/// ResourceHelper is a static class for accessing resource files
/// which will be comfortably added to build events of the module.
/// </summary>
internal static class ResourceHelper
{
	/// <summary>
	/// Gets the specified string resource by using the languages
	/// culture.
	/// </summary>
	/// <param name="key">Key of the text resource.</param>
	/// <returns>Language dependent text.</returns>
	public static string GetString(string key)
	{
		return GetString(key, SR.Culture);
	}

	/// <summary>
	/// Gets the specified string resource by using the given culture name.
	/// </summary>
	/// <param name="key">Key of the string resource.</param>
	/// <param name="cultureLs">Language.</param>
	/// <returns>Language dependent text.</returns>
	public static string GetString(string key, CultureInfo cultureLs)
	{
		string returnVal = key;
		try
		{
			returnVal = SR.ResMan.GetString(key, cultureLs);
		}
		catch (Exception exc)
		{
			Brivelin.CyUtil.Logging.Log(null, exc.StackTrace, Brivelin.CyUtil.LoggingType.Debug);
		}
		if (returnVal == null)
		{
			MessageBox.Show("GetString(" + key + ",) returnVal == null ");
			returnVal = key;
		}
		return returnVal;
	}

	/// <summary>
	/// Gets the specified string resource by using the given culture name.
	/// </summary>
	/// <param name="key">Key of the resource.</param>
	/// <param name="culture">Language class.</param>
	/// <param name="values">Arguments used in composite formatting.</param>
	/// <returns>Language dependent text.</returns>
	public static string GetString(string key, CultureInfo culture, params object[] values)
	{
		string text = GetString(key, culture);
		try
		{
			text = String.Format(text, values);
		}
		catch (Exception exc)
		{
			Brivelin.CyUtil.Logging.Log(null, exc.StackTrace, Brivelin.CyUtil.LoggingType.Debug);
		}
		if (text == null)
		{
			MessageBox.Show("GetString(" + key + ") == null");
			return key;
		}
		return text;
	}

	/// <summary>
	/// Creates an object with a given name.
	/// No ResMan hand over as parameter, because SR.assembly 
	/// direct transmition is not possible at the moment.
	/// </summary>
	/// <param name="key">Key of the image resource.</param>
	/// <returns>Image object</returns>
	public static Image LoadImage(string key)
	{
		Image returnVal = null;
		try
		{											
			returnVal = Image.FromStream(SR.ResAss.GetManifestResourceStream(key));
		}
		catch (Exception exc)
		{
			Brivelin.CyUtil.Logging.Log(null, exc.StackTrace, Brivelin.CyUtil.LoggingType.Debug);
		}
		return returnVal;
	}

}
