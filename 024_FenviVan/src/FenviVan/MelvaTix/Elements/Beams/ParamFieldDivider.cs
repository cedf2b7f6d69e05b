using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class ParamFieldDivider
	{
		public virtual dynamic mBeamWidthLeft { get; set; }

		public virtual dynamic mBeamWidthRight { get; set; }

		public virtual double AxisMeasure { get; set; }

		public virtual double mStartPos { get; set; }

		public virtual double mEndPos { get; set; }

		public virtual double mBeamHeight { get; set; }

		public virtual double mBeamWidth { get; set; }

		public virtual double mAngleZ { get; set; }

		public virtual int mCntSep { get; set; }

		public virtual double mBeamRotX { get; set; }

		public virtual Line3List GetBeamAxisList(Matrix34 invTrans, Poly3List surfaces)
		{
			return new Line3List();
		}

		public virtual double mOverhang1 { get; set; }

		public virtual dynamic mAreaLen { get; set; }

		public virtual dynamic mOverhang2 { get; set; }

		public virtual double mSuppHeight { get; set; }

		public virtual dynamic mBeamHeightOrientation { get; set; }

		public virtual double Fieldbroad { get; set; }
	}
}
