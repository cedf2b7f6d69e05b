// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Export
{
	/// <summary>
	/// A line of a parts list: an article of an object, how many are needed (AmountNet) and how many
	/// units are ordered (Amount), its position, and its prices.
	/// </summary>
	[Serializable]
	public class PartsListItem : ISerializable, ICloneable
	{
		private Guid plantGuid;

		public PartsListItem(BaseArticle article, Guid objectGuid)
		{
			Article = article;
			plantGuid = objectGuid;
		}

		protected PartsListItem(PartsListItem source)
		{
			Article = source.Article;
			plantGuid = source.plantGuid;
			Amount = source.Amount;
			AmountNet = source.AmountNet;
			Position = source.Position;
		}

		protected PartsListItem(SerializationInfo info, StreamingContext context)
		{
			Article = (BaseArticle)info.GetValue("Article", typeof(BaseArticle));
			plantGuid = (Guid)info.GetValue("plantGuid", typeof(Guid));
			Amount = info.GetDouble("Amount");
			AmountNet = info.GetDouble("AmountNet");
			Position = info.GetInt32("Position");
		}

		/// <summary>The article of the line.</summary>
		public BaseArticle Article { get; set; }

		/// <summary>The count of parts needed, and the count of units ordered.</summary>
		public double AmountNet { get; set; }

		public double Amount { get; set; }

		/// <summary>The line's position in its list (one based).</summary>
		public int Position { get; set; }

		public string ArticleName { get { return Article == null ? string.Empty : Article.ArticleName; } }

		public string ArticleNumber { get { return Article == null ? string.Empty : Article.ArticleNumber; } }

		/// <summary>How much of the article one unit is.</summary>
		public double UnitAmount { get { return Article == null ? 1.0 : Article.UnitAmount; } }

		/// <summary>The price of one unit, and of the ordered units.</summary>
		public double DisplayPrice { get { return Article == null ? 0.0 : Article.Price; } }

		public double Price { get { return Amount * DisplayPrice * (1.0 - Discount); } }

		/// <summary>The rebate on the line as a fraction of its price (0.1 for 10 %).</summary>
		public double Discount { get; set; }


		/// <summary>The object the line belongs to.</summary>
		public Guid PlantGuid { get { return plantGuid; } }

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Article", Article);
			info.AddValue("plantGuid", plantGuid);
			info.AddValue("Amount", Amount);
			info.AddValue("AmountNet", AmountNet);
			info.AddValue("Position", Position);
		}

		public virtual bool Equals(PartsListItem other)
		{
			return other != null && Equals(Article, other.Article) && plantGuid == other.plantGuid;
		}

		public virtual object Clone()
		{
			return new PartsListItem(this);
		}
	}
}
