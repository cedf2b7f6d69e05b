using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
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

		public CorrugatedProperties(Type baseObjectType, eNcBeamTypes subType, bool createDefaultMaterials)
			: base(baseObjectType, subType, createDefaultMaterials)
		{
		}

		public CorrugatedProperties(BaseNcBeamProperties source)
			: base(source)
		{
		}

		public CorrugatedProperties(BaseNcBeamProperties source, NcNode ncNode)
			: base(source, ncNode)
		{
		}

		protected CorrugatedProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
