// Stand-in for the CAM library (FenviVan.RennotraCAM) that the roof library calls.
using System;
using System.Collections.Generic;

namespace FenviVan.RennotraCAM.NcStruct.CAM.HouseLapJoints
{
	public class ParaRidgeLap
	{
		public virtual dynamic Length { get; set; }

		public virtual dynamic dHouseLength { get; set; }

		public virtual double dBevel { get; set; }

		public virtual double dOppPitch { get; set; }

		public virtual dynamic dBackCut { get; set; }

		public virtual int dDrillDia { get; set; }

		public virtual dynamic iLocation { get; set; }

		public virtual dynamic refPage { get; set; }

		public virtual dynamic New_CNC()
		{
			return null;
		}

		public virtual dynamic locPt { get; set; }
	}
}
