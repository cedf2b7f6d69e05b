namespace FenviVan.MelvaTix.Sections
{
    internal partial class SectionTables : SteelSectionTable
    {
        /// <summary>
        /// Builds the tables of the series GL, UGL, HK, wHQ, kHQ, wHR and kHR.
        /// </summary>
        public SectionTables()
        {
            AddGlTable();
            AddUglTable();
            AddHkTable();
            AddWhqTable();
            AddKhqTable();
            AppendSectionalWhrTable();
            AddKhrTable();
        }
    }
}
