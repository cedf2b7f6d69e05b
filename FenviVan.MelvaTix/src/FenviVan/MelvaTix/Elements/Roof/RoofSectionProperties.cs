/*
 * Roof section properties that hold one Section in Data, set by whichever constructor is used.
 */
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofSectionProperties : AECProperties
	{
		public RoofSectionProperties()
		{
		}

		/// <summary>
		/// Builds a fresh Section whose only set value is a new Line3 made from edge. The base runs
		/// its default constructor here.
		/// </summary>
		public RoofSectionProperties(Type type, Line3 edge, int int32, Section secData)
		{
			Data = new Section { ReferenceEdge = new Line3(edge) };
		}

		/// <summary>Properties of a section of the given data.</summary>
		public RoofSectionProperties(Type type, Section secData, int index)
			: base(type, index)
		{
			Data = secData;
		}

		public virtual Section Data { get; set; }
	}
}
