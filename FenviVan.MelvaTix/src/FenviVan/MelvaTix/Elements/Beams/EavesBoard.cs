/*
 * An eaves board beam that adds a width and a creation flag to BaseNcBeam; CopyValues moves just
 * these two values between boards.
 */
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class EavesBoard : BaseNcBeam
	{
		public EavesBoard()
		{
		}

		protected EavesBoard(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public virtual double Width { get; set; }

		public virtual bool WithCreateEavesBoard { get; set; }

		/// <summary>Takes the eaves board values of <paramref name="source"/>.</summary>
		public virtual void CopyValues(EavesBoard source)
		{
			// source must not be null; base beam state is not copied here.
			Width = source.Width;
			WithCreateEavesBoard = source.WithCreateEavesBoard;
		}
	}
}
