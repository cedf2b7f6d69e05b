using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// The kinds of roof edge that the edge list totals, as the roof engine's edge type ids (CyRoofEdgeInfo.TypeID):
	/// Valley is the case the edge list adds to the verges (left or right by its direction), StepValleyOut the
	/// valley counted on its active copy; HalfRidge, AngleRidgeOut, StepValleyIn and HoleIn are kinds that the
	/// core's roof engine stand-in does not make, kept apart from the others.
	/// </summary>
	public enum eRoofElemTyp
	{
		Valley = 6,
		Eaves = 1,
		Ridge = 2,
		HalfRidge = 3,
		AngleRidgeIn = 4,
		AngleRidgeOut = 5,
		StepValleyIn = 9,
		StepValleyOut = 8,
		HoleIn = 10
	}
}
