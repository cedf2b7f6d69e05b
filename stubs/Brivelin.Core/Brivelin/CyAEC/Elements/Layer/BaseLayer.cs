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
	}
}
