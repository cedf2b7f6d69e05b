/*
 * Angle beam properties with no members of their own; both constructors defer to
 * BeamAngleValleyProperties.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamAngleProperties : BeamAngleValleyProperties
	{
		public BeamAngleProperties()
		{
		}

		public BeamAngleProperties(Type type, bool boolean)
			: base(type, boolean)
		{
		}
	}
}
