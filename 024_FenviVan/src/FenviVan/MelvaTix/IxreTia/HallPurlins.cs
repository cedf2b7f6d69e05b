using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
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

		public HallPurlins()
		{
		}

		/// <summary>The hall purlins of the crease.</summary>
		public HallPurlins(Crease crease)
		{
		}

		/// <summary>The distance the purlins are spread at about, before it is fitted to the roof's length.</summary>
		public virtual double CircaPurlinDistance { get; set; }

		public enum TypVar
		{
			StandardTimber,
			PurlinToPurlin
		}
	}
}
