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

		/// <summary>How the opening's rabbet runs (none: no rabbet).</summary>
		public virtual RabbetType RabbetType { get; set; }

		/// <summary>The rabbet's widths on each side of the opening.</summary>
		public virtual double RabbetLeft { get; set; }

		public virtual double RabbetRight { get; set; }

		public virtual double RabbetTop { get; set; }

		public virtual double RabbetBottom { get; set; }

		public virtual double RabbetDepth { get; set; }
	}
}
