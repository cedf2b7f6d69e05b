// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseOpening : AECElement
	{
		public static dynamic OpeningContourType { get; set; }

		public virtual dynamic OpeningSolid { get; set; }

		public static dynamic GetNormalRotationZ(params object[] args)
		{
		    return null;
		}
	}
}
