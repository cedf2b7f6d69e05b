using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	public interface IBarNcBaseElement
	{
		Brivelin.CyNcStruct.NcNode Bough { get; set; }

		/// <summary>The 3D tool that placed the element; null once placed.</summary>
		Brivelin.CyCore.Tools.Tool Tool3D { get; }
	}
}
