using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum RoofComponentType
	{
		Rafter,
		CollarBeam,
		Purlin,
		HallPurlin,
		InferiorPurlin,
		ExtraPurlin
	}
}
