using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

namespace FenviVan.MelvaTix.Elements.Roof.Cladding
{
	/// <summary>The cladding on the inside of a roof (under the rafters).</summary>
	[Serializable]
	public class BaseInternalCladding : AECElement
	{
		protected BaseInternalCladding(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BaseInternalCladding()
		{
		}

		public BaseInternalCladding(Document doc) : base(doc)
		{
		}
	}
}
