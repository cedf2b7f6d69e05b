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
		Error_Invalid_Data,
		Error_User_Aborted,
		ExportCancelled = Error_User_Aborted,
		FileNotCreated,
		NoOrWrongFileSupplied,
		Argument,
		UserCanelled,
		NoExportFile = NoOrWrongFileSupplied,
		WrongArguments = Argument

	}
}
