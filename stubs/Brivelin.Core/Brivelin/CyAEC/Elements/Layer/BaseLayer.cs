// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Layer
{
	/// <summary>One layer of a wall's layout.</summary>
	[Serializable]
	public class BaseLayer
	{
		public BaseLayer(double width)
		{
			Width = width;
		}

		public double Width { get; set; }

		public virtual string Name { get; set; }

		public virtual bool LoadBearing { get; set; }

		/// <summary>The line drawn between this layer and the next.</summary>
		public virtual Brivelin.CyGUI.Drawing.LineProperties Separator { get; set; }
	}
}
