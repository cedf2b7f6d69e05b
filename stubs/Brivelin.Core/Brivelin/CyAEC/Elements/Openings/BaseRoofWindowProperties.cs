// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>The properties of a roof window: its object file and size.</summary>
	[Serializable]
	public class BaseRoofWindowProperties : AECProperties
	{
		public BaseRoofWindowProperties() : base(typeof(BaseRoofWindow), 0)
		{
		}

		/// <summary>The file of the window's 3D object.</summary>
		public string ObjectFile { get; set; }

		public double Width { get; set; } = 0.78;

		public double Height { get; set; } = 1.18;
	}
}
