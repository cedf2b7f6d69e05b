using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
    /// <summary>
    /// Page of the roof properties dialog that shows the profile pair of one roof section (Index): the section whose
    /// profile lies opposite it (its number, 0 for none); -1 stands for the roof's default section, which has none.
    /// The section's own values are on the section's page.
    /// </summary>
    public class RoofProfilePairPage : CyUserDialogPage
    {
        private readonly NumericUpDown numOppositeSection = PageRows.Number("numOppositeSection", 0);

        public RoofProfilePairPage(int index)
        {
            Index = index;
            Text = "Profile pair";
            numOppositeSection.Minimum = 0;
            PageRows.Add(this, "Opposite section", numOppositeSection);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            RoofShapeProperties data = Data as RoofShapeProperties;
            if (data == null || Index >= data.RoofSections.Count)
                return UpdateDialogDataResult.Failed;
            RoofSection section = Index < 0 ? data.DefaultSection : data.RoofSections[Index];
            numOppositeSection.Enabled = Index >= 0;
            numOppositeSection.Maximum = data.RoofSections.Count;
            if (updateDialogData)
            {
                int number = (int)numOppositeSection.Value;
                section.OppositeSection = number > 0 ? data.RoofSections[number - 1] : null;
                return UpdateDialogDataResult.Updated;
            }
            PageRows.Show(numOppositeSection, data.RoofSections.IndexOf(section.OppositeSection) + 1);
            return UpdateDialogDataResult.DialogUpdated;
        }
    }
}
