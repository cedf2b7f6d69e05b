using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	public interface IBarNcBaseElement
	{
		Brivelin.CyNcStruct.NcNode Bough { get; set; }

		/// <summary>The 3D tool that placed the element (none for elements that no such tool placed).</summary>
		Brivelin.CyCore.Tools.Tool Tool3D { get; }
	}
}
