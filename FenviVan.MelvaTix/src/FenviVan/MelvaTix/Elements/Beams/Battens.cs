using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	/// <summary>The battens of a crease: the laths laid along the slope, from the eaves up to the crease's length.</summary>
	[Serializable]
	public class Battens
	{
		public virtual bool CreateBattens { get; set; }

		/// <summary>The distance along the slope from the eaves point to the second batten (the first after the eaves batten).</summary>
		public virtual double GetDistanceEavespointToSecendBatten()
		{
			return FirstLathingDistance;
		}

		public virtual double LathWidth { get; set; }

		public virtual double LathHeight { get; set; }

		/// <summary>The crease's length along the slope from the eaves point, that the laths are laid up to.</summary>
		public virtual double RoofLength { get; set; }

		/// <summary>Takes the crease's length along the slope from the eaves point, as HallPurlins.Compute does.</summary>
		public virtual void Compute(double roofLength)
		{
			RoofLength = roofLength;
		}

		/// <summary>
		/// The lath cross-sections in the crease's profile (x along the slope from the eaves point, y up from the
		/// rafter tops), each starting at its lower corner on the rafters: the eaves batten at 0, then one at
		/// FirstLathingDistance and every LathingDistance above it, as long as the lath ends within RoofLength.
		/// </summary>
		public virtual void CreateLocal(double lathWidth, double lathHeight, Poly2List lattenList)
		{
			lattenList.Add(CreateSection(0.0, lathWidth, lathHeight));
			if (LathingDistance <= 0.0)
				return;
			for (double x = FirstLathingDistance; x + lathHeight <= RoofLength + 1.0E-9; x += LathingDistance)
				lattenList.Add(CreateSection(x, lathWidth, lathHeight));
		}

		private static Poly2 CreateSection(double x, double lathWidth, double lathHeight)
		{
			Poly2 section = new Poly2();
			section.Points.Add(new Vector2(x, 0.0));
			section.Points.Add(new Vector2(x + lathHeight, 0.0));
			section.Points.Add(new Vector2(x + lathHeight, lathWidth));
			section.Points.Add(new Vector2(x, lathWidth));
			section.Closed = true;
			return section;
		}

		public virtual double FirstLathingDistance { get; set; }

		public virtual double RoofDistance { get; set; }

		public virtual double LathingDistance { get; set; }

		/// <summary>How far the laths reach beyond the crease.</summary>
		public virtual double ProjectionAbout { get; set; }

		/// <summary>Takes the batten values of <paramref name="source"/>.</summary>
		public virtual void CopyValues(Battens source)
		{
			CreateBattens = source.CreateBattens;
			LathWidth = source.LathWidth;
			LathHeight = source.LathHeight;
			RoofLength = source.RoofLength;
			FirstLathingDistance = source.FirstLathingDistance;
			RoofDistance = source.RoofDistance;
			LathingDistance = source.LathingDistance;
			ProjectionAbout = source.ProjectionAbout;
		}
	}
}
