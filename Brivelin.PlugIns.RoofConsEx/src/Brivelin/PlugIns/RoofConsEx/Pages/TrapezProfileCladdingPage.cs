/*
 * Edits the trapezoidal profile of a roof crease with five number rows. The SheetCladdingPage base
 * gets the profile from GetProfile and calls UpdateProfile. There, each Move call receives a
 * control, the profile's current value and the take flag, and its result is stored back into that
 * field.
 */
using System.Windows.Forms;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// The roof's trapezoidal sheet cladding: the height of its ledges, their width on top and on the slope, the width
    /// of a segment and the segments of a sheet.
    /// </summary>
    public class TrapezProfileCladdingPage : SheetCladdingPage
    {
        private readonly NumericUpDown numLedgeHeight;
        private readonly NumericUpDown numLedgeWidthTop;
        private readonly NumericUpDown numLedgeWidthSlope;
        private readonly NumericUpDown numSegmentWidth;
        private readonly NumericUpDown numCntSegments;

        public TrapezProfileCladdingPage() : base("Trapezoidal sheet")
        {
            numLedgeHeight = PageRows.Add(this, "Ledge height", PageRows.Number("numLedgeHeight", 3));
            numLedgeWidthTop = PageRows.Add(this, "Ledge width top", PageRows.Number("numLedgeWidthTop", 3));
            numLedgeWidthSlope = PageRows.Add(this, "Ledge width slope", PageRows.Number("numLedgeWidthSlope", 3));
            numSegmentWidth = PageRows.Add(this, "Segment width", PageRows.Number("numSegmentWidth", 3));
            numCntSegments = PageRows.Add(this, "Segments", PageRows.Number("numCntSegments", 0));
        }

        protected override TrapezProfileData GetProfile(Crease crease)
        {
            return crease.TrapezCladding;
        }

        /// <summary>
        /// All five fields belong to TrapezProfileData, so no cast is needed, unlike on the
        /// corrugated page.
        /// </summary>
        protected override void UpdateProfile(TrapezProfileData profile, bool take)
        {
            profile.LedgeHeight = Move(numLedgeHeight, profile.LedgeHeight, take);
            profile.LedgeWidthTop = Move(numLedgeWidthTop, profile.LedgeWidthTop, take);
            profile.LedgeWidthSlope = Move(numLedgeWidthSlope, profile.LedgeWidthSlope, take);
            profile.SegmentWidth = Move(numSegmentWidth, profile.SegmentWidth, take);
            // CntSegments is an integer, so the (int) cast drops any fraction; 12.6 is stored as
            // 12.
            profile.CntSegments = (int)Move(numCntSegments, profile.CntSegments, take);
        }
    }
}
