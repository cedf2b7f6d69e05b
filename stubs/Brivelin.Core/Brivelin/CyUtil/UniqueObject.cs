// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyUtil
{
	/// <summary>An object known by a unique key (the items of the configured lists).</summary>
	[Serializable]
	public abstract class UniqueObject<T> : IUniqueObject<T>, ICloneable, ISerializable
	{
		protected UniqueObject(T identifier)
		{
			Identifier = identifier;
		}

		protected UniqueObject(UniqueObject<T> source)
		{
			Identifier = source.Identifier;
		}

		protected UniqueObject(SerializationInfo info, StreamingContext context)
		{
			Identifier = (T)info.GetValue("Identifier", typeof(T));
		}

		/// <summary>The object's key.</summary>
		public T Identifier { get; set; }

		public abstract object Clone();

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Identifier", Identifier, typeof(T));
		}
	}
}
