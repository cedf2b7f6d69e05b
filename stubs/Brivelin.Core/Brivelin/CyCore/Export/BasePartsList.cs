// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Export
{
	/// <summary>A parts list: its lines.</summary>
	[Serializable]
	public class BasePartsList : ISerializable, ICloneable
	{
		public BasePartsList()
		{
		}

		protected BasePartsList(BasePartsList source)
		{
		}

		protected BasePartsList(SerializationInfo info, StreamingContext context)
		{
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		public virtual void CopyValuesTo(BasePartsList destination)
		{
		}

		public virtual object Clone()
		{
			return new BasePartsList(this);
		}
	}
}
