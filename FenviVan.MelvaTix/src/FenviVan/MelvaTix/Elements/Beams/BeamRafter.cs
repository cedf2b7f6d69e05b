/*
 * A rafter beam that adds no behaviour of its own: each constructor passes its arguments to
 * BaseNcBeam, and NcBeamProperties reads and writes the base's BeamProperties.
 */
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamRafter : BaseNcBeam
	{
		public BeamRafter()
		{
		}

		/// <summary>
		/// BaseRoofCrease.CreateRafterOnAxis builds rafters through this constructor, with an
		/// explicit axis frame and length.
		/// </summary>
		public BeamRafter(Document document, Matrix34 beamTrans, double length, BaseNcBeamProperties beamProp)
			: base(document, beamTrans, length, beamProp)
		{
		}

		/// <summary>
		/// BaseRoofCrease.CreateRafter builds rafters through this constructor, from the properties
		/// alone.
		/// </summary>
		public BeamRafter(Document document, BaseNcBeamProperties np)
			: base(document, np)
		{
		}

		/// <summary>A rafter read back (the undo manager's copy).</summary>
		protected BeamRafter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>The beam's properties (BeamProperties under the name its callers use).</summary>
		public virtual BaseNcBeamProperties NcBeamProperties
		{
			get { return BeamProperties; }
			// Writes through, so NcBeamProperties and BeamProperties always hold the same object.
			set { BeamProperties = value; }
		}
	}
}
