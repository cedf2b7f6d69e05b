using FenviVan.MelvaTix.Sections;

namespace f
{
    internal partial class q : SteelSectionTable
    {
        /// <summary>
        /// Builds the tables of the series GL, UGL, HK, wHQ, kHQ, wHR and kHR.
        /// </summary>
        public q()
        {
            ke();
            kf();
            kg();
            kh();
            AddKhqTable();
            AppendSectionalWhrTable();
            kk();
        }
    }
}
