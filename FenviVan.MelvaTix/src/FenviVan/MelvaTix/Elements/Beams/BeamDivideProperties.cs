using System;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyAEC.Elements;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamDivideProperties : AECProperties
	{
		public BeamDivideProperties()
		{
		}

		/// <summary>A divide of the given kind: a variable divider between variable fields, else an invariable one.</summary>
		public BeamDivideProperties(eDivideType divideType, Type type, int int32)
		{
			if (divideType == eDivideType.between_variable)
				Divider = new ParamDivideVariable();
			else
				Divider = new ParamDivideInvariable();
		}

		public virtual ParamFieldDivider Divider { get; set; }

		public virtual int ManuelStatus { get; set; }

		/// <summary>Whether the flag is set in the area's ManuelStatus.</summary>
		public virtual bool IsManuel(ComponentManuelFlags flag)
		{
			return (ManuelStatus & (int)flag) != 0;
		}
	}
}
