namespace FenviVan.MelvaTix.Sections
{
    internal partial class SectionTableBuilder : SteelSectionTable
    {
        /// <summary>
        /// Builds the tables of the series 1/2 HEA, 1/2 HEB, 1/2 HEM, U, T and Z.
        /// </summary>
        public SectionTableBuilder()
        {
            this.AddHalfHeaTable();
            this.AddHalfHebTable();
            this.AddHalfHemTable();
            this.AddUTable();
            this.AddTTable();
            this.AddZTable();
        }
    }
}
