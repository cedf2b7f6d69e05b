/*
 * A double rafter that adds nothing to BeamRafter; the protected constructor passes serialization
 * data straight to the base.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamDoubleRafter : BeamRafter
	{
		public BeamDoubleRafter()
		{
		}

		protected BeamDoubleRafter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}
}
