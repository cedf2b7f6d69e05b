using System;
using System.Collections.Generic;

namespace o
{
	public class E
	{
		public virtual bool drillRafterPlaced { get; set; }

		public virtual dynamic tiePieceTemplate { get; set; }

		public virtual fk cutInfo { get; set; }

		public virtual dynamic parentTiePice { get; set; }

		public virtual E neighBour { get; set; }
	}
}
