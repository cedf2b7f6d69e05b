// Stand-in for the program's missing core framework.
using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>A list of objects of several types that is searched by type.</summary>
	[Serializable]
	public class TypedObjectList : ArrayList
	{
		public TypedObjectList()
		{
		}

		public TypedObjectList(ICollection items)
			: base(items)
		{
		}

		/// <summary>The first object that is of <paramref name="type"/>, or null.</summary>
		public object GetTypedObject(Type type)
		{
			foreach (object item in this)
				if (type.IsInstanceOfType(item))
					return item;
			return null;
		}
	}
}
