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

		protected CyDialogData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			DataVersion = info.GetInt32("DataVersion");
		}

		protected CyDialogData(CyDialogData source)
		{
			if (source != null)
			{
				DataVersion = source.DataVersion;
				DataIndex = source.DataIndex;
			}
		}

		/// <summary>The version written with the data.</summary>
		public int DataVersion { get; set; }


		/// <summary>The data's place in the list a properties dialog shows.</summary>
		public int DataIndex { get; set; }

		/// <summary>The title of the dialog that edits this data.</summary>
		public virtual string DialogTitle
		{
			get { return GetType().Name; }
		}

		/// <summary>The type of the dialog that edits this data.</summary>
		public virtual Type DialogType
		{
			get { return null; }
		}

		/// <summary>Shows the dialog of <see cref="DialogType"/>, created with the flags, for this data.</summary>
		public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner, DialogCreateFlags flags)
		{
			using (CyDialog dialog = (CyDialog)Activator.CreateInstance(DialogType, flags))
			{
				return dialog.ShowDialog(owner, this);
			}
		}

		/// <summary>Shows the data's pages without an owner.</summary>
		public System.Windows.Forms.DialogResult ShowDialog()
		{
			return ShowDialog((System.Windows.Forms.IWin32Window)null);
		}

		/// <summary>Shows the pages that the data adds (as an <see cref="ICyDialogPageProvider"/>) and the plug-ins add for it.</summary>
		public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			return Brivelin.CyCore.PropertiesDialog.ShowPages(owner, this, DialogTitle);
		}

		/// <summary>Raised when the data changed underneath its dialog, which shows it anew.</summary>
		[field: NonSerialized]
		public event EventHandler UpdateDialog;

		protected void FireUpdateDialog(object sender)
		{
			if (UpdateDialog != null)
				UpdateDialog(sender ?? this, EventArgs.Empty);
		}

		/// <summary>Raised when the data's dialog applied it (OK).</summary>

		[field: NonSerialized]
		public event CyUpdateDialogEventHandler AppliedToObject;

		/// <summary>Raises <see cref="AppliedToObject"/> for the object the data was applied to.</summary>
		public void FireAppliedToObject(object target)
		{
			if (AppliedToObject != null)
				AppliedToObject(this, new CyUpdateDialogEventArgs(target));
		}

		/// <summary>Called once the whole object graph is deserialized.</summary>

		public virtual void OnDeserialization(object sender)
		{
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

		public virtual object Parent { get; set; }

		/// <summary>The data objects that the dialog edits together with this one (set by the dialog that shows them).</summary>
		public virtual System.Collections.Generic.List<CyDialogData> DialogDataObjects { get; set; }

		/// <summary>Tells the data's listeners that it changed (its dialog shows it anew).</summary>
		public virtual void InvokeEvent(DialogDataEventType type, object sender, EventArgs e)
		{
			FireUpdateDialog(sender);
		}
	}
}
