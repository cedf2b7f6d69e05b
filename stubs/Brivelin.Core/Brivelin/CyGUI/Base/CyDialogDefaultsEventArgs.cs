// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Where dialog data reads and writes its defaults: a configuration category and, for data
	/// embedded more than once, the index of its sub-category (-1 for none).
	/// </summary>
	public class CyDialogDefaultsEventArgs : EventArgs
	{
		public CyDialogDefaultsEventArgs()
		{
			PrefixIndex = -1;
		}

		/// <summary>
		/// Defaults for the given properties; restore says whether saved defaults are read back. The
		/// category is the one of the properties' type in the user configuration, where one was kept.
		/// </summary>
		public CyDialogDefaultsEventArgs(object properties, bool restore) : this()
		{
			Properties = properties;
			Restore = restore;
			ConfigCategory = DefaultsCategory(properties, false);
		}

		/// <summary>The user configuration's category of the defaults of the properties' type; created when missing and <paramref name="create"/> is set.</summary>
		internal static CyConfigCategory DefaultsCategory(object properties, bool create)
		{
			return properties == null ? null : Brivelin.CyUtil.GlobalConfig.Categories[properties.GetType().Name, create];
		}

		public object Properties { get; private set; }

		public bool Restore { get; private set; }

		public CyConfigCategory ConfigCategory { get; set; }

		public int PrefixIndex { get; set; }
	}
}
