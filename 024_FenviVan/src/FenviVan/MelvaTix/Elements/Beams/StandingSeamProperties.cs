using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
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

		public StandingSeamProperties(Type baseObjectType, eNcBeamTypes subType, bool createDefaultMaterials)
			: base(baseObjectType, subType, createDefaultMaterials)
		{
		}

		public StandingSeamProperties(BaseNcBeamProperties source)
			: base(source)
		{
		}

		public StandingSeamProperties(BaseNcBeamProperties source, NcNode ncNode)
			: base(source, ncNode)
		{
		}

		protected StandingSeamProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
