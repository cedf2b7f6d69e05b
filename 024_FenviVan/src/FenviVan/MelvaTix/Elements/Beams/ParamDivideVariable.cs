using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class ParamDivideVariable : ParamFieldDivider
	{
		public virtual bool useBorderMeasures { get; set; }

		public virtual double borderAxisMeasureBegin { get; set; }

		public virtual double borderAxisMeasureEnd { get; set; }

		public virtual double AxisMeasure { get; set; }

		public virtual double mStartPos { get; set; }

		public virtual double mEndPos { get; set; }

		public virtual double mBeamHeight { get; set; }

		public virtual double mBeamWidth { get; set; }

		public virtual double mAngleZ { get; set; }

		public virtual int mCntSep { get; set; }

		public virtual dynamic mAboutAxisMeasure { get; set; }

		public virtual dynamic mBeamHeightOrientation { get; set; }

		public virtual dynamic mSuppHeight { get; set; }

		public virtual dynamic mBeamWidthLeft { get; set; }

		public virtual dynamic mBeamWidthRight { get; set; }

		public virtual dynamic mFixEnd { get; set; }

		public virtual bool mFixStart { get; set; }
	}
}
