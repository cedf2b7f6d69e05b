using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>An opening cut through a roof (a hole in its surfaces).</summary>
	[Serializable]
	public class RoofOpening : AECElement
	{
		public RoofOpening()
		{
		}

		public RoofOpening(Document doc) : base(doc)
		{
		}
	}
}
