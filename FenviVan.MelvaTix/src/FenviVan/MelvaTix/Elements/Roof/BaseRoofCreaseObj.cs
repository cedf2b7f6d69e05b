/*
 * Holds a roof crease's surfaces as a Poly3List; it is serializable and has no logic.
 */
using Brivelin.CyMath.Collections;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BaseRoofCreaseObj
	{
		public virtual Poly3List roofSurfaces { get; set; }
	}
}
