// Stand-in for the CAM library (FenviVan.RennotraCAM) that the roof library calls.
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Beams;
using System;
using System.Collections.Generic;

namespace FenviVan.RennotraCAM.NcStruct.CAM.Birdmouths
{
	public class ParaBirdmouthEvent
	{
		public ParaBirdmouthEvent()
		{
		}

		public ParaBirdmouthEvent(AECNcNodeElement aECNcNodeElement, AECNcNodeElement aECNcNodeElement2, bool boolean)
		{
		}

		public virtual bool isAutoCnc { get; set; }

		public virtual AECNcNodeElement birdMouthElement { get; set; }

		public virtual BeamPurlin supportingElement1 { get; set; }

		public virtual bool withMarkingOnSupportingElement { get; set; }

		public ParaBirdmouthEvent(object value, object value2, object value3, bool boolean)
		{
		}

		public virtual BeamPurlin supportingElement2 { get; set; }

		public virtual object placeType { get; set; }

		public ParaBirdmouthEvent(BeamAngleValley bV, PlanePN p3, PlanePN p4, object value, bool boolean)
		{
		}
	}
}
