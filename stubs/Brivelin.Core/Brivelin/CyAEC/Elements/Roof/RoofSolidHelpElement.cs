// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyRoof;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	[Serializable]
	public class RoofSolidHelpElement : AECElement
	{
		public RoofSolidHelpElement()
		{
		}

		protected RoofSolidHelpElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>Whether the two ask for different layers: other layer properties or other distances (value, crease, projection).</summary>
		public static bool TestCreate(RoofSolidHelpElement helpEle, RoofSolidHelpElement data)
		{
			if (helpEle.layerProps != data.layerProps)
				return true;
			ArrayList a = helpEle.distance ?? new ArrayList();
			ArrayList b = data.distance ?? new ArrayList();
			if (a.Count != b.Count)
				return true;
			for (int i = 0; i < a.Count; i++)
			{
				CyRoofLayerDistance da = a[i] as CyRoofLayerDistance;
				CyRoofLayerDistance db = b[i] as CyRoofLayerDistance;
				if (da == null || db == null)
				{
					if (da != db)
						return true;
					continue;
				}
				if (da.distance != db.distance || da.creaseReference != db.creaseReference || da.projectionZero != db.projectionZero)
					return true;
			}
			return false;
		}

		/// <summary>The distances of the layer from the roof (CyRoofLayerDistance each).</summary>
		public virtual ArrayList distance { get; set; }

		public virtual CyRoofLayerProperties layerProps { get; set; }
	}
}
