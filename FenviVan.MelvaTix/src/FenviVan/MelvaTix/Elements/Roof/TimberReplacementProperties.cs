/*
 * Serializable properties for a timber replacement: its kind, plus sizes and flags for packed
 * pieces and trimmer joists, and four side flags.
 */
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class TimberReplacementProperties : AECProperties
	{
		/// <summary>
		/// Starts as TiePiece, the enum's first value, unless the three-argument constructor sets
		/// it.
		/// </summary>
		public virtual eReplacementTypes Type { get; set; }

		public TimberReplacementProperties()
		{
		}

		/// <summary>
		/// The type argument goes to the base, while rafter, an eReplacementTypes value, fills the
		/// Type property.
		/// </summary>
		public TimberReplacementProperties(Type type, eReplacementTypes rafter, int int32)
			: base(type, int32)
		{
			Type = rafter;
		}

		/// <summary>
		/// All the doubles start at 0 and all the flags at false, and no constructor sets them.
		/// </summary>
		public virtual double PackedPieceDistanceSides { get; set; }

		public virtual double TrimmerJoistDistance { get; set; }

		public virtual double PackedPieceWidth { get; set; }

		public virtual bool PackedPieceRafterHeight { get; set; }

		public virtual double PackedPieceHeight { get; set; }

		public virtual double TrimmerJoistWidth { get; set; }

		public virtual bool TrimmerJoistRafterHeight { get; set; }

		public virtual double TrimmerJoistHeight { get; set; }

		public virtual bool GeometricManuelTop { get; set; }

		public virtual bool GeometricManuelLft { get; set; }

		public virtual bool GeometricManuelRgt { get; set; }

		public virtual bool GeometricManuelBtm { get; set; }
	}
}
