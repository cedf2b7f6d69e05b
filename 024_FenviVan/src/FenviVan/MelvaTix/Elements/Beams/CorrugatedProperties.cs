using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class CorrugatedProperties : BaseNcBeamProperties
	{
		public CorrugatedProperties()
			: base(typeof(object), default(eNcBeamTypes), false)
		{
		}

		public CorrugatedProperties(Type type, bool boolean)
			: base(type, default(eNcBeamTypes), boolean)
		{
		}

		protected CorrugatedProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
