// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	[Serializable]
	public class SolidConstructionProperties : SolidProperties
	{
		public SolidConstructionProperties(PrimitiveType primitiveType)
			: base(typeof(BaseSolidConstruction), primitiveType)
		{
		}

		protected SolidConstructionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
