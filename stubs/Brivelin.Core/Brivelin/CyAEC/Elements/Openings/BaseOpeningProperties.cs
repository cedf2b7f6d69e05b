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
	}
}
