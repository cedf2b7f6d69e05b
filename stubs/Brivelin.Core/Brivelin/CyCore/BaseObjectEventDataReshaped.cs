// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BaseObjectEventDataReshaped
	{
		public virtual dynamic newGeo { get; set; }

		public virtual dynamic oldGeo { get; set; }
	}
}
