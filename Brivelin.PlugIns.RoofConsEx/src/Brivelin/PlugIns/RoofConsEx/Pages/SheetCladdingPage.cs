using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using DortaRo.Elements.Pages;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// The base of the roof's sheet cladding pages: whether the roof is clad with the page's profile (of the roof's
    /// default crease) and the profile's values. The profile ticked is the one the roof is clad with.
    /// </summary>
    public abstract class SheetCladdingPage : CyUserDialogPage
    {
        private readonly CheckBox chkCreate = new CheckBox { Name = "chkCreate" };

        protected SheetCladdingPage(string text)
        {
            Text = text;
            PageRows.Add(this, "Create", chkCreate);
        }

        /// <summary>The crease's profile of the page's kind.</summary>
        protected abstract TrapezProfileData GetProfile(Crease crease);

        /// <summary>Moves the profile's values into the page's editors, or with <paramref name="take"/> back.</summary>
        protected abstract void UpdateProfile(TrapezProfileData profile, bool take);

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            RoofShapeProperties data = Data as RoofShapeProperties;
            Crease crease = data == null ? null : data.DefaultCrease as Crease;
            TrapezProfileData profile = crease == null ? null : GetProfile(crease);
            if (profile == null)
                return UpdateDialogDataResult.Failed;
            if (updateDialogData)
            {
                // The default crease (new sections take it) and the creases of the sections, whose cladding is built.
                foreach (Crease each in new[] { crease }.Concat(data.RoofSections.SelectMany(s => s.RoofCreases).OfType<Crease>()))
                {
                    profile = GetProfile(each);
                    profile.Create = chkCreate.Checked;
                    UpdateProfile(profile, true);
                    if (profile.Create)
                        each.CurrentSheetProfileData = profile;
                    else if (each.CurrentSheetProfileData == profile)
                        each.CurrentSheetProfileData = null;
                }
                return UpdateDialogDataResult.Updated;
            }
            chkCreate.Checked = profile.Create;
            UpdateProfile(profile, false);
            return UpdateDialogDataResult.DialogUpdated;
        }

        /// <summary>Shows the value in the editor, or with <paramref name="take"/> returns the editor's.</summary>
        protected static double Move(NumericUpDown editor, double value, bool take)
        {
            if (take)
                return (double)editor.Value;
            PageRows.Show(editor, value);
            return value;
        }
    }
}
