/*
 * Edits the standing seam profile of a roof crease with three number rows. The SheetCladdingPage
 * base picks the profile through GetProfile and calls UpdateProfile, whose take flag is passed to
 * Move to decide which way each value goes.
 */
using System.Windows.Forms;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// The roof's standing seam cladding: the height and width of its seams and the width of a sheet.
    /// </summary>
    public class StandingSeamCladdingPage : SheetCladdingPage
    {
        private readonly NumericUpDown numLedgeHeight;
        private readonly NumericUpDown numLedgeWidthTop;
        private readonly NumericUpDown numSegmentWidth;

        public StandingSeamCladdingPage() : base("Standing seam")
        {
            numLedgeHeight = PageRows.Add(this, "Seam height", PageRows.Number("numLedgeHeight", 3));
            numLedgeWidthTop = PageRows.Add(this, "Seam width", PageRows.Number("numLedgeWidthTop", 3));
            numSegmentWidth = PageRows.Add(this, "Sheet width", PageRows.Number("numSegmentWidth", 3));
        }

        protected override TrapezProfileData GetProfile(Crease crease)
        {
            return crease.StandingSeamCladding;
        }

        /// <summary>
        /// No cast is needed here because seam height, seam width and sheet width are all fields of
        /// TrapezProfileData itself, so any profile GetProfile returns works.
        /// </summary>
        protected override void UpdateProfile(TrapezProfileData profile, bool take)
        {
            profile.LedgeHeight = Move(numLedgeHeight, profile.LedgeHeight, take);
            profile.LedgeWidthTop = Move(numLedgeWidthTop, profile.LedgeWidthTop, take);
            profile.SegmentWidth = Move(numSegmentWidth, profile.SegmentWidth, take);
        }
    }
}
