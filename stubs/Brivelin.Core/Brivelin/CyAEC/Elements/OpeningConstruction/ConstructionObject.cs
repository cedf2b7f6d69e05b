// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>An object of a construction view that shows one part of the window construction.</summary>
	[Serializable]
	public class ConstructionObject : BaseObject
	{
		public ConstructionObject(Document doc) : base(doc)
		{
		}

		public ConstructionObject(ConstructionObject source) : base(source)
		{
		}

		protected ConstructionObject(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

	}
}
