// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Data that a dialog edits: copied into and out of the dialog, cloned, serialized.
	/// </summary>
	[Serializable]
	public abstract class CyDialogData : ICloneable, IDisposable, ISerializable
	{
		protected CyDialogData()
		{
		}

		protected CyDialogData(CyDialogData source)
		{
			if (source != null)
			{
				DataVersion = source.DataVersion;
			}
		}

		/// <summary>The version written with the data.</summary>
		public int DataVersion { get; set; }

		/// <summary>The title of the dialog that edits this data.</summary>
		public virtual string DialogTitle
		{
			get { return GetType().Name; }
		}

		public abstract void CopyValuesTo(CyDialogData destination);

		public virtual void CopyValuesFrom(CyDialogData source)
		{
			source.CopyValuesTo(this);
		}

		public abstract object Clone();

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("DataVersion", DataVersion);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
