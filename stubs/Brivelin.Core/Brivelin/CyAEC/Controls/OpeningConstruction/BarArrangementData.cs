// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.CyAEC.Controls.OpeningConstruction
{
	/// <summary>The data the bar editor works on: the bar arrangement of a casement's filling.</summary>
	public class BarArrangementData
	{
		public BarArrangementData(BarArrangement barArrangement)
		{
			BarArrangement = barArrangement;
		}

		public BarArrangement BarArrangement { get; private set; }
	}
}
