using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Beams;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	public class BaseNcJoint : AECNcNodeElement
	{
		public virtual BaseObjectCollList GetJointedElements()
		{
			return new BaseObjectCollList();
		}

		public virtual bool OnClipElement(AECElement element)
		{
			return default(bool);
		}
	}
}
