// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	[Serializable]
	public class SolidSubtractionProperties : SolidProperties
	{
		public SolidSubtractionProperties(PrimitiveType primitiveType)
			: base(typeof(BaseSolidSubtraction), primitiveType)
		{
		}

		protected SolidSubtractionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
