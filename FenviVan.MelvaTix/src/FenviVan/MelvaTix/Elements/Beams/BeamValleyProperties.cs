/*
 * Valley beam properties with no members of their own; both constructors defer to
 * BeamAngleValleyProperties.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamValleyProperties : BeamAngleValleyProperties
	{
		public BeamValleyProperties()
		{
		}

		public BeamValleyProperties(Type type, bool boolean)
			: base(type, boolean)
		{
		}
	}
}
