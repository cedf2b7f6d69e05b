using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamAngleValleyProperties : AECNcNodeElementProperties
	{
		public BeamAngleValleyProperties()
		{
		}

		/// <summary>Properties for hip and valley rafters of the type (with a default material where asked).</summary>
		public BeamAngleValleyProperties(Type type, bool createDefaultMaterials)
			: base(type, 0, createDefaultMaterials)
		{
		}

		public virtual bool BotGroove { get; set; }

		/// <summary>The beam's length along its axis.</summary>
		public virtual double Length { get; set; }

		public virtual bool GroundMove { get; set; }

		public virtual bool DeepMove { get; set; }

		public virtual bool IsValley { get; set; }

	}
}
