namespace FenviVan.MelvaTix {
    using FenviVan.MelvaTix.Sections;

    internal partial class HeIpeSectionTables : SteelSectionTable {
        /// <summary>
        /// Builds the tables of the series HEA, HEB, HEM, 1/2 IPE and 1/2 IPEo.
        /// </summary>
        public HeIpeSectionTables() {
            this.AddHeaTable();
            this.AddHebTable();
            this.AddHemTable();
            this.AddHalfIpeTable();
            this.AddHalfIpeoTable();
        }
    }
}
