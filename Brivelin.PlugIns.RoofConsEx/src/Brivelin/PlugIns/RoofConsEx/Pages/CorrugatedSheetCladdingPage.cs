/*
 * Edits the corrugated sheet profile of a roof crease with three number rows. The
 * SheetCladdingPage base gets the profile through GetProfile and moves values through
 * UpdateProfile, passing the take flag to Move for each field.
 */
using System.Windows.Forms;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// The roof's corrugated sheet cladding: the height and width of its waves and the waves of a sheet.
    /// </summary>
    public class CorrugatedSheetCladdingPage : SheetCladdingPage
    {
        private readonly NumericUpDown numLedgeHeight;
        private readonly NumericUpDown numLedgeWidth;
        private readonly NumericUpDown numCntSegments;

        public CorrugatedSheetCladdingPage() : base("Corrugated sheet")
        {
            numLedgeHeight = PageRows.Add(this, "Wave height", PageRows.Number("numLedgeHeight", 4));
            numLedgeWidth = PageRows.Add(this, "Wave width", PageRows.Number("numLedgeWidth", 4));
            numCntSegments = PageRows.Add(this, "Waves", PageRows.Number("numCntSegments", 0));
        }

        protected override TrapezProfileData GetProfile(Crease crease)
        {
            return crease.CorrugatedSheetCladding;
        }

        protected override void UpdateProfile(TrapezProfileData profile, bool take)
        {
            // A direct cast, so a profile of another type throws InvalidCastException; GetProfile
            // must hand over CorrugatedSheetCladdingData.
            CorrugatedSheetCladdingData corrugated = (CorrugatedSheetCladdingData)profile;
            corrugated.LedgeHeight = Move(numLedgeHeight, corrugated.LedgeHeight, take);
            corrugated.LedgeWidth = Move(numLedgeWidth, corrugated.LedgeWidth, take);
            // The (int) cast truncates toward zero, so 7.9 becomes 7.
            corrugated.CntSegments = (int)Move(numCntSegments, corrugated.CntSegments, take);
        }
    }
}
