using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements;
using System;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>The properties of a crease element: its crease data.</summary>
	[Serializable]
	public class RoofCreaseProperties : AECProperties
	{
		public RoofCreaseProperties()
		{
		}

		public RoofCreaseProperties(Type type, Crease data)
			: base(type, 0)
		{
			Data = data;
		}

		public virtual Crease Data { get; set; }
	}
}
