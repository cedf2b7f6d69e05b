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

		public virtual void ConstructSolidGeometry()
		{
		}

		/// <summary>Whether the views draw the element see-through.</summary>
		public bool TransparentVisualization { get; set; }
	}
}
