using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class RafterProductionSupport
	{
		public virtual dynamic parentBeam { get; set; }

		public virtual NcNode ncNode { get; set; }
	}
}
