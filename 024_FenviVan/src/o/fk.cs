using System;
using System.Collections.Generic;

namespace o
{
	public class fk
	{
		public virtual dynamic mPlane1 { get; set; }

		public virtual dynamic mPlane2 { get; set; }
	}
}
