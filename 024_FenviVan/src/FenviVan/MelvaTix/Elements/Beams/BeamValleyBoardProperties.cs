using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamValleyBoardProperties : AECNcNodeElementProperties
	{
		public BeamValleyBoardProperties()
		{
		}

		public BeamValleyBoardProperties(Type type, bool boolean)
		{
		}

		public virtual dynamic Bough { get; set; }
	}
}
