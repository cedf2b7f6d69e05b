namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Enthält die Suchkriterien für den AdressCatalog.
    /// </summary>
    public class AddressCatalogSearchEventArgs : System.EventArgs
    {
        /// <summary>
        /// Holds the filter passed with an address catalogue search; the reference is stored as
        /// given, not copied.
        /// </summary>
        private Brivelin.CyCatalog.Addresses.AddressDataFilter searchFilter;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="filter">Der Filter.</param>
        public AddressCatalogSearchEventArgs(AddressDataFilter filter)
        {
            searchFilter = filter;
        }
        /// <summary>
        /// Gibt/setzt den Filter.
        /// </summary>
        public AddressDataFilter Filter
        {
            get { return searchFilter; }
            set { searchFilter = value; }
        }
    }
}
