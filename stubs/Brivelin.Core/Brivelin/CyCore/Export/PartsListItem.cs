// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Export
{
	/// <summary>A line of a parts list: an article and the object it belongs to.</summary>
	[Serializable]
	public class PartsListItem : ISerializable, ICloneable
	{
		public PartsListItem(BaseArticle article, Guid objectGuid)
		{
			Article = article;
		}

		protected PartsListItem(PartsListItem source)
		{
			Article = source.Article;
		}

		protected PartsListItem(SerializationInfo info, StreamingContext context)
		{
			Article = (BaseArticle)info.GetValue("Article", typeof(BaseArticle));
		}

		/// <summary>The article of the line.</summary>
		public BaseArticle Article { get; set; }

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Article", Article);
		}

		public virtual bool Equals(PartsListItem other)
		{
			return other != null && Equals(Article, other.Article);
		}

		public virtual object Clone()
		{
			return new PartsListItem(this);
		}
	}
}
