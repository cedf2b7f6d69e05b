// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	public class AECMaterial : IAECMaterial
	{
		public virtual void CopyValuesFrom(AECMaterial aECMaterial2)
		{
		}

		public virtual dynamic Name { get; set; }
	}
}
