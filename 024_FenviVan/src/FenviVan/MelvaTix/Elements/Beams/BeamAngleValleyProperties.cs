using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamAngleValleyProperties : AECNcNodeElementProperties
	{
		public virtual bool BotGroove { get; set; }

		/// <summary>The beam's length along its axis.</summary>
		public virtual double Length { get; set; }

		public virtual bool GroundMove { get; set; }

		public virtual bool DeepMove { get; set; }

		public virtual bool IsValley { get; set; }

	}
}
