// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>A solar panel laid on a roof crease.</summary>
	[Serializable]
	public class BaseSolarPanel : BaseRoofPanel
	{
		protected BaseSolarPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BaseSolarPanel()
		{
		}

		/// <summary>A panel of the document with the properties of the list.</summary>
		public BaseSolarPanel(Brivelin.CyCore.Document doc, System.Collections.IList properties)
			: base(doc)
		{
			foreach (object item in properties)
				if (item is Brivelin.CyCore.BaseProperties)
					objectProps.Add((Brivelin.CyCore.BaseProperties)item);
		}

		/// <summary>The panel's plan: its width (along x) by its height (along y) about its place in the roof, seen from above; none without properties.</summary>
		public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(Brivelin.CyCore.ViewMan2D viewMan)
		{
			BaseSolarPanelProperties props = SolarPanelProps;
			if (props == null)
				return null;
			double w = props.Width / 2, h = props.Height / 2;
			var outline = new Brivelin.CyMath.Geo3D.Poly3(new[] { new Brivelin.CyMath.Vector3(-w, -h, 0), new Brivelin.CyMath.Vector3(w, -h, 0), new Brivelin.CyMath.Vector3(w, h, 0), new Brivelin.CyMath.Vector3(-w, h, 0) }) { Closed = true };
			outline.Transform(Transformation.Matrix);
			return new Brivelin.CyMath.Geo2D.Poly2(outline, Brivelin.CyMath.Util.AxisType.Z);
		}

		/// <summary>The panel's properties, or null.</summary>
		public BaseSolarPanelProperties SolarPanelProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties; }
		}
	}
}
