// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>One layer of a layout: its name, material and width.</summary>
	[Serializable]
	public class BaseLayer
	{
		public BaseLayer(double width)
		{
			Width = width;
		}

		public virtual string Name { get; set; } = string.Empty;

		public virtual bool LoadBearing { get; set; }

		/// <summary>The line drawn between this layer and the next.</summary>
		public virtual Brivelin.CyGUI.Drawing.LineProperties Separator { get; set; }

		public IAECMaterial Material { get; set; } = new AECMaterial();

		public double Width { get; set; }
	}
}
