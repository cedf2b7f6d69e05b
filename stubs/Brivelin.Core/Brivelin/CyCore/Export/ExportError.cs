// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Export
{
	public enum ExportError
	{
		NoError,
		UnknownError,
		CannotGetExportFile,
		FileNotCreated,
		NoOrWrongFileSupplied,
		Argument,
		UserCanelled
	}
}
