using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofValues : CommonValues
	{
		public virtual string name { get; set; }

		public virtual double vergeLeft { get; set; }

		public virtual double vergeRight { get; set; }

		public virtual double eaves { get; set; }

		public virtual double ridge { get; set; }

		public virtual double halfRidge { get; set; }

		public virtual double angle { get; set; }

		public virtual double valley { get; set; }

		public virtual double hole { get; set; }

		public virtual List<DormerValues> dormers { get; set; }

		public RoofValues()
		{
		}

		public RoofValues(string value, string storyName)
		{
		}

		public virtual string storyName { get; set; }
	}
}
