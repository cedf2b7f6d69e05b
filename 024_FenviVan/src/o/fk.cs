using System;
using System.Collections.Generic;

namespace o
{
	public class fk
	{
		public virtual Brivelin.CyMath.PlanePN mPlane1 { get; set; }

		public virtual Brivelin.CyMath.PlanePN mPlane2 { get; set; }
	}
}
