// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BaseObjectEventDataReshaped
	{
		public BaseObjectEventDataReshaped()
		{
		}

		/// <summary>The geometry of an object before and after a reshape.</summary>
		public BaseObjectEventDataReshaped(object oldGeometry, object newGeometry)
		{
			oldGeo = oldGeometry;
			newGeo = newGeometry;
		}

		public virtual object newGeo { get; set; }

		public virtual object oldGeo { get; set; }
	}
}
