/*
 * Checks the layout of the quantity-survey plug-in's pane and dialogs. Each test opens them
 * through the window as a user would, collects the faults that ZenlaFen.Tests.Dialogs.LayoutFaults
 * reports, and expects none. The test helper is always written fully qualified, because Dialogs
 * alone here means the plug-in's own namespace, which holds BuildingSelection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;

using Brivelin.PlugIns.QuantitySurvey.Facade;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.QuantitySurvey.Tests
{
    /// <summary>The plug-in's pane and dialogs, each opened from its entry: every control inside its parent, none over another.</summary>
    public partial class QuantitySurveyTests
    {
        [Fact]
        public void TheQuantityPaneAndItsDetailsFormShowEachControlInPlace()
        {
            // The pane is read from the plug-in's private field, and its tab is selected in the
            // parent TabControl.
            var pane = (QuantitySelectionControl)ProgramFixture.Field(PlugIn, "mQuantitySelectionControl");
            var tab = (TabPage)pane.Parent;
            ((TabControl)tab.Parent).SelectedTab = tab;
            // Pumps pending messages so the newly selected tab is laid out before its controls are
            // measured.
            System.Windows.Forms.Application.DoEvents();
            List<string> faults = ZenlaFen.Tests.Dialogs.LayoutFaults(pane);
            var details = new List<string>();

            List<string> shown = ZenlaFen.Tests.Dialogs.Answer(() => ((Button)ProgramFixture.Field(pane, "btnDetails")).PerformClick(), form =>
            {
                details.AddRange(ZenlaFen.Tests.Dialogs.LayoutFaults(form));
                // Cancel closes the details form once its layout has been checked.
                return DialogResult.Cancel;
            });

            Assert.Empty(faults);
            // Exactly one form was shown, and its name starts with "DetailsForm".
            Assert.StartsWith("DetailsForm", Assert.Single(shown));
            Assert.Empty(details);
        }

        [Fact]
        public void TheBuildingSelectionOfAReportAndTheFacadePageOfAWallShowEachControlInPlace()
        {
            var faults = new List<string>();
            Report("Floor areas", System.IO.Path.Combine(_folder, "floor.csv"), form =>
            {
                // The report's first dialog must be the plug-in's building selection.
                Assert.IsType<Dialogs.BuildingSelection>(form);
                faults.AddRange(ZenlaFen.Tests.Dialogs.LayoutFaults(form));
                return DialogResult.OK;
            });
            // The south wall right-clicked in the plan: its menu's facade entry, the openings' question answered.
            var view = (ViewMap2D)Application.ActiveViewMap;
            // The model point (4,0.05) on the south wall is converted to device coordinates for
            // the object menu, and the last item in that menu is taken as the facade entry.
            MenuItem entry = view.ObjectMenu(view.WCtoDC(new Vector3(4, 0.05, 0))).MenuItems.Cast<MenuItem>().Last();
            var pages = new List<string>();
            ZenlaFen.Tests.Dialogs.Answer(entry.PerformClick, form =>
            {
                // Forms without a facade page, such as the question about the openings, are
                // answered OK. Only the form holding the page is checked and then cancelled.
                if (!All(form).OfType<FacadePropertiesPage>().Any())
                    return DialogResult.OK;
                pages.Add(form.Text);
                faults.AddRange(ZenlaFen.Tests.Dialogs.LayoutFaults(form));
                return DialogResult.Cancel;
            });

            // The facade page must have appeared in exactly one form.
            Assert.Single(pages);
            Assert.Empty(faults);
        }
    }
}
