/*
 * Holds a product filter's settings for the producer catalog: a filter kind, a price range and a
 * producer list read from the database when the filter is created.
 */
using System;
using System.Collections;

using Brivelin.CyUtil;
using ProducerCatalogSupport;

namespace Brivelin.CyCatalog.ProducerCatalog
{	
	public class ProducerCatalogFilterProduct : ProducerCatalogFilter
	{
		CatalogFilterEnum type;
		ArrayList producerList;
		/// <summary>
		/// Neither price is set by the constructor, so both stay 0 until assigned, and nothing
		/// keeps MinPrice at or below MaxPrice.
		/// </summary>
		double maxPrice;
		double minPrice;	
		
		public ProducerCatalogFilterProduct(String ID, String searchString, CatalogFilterEnum Enum, bool filterCompanies) : base(ID, searchString)
		{
			this.type = Enum;
			// Each construction opens a new handler on the configured database path, so building a
			// filter always costs one producer query.
			ProducerCatalogHandler handler = new ProducerCatalogHandler(GlobalConfig.DatabasePath);
			producerList = handler.GetProducerAscending(filterCompanies);
		}

		public CatalogFilterEnum Type { set { this.type = value; } get { return type; } }

		public ArrayList ProducerList { set { this.producerList = value; } get { return producerList; } }

		public double MaxPrice { set { this.maxPrice = value; } get { return maxPrice; } }

		public double MinPrice { set { this.minPrice = value; } get { return minPrice; } }
	}
}
