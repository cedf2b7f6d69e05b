using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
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

		public TrapezoidaleProperties(Type baseObjectType, eNcBeamTypes subType, bool createDefaultMaterials)
			: base(baseObjectType, subType, createDefaultMaterials)
		{
		}

		public TrapezoidaleProperties(BaseNcBeamProperties source)
			: base(source)
		{
		}

		public TrapezoidaleProperties(BaseNcBeamProperties source, NcNode ncNode)
			: base(source, ncNode)
		{
		}

		protected TrapezoidaleProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
