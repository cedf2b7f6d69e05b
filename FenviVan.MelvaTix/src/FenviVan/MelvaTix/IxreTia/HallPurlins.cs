using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class HallPurlins
	{
		public virtual double FirstPurlinDistance { get; set; }

		public virtual double PurlinDistance { get; set; }

		public virtual int CntDivders { get; set; }

		public virtual double RidgePurlinDistance { get; set; }

		public virtual int TypVarValue { get; set; }

		public virtual double RoofDistance { get; set; }

		public virtual double PurlinWidth { get; set; }

		public virtual double PurlinHeight { get; set; }

		public virtual bool CreateHallPurlin { get; set; }

		/// <summary>
		/// Divides the roof length between the first purlin (FirstPurlinDistance from the eaves) and the
		/// ridge purlin (RidgePurlinDistance below the top) into the fewest equal fields no wider than
		/// PurlinDistance: CntDivders fields of the new PurlinDistance each.
		/// </summary>
		public virtual void Compute(double roofLength)
		{
			double span = roofLength - FirstPurlinDistance - RidgePurlinDistance;
			if (span <= 0.0 || PurlinDistance <= 0.0)
				return;
			CntDivders = Math.Max(1, (int)Math.Ceiling(span / PurlinDistance - 1.0E-9));
			PurlinDistance = span / CntDivders;
		}

		public virtual double CouplingOverlapping { get; set; }

		/// <summary>Takes the hall purlin values of <paramref name="source"/>.</summary>
		public virtual void CopyValues(HallPurlins source)
		{
			FirstPurlinDistance = source.FirstPurlinDistance;
			PurlinDistance = source.PurlinDistance;
			CntDivders = source.CntDivders;
			RidgePurlinDistance = source.RidgePurlinDistance;
			TypVarValue = source.TypVarValue;
			RoofDistance = source.RoofDistance;
			PurlinWidth = source.PurlinWidth;
			PurlinHeight = source.PurlinHeight;
			CreateHallPurlin = source.CreateHallPurlin;
			CouplingOverlapping = source.CouplingOverlapping;
			CircaPurlinDistance = source.CircaPurlinDistance;
		}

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
			PurlinToPurlin,
			Standard
		}
	}
}
