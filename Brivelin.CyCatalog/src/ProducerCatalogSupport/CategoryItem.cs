namespace ProducerCatalogSupport
{
    /// <summary>
    /// Diese Klasse verwaltet einen Kategorie-Eintrag im ProducerCatalog.
    /// </summary>
    internal class CategoryItem
    {
        /// <summary>
        /// A category entry read from the category file: ID, caption in the current culture and
        /// level (top or sub).
        /// </summary>
        private string categoryId;
        private string categoryDescription;
        private Brivelin.CyCatalog.ProducerCatalog.CategoryItemType itemType;

        /// <summary>
        /// Gibt/setzt die Kategorie-ID.
        /// </summary>
        public string CategoryID
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        /// <summary>
        /// Gibt/setzt den Kategorienamen.
        /// </summary>
        public string CategoryDescription
        {
            get { return categoryDescription; }
            set { categoryDescription = value; }
        }

        /// <summary>
        /// Gibt/setzt den Kategorie-Typ.
        /// </summary>
        public Brivelin.CyCatalog.ProducerCatalog.CategoryItemType ItemType
        {
            get { return itemType; }
            set { itemType = value; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CategoryItem()
        {
            // ItemType is not set here and keeps the enum's default until assigned.
            categoryId = string.Empty;
            categoryDescription = string.Empty;
        }
    }
}
