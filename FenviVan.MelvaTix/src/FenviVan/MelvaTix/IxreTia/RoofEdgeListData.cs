/*
 * Report data holding one roof object collection, which is null until a caller sets it.
 */
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofEdgeListData : ReportData
	{
		public virtual BaseObjectCollList RoofCollection { get; set; }
	}
}
