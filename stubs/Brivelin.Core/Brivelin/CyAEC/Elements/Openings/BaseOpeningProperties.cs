// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>The opening (size, sill) properties of an object type.</summary>
	[Serializable]
	public class BaseOpeningProperties : AECProperties
	{
		public BaseOpeningProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		public virtual dynamic RabbetType { get; set; }

		public virtual dynamic RabbetLeft { get; set; }

		public virtual dynamic RabbetRight { get; set; }

		public virtual dynamic RabbetTop { get; set; }

		public virtual dynamic RabbetBottom { get; set; }

		public virtual dynamic RabbetDepth { get; set; }
	}
}
