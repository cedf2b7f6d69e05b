/*
 * Dialog data for a FrameObject. It holds its own clone of the Frame, so dialog edits touch the
 * copy until CopyValuesTo writes them into another FrameProperties. Cloning, copy construction and
 * serialization under the key "frame" all keep a separate Frame per instance.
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
	/// The properties of a <see cref="FrameObject"/>: a copy of its frame.
	/// </summary>
	[Serializable]
	public class FrameProperties : BaseProperties
	{
		/// <summary>
		/// Readonly: CopyValuesTo changes the frame's contents, never the reference.
		/// </summary>
		private readonly Frame frame;

		public FrameProperties(Frame frame)
			: base(typeof(FrameObject), 0)
		{
			// The properties keep a copy; the object keeps the live reference.
			this.frame = (Frame)frame.Clone();
		}

		public FrameProperties(FrameProperties source)
			: base(source)
		{
			// This check runs after base(source) has already been given the argument.
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}

			// The copy gets its own clone of the frame.
			this.frame = (Frame)source.frame.Clone();
		}

		/// <summary>
		/// "frame" matches the key GetObjectData writes.
		/// </summary>
		protected FrameProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.frame = (Frame)info.GetValue("frame", typeof(Frame));
		}

		/// <summary>The configured copy.</summary>
		public Frame Frame
		{
			get { return this.frame; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
			{
				throw new BaseArgumentNullException("destination");
			}

			// Copying onto itself is a no-op.
			if (destination == this)
			{
				return;
			}

			FrameProperties destinationObj = destination as FrameProperties;

			if (destinationObj == null)
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'FrameProperties'!");
			}

			// Only the frame's values are copied, into the destination's existing frame.
			destinationObj.frame.CopyValuesFrom(this.frame);
		}

		public override object Clone()
		{
			return new FrameProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("frame", this.frame);
		}
	}
}
