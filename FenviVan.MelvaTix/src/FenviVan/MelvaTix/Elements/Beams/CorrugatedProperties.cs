/*
 * Corrugated sheet properties. The parameterless and type constructors fix the beam type to the
 * enum's zero value. The protected constructor restores serialized state, and the copy constructor
 * backs Clone.
 */
using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class CorrugatedProperties : BaseNcBeamProperties
	{
		/// <summary>
		/// With no type given, typeof(object) and false are passed to the base.
		/// </summary>
		public CorrugatedProperties()
			: base(typeof(object), default(eNcBeamTypes), false)
		{
		}

		public CorrugatedProperties(Type type, bool boolean)
			: base(type, default(eNcBeamTypes), boolean)
		{
		}

		protected CorrugatedProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public CorrugatedProperties(CorrugatedProperties source)
			: base(source)
		{
		}

		/// <summary>A copy of the same kind (a sheet's profile takes it from these defaults).</summary>
		public override object Clone()
		{
			return new CorrugatedProperties(this);
		}
	}
}
