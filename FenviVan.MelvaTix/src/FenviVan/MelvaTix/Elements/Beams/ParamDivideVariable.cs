/*
 * A field divider that holds values only: a border-measure switch, begin and end border measures,
 * mAboutAxisMeasure, and start and end fix flags.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class ParamDivideVariable : ParamFieldDivider
	{
		public virtual bool useBorderMeasures { get; set; }

		public virtual double borderAxisMeasureBegin { get; set; }

		public virtual double borderAxisMeasureEnd { get; set; }

		public virtual double mAboutAxisMeasure { get; set; }

		public virtual bool mFixEnd { get; set; }

		public virtual bool mFixStart { get; set; }
	}
}
