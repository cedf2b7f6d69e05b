// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BConstructionalElement : BaseObject
	{
		public BConstructionalElement()
		{
		}

		public BConstructionalElement(Document doc) : base(doc)
		{
		}

		public BConstructionalElement(BaseObject source) : base(source)
		{
		}

		public BConstructionalElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>The element's scene node (none until the element is shown).</summary>
		public virtual Brivelin.CyVisu.Public.ISceneNode GetVisualizationObject()
		{
			return null;
		}

		public virtual void ConstructSolidGeometry()
		{
		}

		public virtual dynamic TransparentVisualization { get; set; }

		public virtual dynamic GetPoly2D(params object[] args)
		{
		    return null;
		}
	}
}
