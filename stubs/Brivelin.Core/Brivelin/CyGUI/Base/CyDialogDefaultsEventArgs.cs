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

		public CyConfigCategory ConfigCategory { get; set; }

		public int PrefixIndex { get; set; }
	}
}
