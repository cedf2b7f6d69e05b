using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class HallPurlins
	{
		public virtual dynamic FirstPurlinDistance { get; set; }

		public virtual dynamic PurlinDistance { get; set; }

		public virtual dynamic CntDivders { get; set; }

		public virtual dynamic RidgePurlinDistance { get; set; }

		public virtual int TypVarValue { get; set; }

		public virtual dynamic RoofDistance { get; set; }

		public virtual double PurlinWidth { get; set; }

		public virtual dynamic PurlinHeight { get; set; }

		public virtual bool CreateHallPurlin { get; set; }

		public virtual void Compute(double roofLength)
		{
		}

		public virtual double CouplingOverlapping { get; set; }

		public enum TypVar
		{
			StandardTimber,
			PurlinToPurlin
		}
	}
}
