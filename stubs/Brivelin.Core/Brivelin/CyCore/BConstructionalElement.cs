// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BConstructionalElement : AECElement
	{
		public BConstructionalElement()
		{
		}

		public BConstructionalElement(Document doc) : base(doc)
		{
		}

		public BConstructionalElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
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
