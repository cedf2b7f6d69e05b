using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class TrapezoidaleProperties : BaseNcBeamProperties
	{
		public TrapezoidaleProperties()
			: base(typeof(object), default(eNcBeamTypes), false)
		{
		}

		public TrapezoidaleProperties(Type type, bool boolean)
			: base(type, default(eNcBeamTypes), boolean)
		{
		}

		protected TrapezoidaleProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
