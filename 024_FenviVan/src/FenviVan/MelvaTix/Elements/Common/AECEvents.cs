using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Common
{
	public static class AECEvents
	{
		public static void FireOnSelectChangeBaseObject(BaseRoofSurface baseRoofSurface, AECEventArgs aECEventArgs)
		{
		}

		public static void FireOnInsertBaseObject(Brivelin.CyCore.BaseObject baseObject, AECEventArgs aECEventArgs)
		{
		}

		public static void FireOnPlaceCnc(RoofStaticalStructure roofStaticalStructure, AECEventArgs eventArgs)
		{
		}

		public static void FireOnInsertBaseObject(BaseRoofShapeEx baseRoofShapeEx, AECEventArgs aECEventArgs)
		{
		}

		public static void FireOnInsertBaseObject(string value, AECEventArgs aECEventArgs)
		{
		}

		public static void FireOnInsertBaseObject(BaseRoofShape baseRoofShape, AECEventArgs aECEventArgs)
		{
		}
	}
}
