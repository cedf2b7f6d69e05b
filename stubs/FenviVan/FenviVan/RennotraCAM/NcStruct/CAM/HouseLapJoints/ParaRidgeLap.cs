// Stand-in for the CAM library (FenviVan.RennotraCAM) that the roof library calls.
using System;
using System.Collections.Generic;

namespace FenviVan.RennotraCAM.NcStruct.CAM.HouseLapJoints
{
	public class ParaRidgeLap
	{
		public virtual object Length { get; set; }

		public virtual object dHouseLength { get; set; }

		public virtual double dBevel { get; set; }

		public virtual double dOppPitch { get; set; }

		public virtual object dBackCut { get; set; }

		public virtual int dDrillDia { get; set; }

		public virtual object iLocation { get; set; }

		public virtual object refPage { get; set; }

		/// <summary>NC machining, the CAD engine's work: the stand-in makes no machine operation (null).</summary>
		public virtual object New_CNC()
		{
			return null;
		}

		public virtual object locPt { get; set; }
	}
}
