using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class BaseRoofPanel : AECRoofElement
	{
		public virtual void OnParentChanged()
		{
		}

		public virtual FenviVan.MelvaTix.IxreTia.Crease ParentRoofCrease { get; set; }
	}
}
