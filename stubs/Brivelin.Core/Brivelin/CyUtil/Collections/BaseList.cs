// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil.Collections
{
	/// <summary>
	/// The core's generic list.
	/// </summary>
	[Serializable]
	public class BaseList<T> : List<T>
	{
		public BaseList() { }

		public BaseList(int capacity) : base(capacity) { }

		public BaseList(IEnumerable<T> collection) : base(collection) { }

		/// <summary>
		/// Reads the items written by GetObjectData. The list itself is serialised by its fields (it
		/// is not ISerializable), so only a derived list that writes its own data calls these.
		/// </summary>
		protected BaseList(SerializationInfo info, StreamingContext context)
			: base((T[])info.GetValue("Items", typeof(T[])))
		{
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Items", ToArray(), typeof(T[]));
		}

		/// <summary>A list of the same items.</summary>
		public virtual object Clone()
		{
			return new BaseList<T>(this);
		}

		/// <summary>A list of the list's own type with copies of the items (items that cannot be cloned are taken as they are).</summary>
		public virtual object Copy()
		{
			var copy = (BaseList<T>)Activator.CreateInstance(GetType());
			DeepCopyFieldsTo(copy);
			return copy;
		}

		/// <summary>Takes copies of the source's items in place of its own.</summary>
		public void CopyValuesFrom(BaseList<T> source)
		{
			Clear();
			source.DeepCopyFieldsTo(this);
		}

		/// <summary>Adds copies of the items (items that cannot be cloned as they are) to the destination.</summary>
		protected void DeepCopyFieldsTo(BaseList<T> destination)
		{
			foreach (T item in this)
			{
				var cloneable = item as ICloneable;
				destination.Add(cloneable != null ? (T)cloneable.Clone() : item);
			}
		}
	}
}
