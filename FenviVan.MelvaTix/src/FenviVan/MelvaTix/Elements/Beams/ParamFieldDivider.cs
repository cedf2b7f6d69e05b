using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class ParamFieldDivider
	{
		public virtual double mBeamWidthLeft { get; set; }

		public virtual double mBeamWidthRight { get; set; }

		public virtual double AxisMeasure { get; set; }

		public virtual double mStartPos { get; set; }

		public virtual double mEndPos { get; set; }

		public virtual double mBeamHeight { get; set; }

		public virtual double mBeamWidth { get; set; }

		public virtual double mAngleZ { get; set; }

		public virtual int mCntSep { get; set; }

		public virtual double mBeamRotX { get; set; }

		/// <summary>
		/// One axis a field: starting half a beam width inside mStartPos, every AxisMeasure up to half a
		/// beam width before mEndPos, each running across the area from -mOverhang1 to mAreaLen +
		/// mOverhang2 (or over the surfaces' extent where the area has no length). Clipping the axes at the
		/// roof surfaces' outlines is the roof engine's work and is left out.
		/// </summary>
		public virtual Line3List GetBeamAxisList(Matrix34 invTrans, Poly3List surfaces)
		{
			Line3List axes = new Line3List();
			if (AxisMeasure <= 0.0)
				return axes;
			double begin = -mOverhang1;
			double end = mAreaLen + mOverhang2;
			// An area without a length of its own (as the automatic placement makes it) spans the
			// surfaces it lies on, up the slope.
			if (mAreaLen <= 0.0 && surfaces != null && surfaces.Count > 0)
			{
				begin = 1e99;
				end = -1e99;
				foreach (Poly3 surface in surfaces)
				{
					foreach (Vector3 point in surface.Points)
					{
						begin = Math.Min(begin, point.y);
						end = Math.Max(end, point.y);
					}
				}
			}
			// Each axis's start point carries the beams' section (y the width, z the height), which the areas hand their beams.
			for (double x = mStartPos + mBeamWidth * 0.5; x <= mEndPos - mBeamWidth * 0.5 + 1.0E-9; x += AxisMeasure)
				axes.Add(new Line3(new Vector3(x, begin, 0.0) { Tag = new Vector3(x, mBeamWidth, mBeamHeight) }, new Vector3(x, end, 0.0)));
			return axes;
		}

		public virtual double mOverhang1 { get; set; }

		public virtual double mAreaLen { get; set; }

		public virtual double mOverhang2 { get; set; }

		public virtual double mSuppHeight { get; set; }

		public virtual FenviVan.MelvaTix.BeamTools.ePlacePosHeightTyp mBeamHeightOrientation { get; set; }

		public virtual double Fieldbroad { get; set; }
	}
}
