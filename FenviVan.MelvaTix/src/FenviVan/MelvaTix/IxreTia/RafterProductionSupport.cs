/*
 * A serializable pair linking a parent BaseNcBeam to an NcNode; both start null.
 */
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class RafterProductionSupport
	{
		public virtual BaseNcBeam parentBeam { get; set; }

		public virtual NcNode ncNode { get; set; }
	}
}
