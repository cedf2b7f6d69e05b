using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class StandingSeamProperties : BaseNcBeamProperties
	{
		public StandingSeamProperties()
			: base(typeof(object), default(eNcBeamTypes), false)
		{
		}

		public StandingSeamProperties(Type type, bool boolean)
			: base(type, default(eNcBeamTypes), boolean)
		{
		}

		protected StandingSeamProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
