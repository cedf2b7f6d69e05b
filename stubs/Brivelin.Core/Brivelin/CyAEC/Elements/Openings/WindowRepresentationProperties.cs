// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>How a window is drawn in plan.</summary>
	[Serializable]
	public class WindowRepresentationProperties : AECProperties
	{
		/// <summary>Whether the window's sill height is written beside it.</summary>
		public bool ShowSillText { get; set; } = true;

		public WindowRepresentationProperties()
		{
		}

		public WindowRepresentationProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		public virtual Brivelin.CyAEC.Elements.Openings.OpeningRepresentationType RepresentationType { get; set; }
	}
}
