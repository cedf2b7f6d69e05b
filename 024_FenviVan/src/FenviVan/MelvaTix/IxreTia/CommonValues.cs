using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class CommonValues
	{
		public virtual double vergeLeft { get; set; }

		public virtual double vergeRight { get; set; }

		public virtual double eaves { get; set; }

		public virtual double ridge { get; set; }

		public virtual double halfRidge { get; set; }

		public virtual double angle { get; set; }

		public virtual double valley { get; set; }

		public virtual double hole { get; set; }
	}
}
