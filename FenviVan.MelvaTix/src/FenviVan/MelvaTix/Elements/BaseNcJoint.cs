using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Beams;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	[Serializable]
	public class BaseNcJoint : AECNcNodeElement
	{
		public BaseNcJoint()
		{
		}

		protected BaseNcJoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// NC machining: the engine's joint knows the elements it joins; the stand-in's joins none.
		public virtual BaseObjectCollList GetJointedElements()
		{
			return new BaseObjectCollList();
		}

		// NC machining: the engine's joint clips the element's solid; the stand-in clips none (false: no view to refresh).
		public virtual bool OnClipElement(AECElement element)
		{
			return false;
		}
	}
}
