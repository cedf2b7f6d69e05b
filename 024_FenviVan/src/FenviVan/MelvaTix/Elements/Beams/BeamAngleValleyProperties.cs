using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamAngleValleyProperties : AECNcNodeElementProperties
	{
		public virtual bool BotGroove { get; set; }

		public virtual bool GroundMove { get; set; }

		public virtual bool DeepMove { get; set; }

		public virtual dynamic Width { get; set; }

		public virtual dynamic Height { get; set; }

		public virtual bool IsValley { get; set; }

		public virtual dynamic Bough { get; set; }
	}
}
