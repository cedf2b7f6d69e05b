/*
 * Steel girder properties that add series, size and name strings to the node element properties.
 */
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BaseSteelGirderProperties : AECNcNodeElementProperties
	{
		public virtual string Series { get; set; }

		public virtual string Size { get; set; }

		public virtual string Name { get; set; }

	}
}
