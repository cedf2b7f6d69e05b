// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyCore.Export
{
	/// <summary>An article of a parts list: its name, number, description, amount a unit, size and price.</summary>
	[Serializable]
	public class BaseArticle : ISerializable, ICloneable
	{
		protected string articleName = string.Empty;
		protected string articleNumber = string.Empty;
		protected string description = string.Empty;
		protected double unitAmount = 1.0;
		protected double length;
		protected double height;
		protected double depth;
		protected double price;
		/// <summary>The catalogue paths of the article's objects.</summary>
		protected BaseList<string> paths = new BaseList<string>();

		public BaseArticle()
		{
		}

		protected BaseArticle(BaseArticle source)
		{
			articleName = source.articleName;
			articleNumber = source.articleNumber;
			description = source.description;
			unitAmount = source.unitAmount;
			length = source.length;
			height = source.height;
			depth = source.depth;
			price = source.price;
			paths = new BaseList<string>(source.paths);
		}

		protected BaseArticle(SerializationInfo info, StreamingContext context)
		{
			articleName = info.GetString("articleName");
			articleNumber = info.GetString("articleNumber");
			description = info.GetString("description");
			unitAmount = info.GetDouble("unitAmount");
			length = info.GetDouble("length");
			height = info.GetDouble("height");
			depth = info.GetDouble("depth");
			price = info.GetDouble("price");
			paths = (BaseList<string>)info.GetValue("paths", typeof(BaseList<string>));
		}

		public string ArticleName { get { return articleName; } set { articleName = value; } }

		public string ArticleNumber { get { return articleNumber; } set { articleNumber = value; } }

		public string Description { get { return description; } set { description = value; } }

		/// <summary>How much of the article one unit is.</summary>
		public double UnitAmount { get { return unitAmount; } set { unitAmount = value; } }

		public double Length { get { return length; } set { length = value; } }

		public double Height { get { return height; } set { height = value; } }

		public double Depth { get { return depth; } set { depth = value; } }

		/// <summary>The price of one unit.</summary>
		public double Price { get { return price; } set { price = value; } }

		public BaseList<string> Paths { get { return paths; } }

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("articleName", articleName);
			info.AddValue("articleNumber", articleNumber);
			info.AddValue("description", description);
			info.AddValue("unitAmount", unitAmount);
			info.AddValue("length", length);
			info.AddValue("height", height);
			info.AddValue("depth", depth);
			info.AddValue("price", price);
			info.AddValue("paths", paths);
		}

		public virtual object Clone()
		{
			return new BaseArticle(this);
		}
	}
}
