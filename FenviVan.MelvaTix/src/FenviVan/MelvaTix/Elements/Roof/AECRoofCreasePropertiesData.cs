/*
 * Holds two data classes nested in AECRoofCreasePropertiesData. ConstructionAxis carries a
 * purlin's kind, frame, purlin, crease and index, plus joint rays, an inside-surface flag and a
 * tag. JackRafterEdges pairs the roof edges at a jack rafter's begin and end. Both are plain
 * property bags with no checks.
 */
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class AECRoofCreasePropertiesData
	{
		public class ConstructionAxis
		{
			public ConstructionAxis()
			{
			}

			/// <summary>The axis of a purlin of the kind <paramref name="typ"/> (1 inferior, 2 crease, 3 ridge purlin) on its frame.</summary>
			public ConstructionAxis(int typ, Matrix34 mPurlin, TemplatePurlin purlin, BaseRoofCrease crease, int purlinIndex)
			{
				this.typ = typ;
				this.AxisMatrix = mPurlin;
				this.purlin = purlin;
				this.crease = crease;
				this.purlinIndex = purlinIndex;
			}

			/// <summary>
			/// Same as the five-argument constructor, with purlinIndex fixed at 0.
			/// </summary>
			public ConstructionAxis(int int32, Matrix34 mPurlinOld, TemplatePurlin ridgePurlin, BaseRoofCrease crease)
				: this(int32, mPurlinOld, ridgePurlin, crease, 0)
			{
			}

			/// <summary>The purlin's frame: its axis along x, placed as the purlin lies.</summary>
			public virtual Matrix34 AxisMatrix { get; set; }

			public virtual int purlinIndex { get; set; }

			public virtual bool IsInsideSurface { get; set; }

			public virtual BaseRoofCrease crease { get; set; }

			/// <summary>
			/// The joint rays, IsInsideSurface and tag are not set by the other constructors; only
			/// the copy constructor fills them from its source.
			/// </summary>
			public virtual Brivelin.CyNcStruct.Lib3D.RayXYZ jointedAxisBegin { get; set; }

			public virtual Brivelin.CyNcStruct.Lib3D.RayXYZ jointedAxisEnd { get; set; }

			public virtual TemplatePurlin purlin { get; set; }

			public virtual object tag { get; set; }

			public virtual int typ { get; set; }

			/// <summary>A copy of the axis (its joints and tag too).</summary>
			public ConstructionAxis(AECRoofCreasePropertiesData.ConstructionAxis crossAxis)
				: this(crossAxis.typ, crossAxis.AxisMatrix, crossAxis.purlin, crossAxis.crease, crossAxis.purlinIndex)
			{
				// The chained constructor sets only the five constructor values, so the other four
				// properties are copied here. Leaving one out would leave it at its default in the
				// copy.
				IsInsideSurface = crossAxis.IsInsideSurface;
				jointedAxisBegin = crossAxis.jointedAxisBegin;
				jointedAxisEnd = crossAxis.jointedAxisEnd;
				tag = crossAxis.tag;
			}
		}

		public class JackRafterEdges
		{
			public virtual CyRoofEdge mEdgeOnBegin { get; set; }

			public virtual CyRoofEdge mEdgeOnEnd { get; set; }

			public JackRafterEdges()
			{
			}

			/// <summary>
			/// Begin and end edges are taken in argument order, and neither is checked for null.
			/// </summary>
			public JackRafterEdges(CyRoofEdge buildEdge1, CyRoofEdge buildEdge2)
			{
				mEdgeOnBegin = buildEdge1;
				mEdgeOnEnd = buildEdge2;
			}
		}
	}
}
