/*
 * The property page of a roof wind zone, with one checkbox and five number rows laid out by
 * PageRows. With true, UpdateDialogData copies the controls into RoofWindZoneProperties and
 * reports Updated. With false, it fills the controls from those properties and reports
 * DialogUpdated. Data of another type gives Failed and leaves both sides untouched.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// The page of a roof wind zone: whether its widths follow its roof surface, its widths, the height they are
    /// reckoned from and the effect widths.
    /// </summary>
    public class RoofWindZonePage : CyUserDialogPage
    {
        private readonly CheckBox chkAutomatic = new CheckBox { Name = "chkAutomatic" };
        private readonly NumericUpDown numWidth0;
        private readonly NumericUpDown numWidth90;
        private readonly NumericUpDown numMaxH;
        private readonly NumericUpDown numEffectWidth0;
        private readonly NumericUpDown numEffectWidth90;

        public RoofWindZonePage()
        {
            Text = "RoofWindZonePage";
            PageRows.Add(this, "Automatic", chkAutomatic);
            numWidth0 = PageRows.Add(this, "Width 0°", PageRows.Number("numWidth0", 3));
            numWidth90 = PageRows.Add(this, "Width 90°", PageRows.Number("numWidth90", 3));
            numMaxH = PageRows.Add(this, "Height", PageRows.Number("numMaxH", 3));
            numEffectWidth0 = PageRows.Add(this, "Effect width 0°", PageRows.Number("numEffectWidth0", 3));
            numEffectWidth90 = PageRows.Add(this, "Effect width 90°", PageRows.Number("numEffectWidth90", 3));
        }

        /// <summary>
        /// The as-cast, rather than a direct cast, lets a page bound to other data report Failed
        /// instead of throwing.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            RoofWindZoneProperties data = Data as RoofWindZoneProperties;
            if (data == null)
                return UpdateDialogDataResult.Failed;
            if (updateDialogData)
            {
                // The widths are stored as typed even when Automatic is checked; the checkbox is
                // kept as a separate value.
                data.Automatic = chkAutomatic.Checked;
                data.Width_0 = (double)numWidth0.Value;
                data.Width_90 = (double)numWidth90.Value;
                data.MaxH = (double)numMaxH.Value;
                data.EffectWidth_0 = (double)numEffectWidth0.Value;
                data.EffectWidth_90 = (double)numEffectWidth90.Value;
                return UpdateDialogDataResult.Updated;
            }
            // The number boxes are filled through PageRows.Show, while the checkbox is assigned
            // directly.
            chkAutomatic.Checked = data.Automatic;
            PageRows.Show(numWidth0, data.Width_0);
            PageRows.Show(numWidth90, data.Width_90);
            PageRows.Show(numMaxH, data.MaxH);
            PageRows.Show(numEffectWidth0, data.EffectWidth_0);
            PageRows.Show(numEffectWidth90, data.EffectWidth_90);
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
