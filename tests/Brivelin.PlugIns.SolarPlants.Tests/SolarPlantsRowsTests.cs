/*
 * Drives the solar plug-in's flat-roof tools through the running program and checks the document
 * afterwards. Each test starts a tool by its click handler's name or opens a menu entry, feeds it
 * points, and answers the dialog that opens with a callback that sets controls and returns OK or
 * Cancel. It then asserts on the area's properties, grid, contour and child rows. Task reaches an
 * object's context-menu entries by replaying right mouse events on the 2D view at a world point.
 * Pages turns a dialog's tabs into type names so a test can check which property pages were shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The flat-roof jobs on an area's rows and grid: opposed rows, the grid's rotation, the area's level and the row's task.</summary>
    [Collection("Program")]
    public class SolarPlantsRowsTests : SolarPlantsTest
    {
        public SolarPlantsRowsTests(ProgramFixture program) : base(program)
        {
        }

        /// <summary>The names of the pages of a properties dialog (its tabs).</summary>
        private static List<string> Pages(Form dialog)
        {
            // Flattens the controls of every TabPage that All finds in the dialog into their type
            // names, so the tests can match property page classes; a page type on two tabs appears
            // twice.
            return All(dialog).OfType<TabPage>().SelectMany(t => t.Controls.Cast<Control>()).Select(c => c.GetType().Name).ToList();
        }

        [Fact]
        public void AreaIsFilledWithOpposedRowsAndItsPropertiesOpenFromTheEditMenu()
        {
            BaseSolarArea area = RectangleArea();
            var pages = new List<string>();

            Start("ToolModuleOppositeClick");
            // Its dialog: vertical mounting chosen, stands between the modules ticked.
            List<string> shown = Points(f =>
            {
                pages.AddRange(Pages(f));
                // Index 1 of the mounting combo has to be the vertical entry, as the check on
                // moduleOrientation below expects; reordering its items breaks this test.
                Find<ComboBox>(f, "cboMounting").SelectedIndex = 1;
                Find<CheckBox>(f, "cBStandBetweenModul").Checked = true;
                return DialogResult.OK;
            }, 5, 3, 0, 0);

            // Exactly one dialog opened for the fill tool, the one the callback answered.
            Assert.Single(shown);
            Assert.Contains("GenericFlatOpposedPropertiesPage", pages);
            var props = area.Properties.OfType<GenericFlatOpposedProperties>().Single();
            // moduleOrientation is read by reflection as a non-public field, so renaming it breaks
            // this check without a compile error.
            Assert.Equal("vertical", ProgramFixture.Field(props, "moduleOrientation").ToString());
            Assert.Equal("259_587_20.cyg", props.StandFile);
            Assert.True(props.StandOnTheEnds);
            Assert.IsType<GenericFlatOpposedGrid>(area.Props.Grid);
            // The fill tool's own dialog confirmed: the rows are laid.
            Assert.True(area.Props.Grid.ModuleCntCommon > 0);
            Assert.NotEmpty(area.FindChildren(typeof(GenericFlatOpposedElement), false));

            // Edit > Properties on the selected area: its pages; the modules' slope picked on the opposed page; the rows stay.
            m_document.Select(area, false);
            pages.Clear();
            shown = Menu("EditMenu", "EditProperties", f =>
            {
                pages.AddRange(Pages(f));
                // Slope index 2 has to map to 15 degrees, checked below to 6 decimal digits.
                Find<ComboBox>(f, "cboModuleSlope").SelectedIndex = 2;
                return DialogResult.OK;
            });

            Assert.Single(shown);
            Assert.Contains("SolarModulRowPropertiesPage", pages);
            Assert.Equal(15.0, props.ModuleSlope, 6);
            // The rows counted and found again after the slope change show that applying the
            // properties keeps the area filled.
            Assert.True(area.Props.Grid.ModuleCntCommon > 0);
            Assert.NotEmpty(area.FindChildren(typeof(GenericFlatOpposedElement), false));
        }

        [Fact]
        public void AnUnreadableModuleChosenInTheOpposedPropertiesLeavesTheStand()
        {
            // An area too small for a module: its opposed rows hold none.
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 1, 0.5);
            BaseSolarArea area = Objects<BaseSolarArea>().Single();
            Start("ToolModuleOppositeClick");
            Points(0.5, 0.25, 0, 0);
            var props = area.Properties.OfType<GenericFlatOpposedProperties>().Single();
            // The stand file is kept before the edit so it can be compared after the unreadable
            // module is chosen.
            string stand = props.StandFile;

            // A module file that can't be read, chosen in Edit > Properties: the stand stays.
            m_document.Select(area, false);
            string module = UnreadableModule();
            Menu("EditMenu", "EditProperties", f =>
            {
                Find<Brivelin.CyGUI.Controls.CatalogFileSelector>(f, "catalogFileSelector").File = module;
                return DialogResult.OK;
            });
            Assert.Equal(stand, props.StandFile);
        }

        [Fact]
        public void AModuleChosenInACancelledOpposedPropertiesDialogLeavesTheAreasModule()
        {
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 1, 0.5);
            BaseSolarArea area = Objects<BaseSolarArea>().Single();
            Start("ToolModuleOppositeClick");
            Points(0.5, 0.25, 0, 0);
            var props = area.Properties.OfType<GenericFlatOpposedProperties>().Single();
            var module = new DisposableNode();
            // The node records its disposal, so the test can tell whether cancelling disposed the
            // area's own module or only the dialog's copy.
            props.SolarModule = module;

            // The dialog's copy loads another module and is cancelled: the area's module node is still whole.
            m_document.Select(area, false);
            string file = UnreadableModule();
            Menu("EditMenu", "EditProperties", f =>
            {
                Find<Brivelin.CyGUI.Controls.CatalogFileSelector>(f, "catalogFileSelector").File = file;
                return DialogResult.Cancel;
            });
            // Assert.Same checks identity: the cancelled dialog must not put its copy's node on
            // the area.
            Assert.Same(module, props.SolarModule);
            Assert.False(module.Disposed);
        }

        /// <summary>Right-clicks the view at the point: the menu of the object there; its entry with the text.</summary>
        private MenuItem Task(double x, double y, string text)
        {
            // The cast fails if the active view is not a 2D view.
            var viewMap = (ViewMap2D)Application.ActiveView.ViewMap;
            // Maps the world point to device pixels so the mouse events land on whatever object is
            // drawn there.
            System.Drawing.Point pixel = viewMap.WCtoDC(new Vector3(x, y, 0));
            var right = new MouseEventArgs(MouseButtons.Right, 1, pixel.X, pixel.Y, 0);
            // A first right click ends the tools still running (the last tool waits for another area).
            ProgramFixture.Invoke(viewMap.ViewControl, "OnMouseDown", right);
            ProgramFixture.Invoke(viewMap.ViewControl, "OnMouseClick", right);
            // The second mouse-down, after the tools have ended, fills ContextMenu for the object
            // under the pixel.
            ProgramFixture.Invoke(viewMap.ViewControl, "OnMouseDown", right);
            // Single throws when no entry or more than one carries the text, which fails the
            // calling test.
            return viewMap.ViewControl.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
        }

        [Fact]
        public void GridOriginIsSetAndTheGridRotatedTowardsTheClickInItsDialog()
        {
            BaseSolarArea area = RectangleArea();
            Start("PlantOriginSetIconClick");
            // The area is picked at (5,3) and the grid origin is set to (2,1), the position
            // checked at the end.
            Points(5, 3, 2, 1);

            // Rotate: the area, the origin, a point along the new x axis; the rotation dialog shows the angle to it.
            Start("PlantRotateOriginIconClick");
            double angle = double.NaN;
            // Angle is a non-public instance property, read while the dialog is still open; if no
            // dialog opens, angle stays NaN and the angle check fails.
            List<string> shown = Points(f => { angle = (double)f.GetType().GetProperty("Angle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f); return DialogResult.OK; }, 5, 3, 2, 1, 2, 4);

            Assert.StartsWith("GridRotationDialog", Assert.Single(shown));
            // From origin (2,1) to the click (2,4) the direction is (0,3), so the angle is
            // atan2(3,0) = π/2. DirX becomes (0,1) and DirY (-1,0), a quarter turn
            // counterclockwise.
            Assert.Equal(Math.PI / 2, angle, 6);
            Assert.Equal(0.0, area.Props.Grid.DirX.x, 6);
            Assert.Equal(1.0, area.Props.Grid.DirX.y, 6);
            Assert.Equal(-1.0, area.Props.Grid.DirY.x, 6);
            // Rotating keeps the grid origin where it was set.
            Assert.Equal(2.0, area.Props.Grid.Pos.x, 6);
            Assert.Equal(1.0, area.Props.Grid.Pos.y, 6);
        }

        [Fact]
        public void AreaIsRaisedAlongItsNormalByItsTask()
        {
            BaseSolarArea area = RectangleArea();
            // The z of each point on the first contour is kept so the raise can be compared point
            // by point.
            double[] levels = area.Props.Contour[0].Points.Select(p => p.z).ToArray();
            Vector3 normal = area.Props.Contour.GetPolygonPlane().Normal;

            List<string> shown = Dialogs.Answer(Task(5, 3, "mnuAdjustLevel").PerformClick, f =>
            {
                f.Controls["txtValue"].Text = "0.5";
                return DialogResult.OK;
            });

            Assert.StartsWith("EditValueDialog", Assert.Single(shown));
            // Each z moves by 0.5 times the normal's z. The next check fixes that component at ±1,
            // so every point moves by 0.5 either up or down, depending on which way the normal
            // faces.
            Assert.Equal(levels.Select(z => z + 0.5 * normal.z), area.Props.Contour[0].Points.Select(p => p.z), new Tolerance());
            Assert.Equal(1.0, Math.Abs(normal.z), 6);
        }

        [Fact]
        public void RowOpensItsAreasPropertiesFromItsTask()
        {
            BaseSolarArea area = RectangleArea();
            Start("ToolModuleClick");
            Points(5, 3, 0, 0);
            m_document.Select(area, false);
            Menu("EditMenu", "EditProperties", f => DialogResult.OK);
            var row = (SolarModulRowElement)area.FindChildren(typeof(SolarModulRowElement), false)[0];
            // Right-clicking the centre of the row's first contour hits the row rather than the
            // bare area, so its own task menu appears.
            Vector3 center = row.RowProps.Contour.Contours[0].GetCenter();
            var pages = new List<string>();

            // Both pages expected below are found in the dialog this task opens.
            List<string> shown = Dialogs.Answer(Task(center.x, center.y, "mnuChangeSolarArea").PerformClick, f => { pages.AddRange(Pages(f)); return DialogResult.OK; });

            Assert.Single(shown);
            Assert.Contains("GenericFlatPropertiesPage", pages);
            Assert.Contains("SolarModulRowPropertiesPage", pages);
        }

        [Fact]
        public void ACancelledRotationAndAZeroLevelLeaveTheAreaAsItWas()
        {
            BaseSolarArea area = RectangleArea();
            Vector3 dirX = new Vector3(area.Props.Grid.DirX);
            double[] levels = area.Props.Contour[0].Points.Select(p => p.z).ToArray();

            Start("PlantRotateOriginIconClick");
            // These are the same points as the rotation test, which would turn the grid by π/2;
            // Cancel must leave DirX as it was.
            List<string> shown = Points(f => DialogResult.Cancel, 5, 3, 2, 1, 2, 4);
            Assert.StartsWith("GridRotationDialog", Assert.Single(shown));
            Assert.Equal(dirX.x, area.Props.Grid.DirX.x, 6);
            Assert.Equal(dirX.y, area.Props.Grid.DirX.y, 6);

            shown = Dialogs.Answer(Task(5, 3, "mnuAdjustLevel").PerformClick, f =>
            {
                // A level of 0 moves the points by nothing, so every z must match the saved
                // values.
                f.Controls["txtValue"].Text = "0";
                return DialogResult.OK;
            });
            Assert.Single(shown);
            Assert.Equal(levels, area.Props.Contour[0].Points.Select(p => p.z), new Tolerance());
        }

        /// <summary>
        /// Compares doubles within an absolute 1e-6. Two values each within 1e-6 of a third may
        /// still be unequal to each other.
        /// </summary>
        private class Tolerance : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return Math.Abs(x - y) < 1e-6; }

            /// <summary>
            /// Returning 0 for every value makes any hashing consumer fall back to Equals. A
            /// value-based hash could separate numbers that Equals treats as equal.
            /// </summary>
            public int GetHashCode(double obj) { return 0; }
        }
    }
}
