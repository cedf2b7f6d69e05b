using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofWindZoneProperties : RoofSurfaceProperties
	{
		/// <summary>Whether the zone's widths follow its roof surface (as a zone does until it is edited by hand).</summary>
		public virtual bool Automatic { get; set; } = true;

		public virtual Poly2 LocalCoordSys { get; set; }

		public virtual double Width_0 { get; set; }

		public virtual double Width_90 { get; set; }

		public virtual double EffectWidth_0 { get; set; }

		public virtual double MaxH { get; set; }

		public virtual double EffectWidth_90 { get; set; }

		public RoofWindZoneProperties()
		{
		}

		/// <summary>Copies the zone's widths, height and frame.</summary>
		public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			RoofWindZoneProperties target = destination as RoofWindZoneProperties;
			if (target == null || target == this)
				return;
			target.Automatic = Automatic;
			target.LocalCoordSys = LocalCoordSys;
			target.Width_0 = Width_0;
			target.Width_90 = Width_90;
			target.EffectWidth_0 = EffectWidth_0;
			target.EffectWidth_90 = EffectWidth_90;
			target.MaxH = MaxH;
		}

		public RoofWindZoneProperties(Type type, int int32)
			: base(type, int32)
		{
		}

		/// <summary>
		/// The width of the zone's strip along an edge of the type (the offset a corner is cut at), as the zone lays its
		/// strips: a tenth of the effect width across the eaves (type 4: EffectWidth_90; types 1 and 3: EffectWidth_0);
		/// edges whose strip comes from the neighbouring zone (2, 6, 7) and other edges add none of their own.
		/// </summary>
		public virtual double GetHoneyCombCorrect(int typeID)
		{
			switch (typeID)
			{
				case 4:
					return EffectWidth_90 / 10.0;
				case 1:
				case 3:
					return EffectWidth_0 / 10.0;
				default:
					return 0.0;
			}
		}

		// Rendering: the wind zones' draw materials are the renderer's; the stand-in makes none.
		public virtual void CreateDefaultMaterials()
		{
		}
	}
}
