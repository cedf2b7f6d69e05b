/*
 * Dialog data for a RasterObject. It holds its own clone of the Raster, so edits stay on the copy
 * until CopyValuesTo writes them into another RasterProperties. Cloning, copy construction and
 * serialization under the key "raster" each keep a separate Raster per instance.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.OpeningConstruction;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	/// <summary>
	/// The properties of a <see cref="RasterObject"/>: a copy of its raster.
	/// </summary>
	[Serializable]
	public class RasterProperties : BaseProperties
	{
		/// <summary>
		/// Readonly: its contents are changed by CopyValuesTo, but the reference never is.
		/// </summary>
		private readonly Raster raster;

		public RasterProperties(Raster raster)
			: base(typeof(RasterObject), 0)
		{
			// The properties keep a copy; the object keeps the live reference.
			this.raster = (Raster)raster.Clone();
		}

		public RasterProperties(RasterProperties source)
			: base(source)
		{
			// Checked only after base(source) has run with the same argument.
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}

			// Each copy gets its own raster clone.
			this.raster = (Raster)source.raster.Clone();
		}

		protected RasterProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the "raster" key written by GetObjectData.
			this.raster = (Raster)info.GetValue("raster", typeof(Raster));
		}

		/// <summary>The configured copy.</summary>
		public Raster Raster
		{
			get { return this.raster; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
			{
				throw new BaseArgumentNullException("destination");
			}

			// Copying onto itself does nothing.
			if (destination == this)
			{
				return;
			}

			RasterProperties destinationObj = destination as RasterProperties;

			if (destinationObj == null)
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'RasterProperties'!");
			}

			// Copies only the raster's values into the destination's existing raster.
			destinationObj.raster.CopyValuesFrom(this.raster);
		}

		public override object Clone()
		{
			return new RasterProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("raster", this.raster);
		}
	}
}
