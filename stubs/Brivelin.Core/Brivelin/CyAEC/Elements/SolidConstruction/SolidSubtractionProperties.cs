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

		/// <summary>The foils whose elements the body cuts (the terrain's, for an excavation).</summary>
		public System.Collections.Generic.List<Brivelin.CyCore.BFoil> ElementFoils { get; } = new System.Collections.Generic.List<Brivelin.CyCore.BFoil>();

		protected SolidSubtractionProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
