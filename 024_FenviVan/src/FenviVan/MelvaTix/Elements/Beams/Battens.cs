using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class Battens : BaseNcBeam
	{
		public virtual bool CreateBattens { get; set; }

		public virtual double GetDistanceEavespointToSecendBatten()
		{
			return default(double);
		}

		public virtual dynamic LathWidth { get; set; }

		public virtual dynamic LathHeight { get; set; }

		public virtual void CreateLocal(object lathWidth, object lathHeight, Poly2List lattenList)
		{
		}

		public virtual double FirstLathingDistance { get; set; }

		public virtual double RoofDistance { get; set; }

		public virtual dynamic LathingDistance { get; set; }
	}
}
