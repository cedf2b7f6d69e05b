/*
 * Valley board properties; the two-argument constructor passes the given type and flag with 0 as
 * the middle base argument.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamValleyBoardProperties : AECNcNodeElementProperties
	{
		public BeamValleyBoardProperties()
		{
		}

		public BeamValleyBoardProperties(Type type, bool boolean)
			: base(type, 0, boolean)
		{
		}
	}
}
