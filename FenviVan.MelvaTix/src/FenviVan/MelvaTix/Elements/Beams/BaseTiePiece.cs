using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BaseTiePiece : BaseNcBeam
	{
		/// <summary>Read back (the copy of a buffered roof, the undo manager's copy).</summary>
		protected BaseTiePiece(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public virtual Roof.RoofCreaseProperties CreaseProperties { get; set; }

		// Rendering: the material references are the renderer's; the stand-in keeps none.
		public virtual void InitMatRefsFromSectData()
		{
		}
	}
}
