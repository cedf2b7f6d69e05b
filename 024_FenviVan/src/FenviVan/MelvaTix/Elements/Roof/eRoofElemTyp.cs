using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eRoofElemTyp
	{
		Valley,
		Eaves,
		Ridge,
		HalfRidge,
		AngleRidgeIn,
		AngleRidgeOut,
		StepValleyIn,
		StepValleyOut,
		HoleIn
	}
}
