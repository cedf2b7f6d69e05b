// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Export
{
	public class AECReportWriter
	{
		public virtual ExportError Write(ExportMode exportMode)
		{
			return default(ExportError);
		}

		public AECReportWriter()
		{
		}

		public AECReportWriter(ReportData reportProps, bool oldVersion)
		{
		}

		public virtual dynamic Props { get; set; }

		public virtual object genericExportList { get; set; }

		public virtual bool GetExportFile()
		{
			return default(bool);
		}
	}
}
