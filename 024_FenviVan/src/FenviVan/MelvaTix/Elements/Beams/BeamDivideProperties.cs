using System;
using Brivelin.CyAEC.Elements;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamDivideProperties : AECProperties
	{
		public BeamDivideProperties()
		{
		}

		public BeamDivideProperties(object between_variable, Type type, int int32)
		{
		}

		public virtual dynamic Divider { get; set; }

		public virtual int ManuelStatus { get; set; }

		public virtual bool IsManuel(object geometrical)
		{
			return default(bool);
		}
	}
}
