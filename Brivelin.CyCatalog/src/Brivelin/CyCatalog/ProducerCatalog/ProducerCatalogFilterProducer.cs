/*
 * Describes a producer filter. It keeps a filter kind with the ID and search string given to the
 * base. Lower and upper postal code bounds start null and change only through their properties.
 */
using System;

namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Filters producers by name and postal code bounds.
	/// </summary>
	public class ProducerCatalogFilterProducer : ProducerCatalogFilter
	{
		ProducerCatalogFilterEnum type;
		string lowerPostalCode;
		string upperPostalCode;

		public ProducerCatalogFilterProducer(String ID, String searchString, ProducerCatalogFilterEnum Enum) : base(ID, searchString)
		{
			this.type = Enum;
		}

		public ProducerCatalogFilterEnum Type { set { this.type = value; } get { return type; } }

		public string LowerPostalCode { set { this.lowerPostalCode = value; } get { return lowerPostalCode; } }

		public string UpperPostalCode { set { this.upperPostalCode = value; } get { return upperPostalCode; } }
	}
}
