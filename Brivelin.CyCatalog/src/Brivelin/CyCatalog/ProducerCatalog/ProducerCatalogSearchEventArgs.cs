namespace Brivelin.CyCatalog.ProducerCatalog
{
    /// <summary>
    /// Enthält die Suchkriterien für den ProducerCatalog.
    /// </summary>
    public class ProducerCatalogSearchEventArgs : System.EventArgs
    {
        /// <summary>
        /// Holds the filter passed with a producer catalogue search; the reference is stored as
        /// given, so later changes to that filter object are visible through this event.
        /// </summary>
        private Brivelin.CyCatalog.ProducerCatalog.ProducerCatalogFilter searchFilter;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="filter">Der Filter.</param>
        public ProducerCatalogSearchEventArgs(ProducerCatalogFilter filter)
        {
            searchFilter = filter;
        }
        /// <summary>
        /// Gibt/setzt den Filter.
        /// </summary>
        public ProducerCatalogFilter Filter
        {
            get { return searchFilter; }
            set { searchFilter = value; }
        }
    }
}
