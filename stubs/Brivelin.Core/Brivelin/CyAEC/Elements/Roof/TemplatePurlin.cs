// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>The template of a purlin of a roof section or crease: its place, section and alignment.</summary>
	[System.Serializable]
	public class TemplatePurlin
	{
		/// <summary>Whether the purlin is built.</summary>
		public virtual bool ToCreate { get; set; }

		public virtual double SuppHeight { get; set; }

		public virtual double GroundDist { get; set; }

		public virtual Vector2 Size { get; set; }

		public virtual double PlumbDis { get; set; }

		/// <summary>How the purlin's place is given.</summary>
		public virtual ePurlinLocationType LocationType { get; set; }

		public virtual ePurlinAlignment Alignment { get; set; }

		public virtual double AngleX { get; set; }

		public virtual RoofCrease ParentCrease { get; set; }

		/// <summary>A copy of the template's values.</summary>
		public TemplatePurlin Copy()
		{
			return (TemplatePurlin)MemberwiseClone();
		}
	}
}
