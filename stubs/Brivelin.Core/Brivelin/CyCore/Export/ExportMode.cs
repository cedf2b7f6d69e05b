// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Export
{
	public enum ExportMode
	{
		Data,
		/// <summary>The ordinary export: the file is asked for when the report has none.</summary>
		Mode_Default = Data,
		Write,
		Report,
		Default = Data,
		/// <summary>The file is asked for again and written anew.</summary>
		Overwrite,
		/// <summary>The report goes to the clipboard (and to its file when it has one).</summary>
		ExportToClipboard,
		/// <summary>The report is printed (013's parts list; written to its file here).</summary>
		Print,
		/// <summary>The report goes to its file.</summary>
		File = Write

	}
}
