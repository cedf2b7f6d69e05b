using System;

namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Base of the producer catalogue filters: the ID of the category searched and the search text.
	/// </summary>
	public class ProducerCatalogFilter
	{
		string id;
		string searchString;

		public ProducerCatalogFilter(String ID, String searchString)
		{
			this.id = ID;
			this.searchString = searchString;
		}

		public String ID { set { this.id = value; } get { return id; } }

		public String SearchString { set { this.searchString = value; } get { return searchString; } }
	}
}
