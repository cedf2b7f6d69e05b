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

		/// <summary>Defaults for the given properties; restore says whether saved defaults are read back.</summary>
		public CyDialogDefaultsEventArgs(object properties, bool restore) : this()
		{
			Properties = properties;
			Restore = restore;
		}

		public object Properties { get; private set; }

		public bool Restore { get; private set; }

		public CyConfigCategory ConfigCategory { get; set; }

		public int PrefixIndex { get; set; }
	}
}
