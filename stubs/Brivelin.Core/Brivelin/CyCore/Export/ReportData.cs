// Stand-in for the program's missing core framework.
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Export
{
	public class ReportData : CyDialogData
	{
		public override void CopyValuesTo(CyDialogData destination)
		{
		}

		public override object Clone()
		{
			return default(object);
		}

		public virtual bool AddDialogPages(CyDialogPageArgs args)
		{
			return default(bool);
		}

		/// <summary>The file that the report is exported to.</summary>
		public string FileName { get; set; }

		public ReportData()
		{
		}

		public ReportData(SerializationInfo info, StreamingContext context)
		{
		}

		public static Poly2 GetRoofSurface2DWithoutDormer(CyRoofSurface roofSurface)
		{
			return default(Poly2);
		}
	}
}
