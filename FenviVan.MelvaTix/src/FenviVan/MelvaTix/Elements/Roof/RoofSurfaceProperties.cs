/*
 * Base properties for roof surfaces. Its constructors forward to AECProperties for a new object, a
 * cladding area source or deserialization, and the class adds no dialog pages itself.
 */
using System.Runtime.Serialization;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using Brivelin.CyAEC.Elements;
using System;
using Brivelin.CyGUI.Base;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofSurfaceProperties : AECProperties
	{
		public RoofSurfaceProperties()
		{
		}

		public RoofSurfaceProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		/// <summary>
		/// Builds from cladding area properties through the AECProperties constructor that takes a
		/// source.
		/// </summary>
		public RoofSurfaceProperties(SheetCladdingAreaProperties source)
			: base(source)
		{
		}

		/// <summary>
		/// Public deserialization constructor that passes info and context to AECProperties.
		/// </summary>
		public RoofSurfaceProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>Surface properties add no pages of their own; the kinds derived from them do.</summary>
		public virtual bool AddDialogPages(CyDialogPageArgs args)
		{
			return false;
		}
	}
}
