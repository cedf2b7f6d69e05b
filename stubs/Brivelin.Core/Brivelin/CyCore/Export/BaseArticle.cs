// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Export
{
	/// <summary>An article of a parts list (a part with its number, name and price).</summary>
	[Serializable]
	public class BaseArticle : ISerializable, ICloneable
	{
		public BaseArticle()
		{
		}

		protected BaseArticle(BaseArticle source)
		{
		}

		protected BaseArticle(SerializationInfo info, StreamingContext context)
		{
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		public virtual object Clone()
		{
			return new BaseArticle(this);
		}
	}
}
