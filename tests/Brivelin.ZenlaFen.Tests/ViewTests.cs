/*
 * UI checks of document views through the shared main window. They cover new 2D and 3D views,
 * zoom, the grid and layout tools, picking a wall in the plan, the status bar and tooltip state
 * buttons, and settings kept across a restart of the core. Tools are clicked by key through
 * ProgramFixture, settings dialogs are answered through Dialogs.Answer, and SetInGrid edits a
 * dialog's PropertyGrid before answering it. Because the collection shares the window and the
 * Application settings, tests that change global settings set them back at the end.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    [Collection("Program")]
    public class ViewTests
    {
        private readonly ProgramFixture m_program;

        public ViewTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void NewViewsZoomDrawingAidsLayoutAndSettingsDialogs()
        {
            Document document = m_program.NewDocument();
            m_program.Click("New3DView");
            Assert.IsType<View3D>(Application.ActiveView);
            m_program.Click("New2DView");
            // The new document starts with one view, so adding a 3D and a 2D view makes three.
            Assert.Equal(3, document.Views.Count);

            var viewMap = (ViewMapGeo)Application.ActiveView.ViewMap;
            // Each zoom step is a factor of 1.25: zooming in multiplies PixelsPerUnit by it, and
            // zooming out divides back to the starting scale, checked to six decimals.
            double scale = viewMap.PixelsPerUnit;
            m_program.Click("ZoomIn");
            Assert.Equal(scale * 1.25, viewMap.PixelsPerUnit, 6);
            m_program.Click("ZoomOut");
            Assert.Equal(scale, viewMap.PixelsPerUnit, 6);

            bool grid = Application.Settings.Grid.Enabled;
            // The grid tool toggles the setting, and its state button must show the new value.
            m_program.Click("Grid");
            Assert.NotEqual(grid, Application.Settings.Grid.Enabled);
            Assert.Equal(Application.Settings.Grid.Enabled, ((StateButtonTool)m_program.Tool("Grid")).Checked);

            // The layout clicks only have to run without throwing; nothing is asserted about them.
            m_program.Click("MDILayoutCascade");
            m_program.Click("TabbedMDI");

            // Both settings dialogs are cancelled, so no setting changes, and each click must
            // raise exactly one dialog.
            var shown = Dialogs.Answer(() => m_program.Click("AppSettings"), f => DialogResult.Cancel);
            shown.AddRange(Dialogs.Answer(() => m_program.Click("VisuSettings"), f => DialogResult.Cancel));
            Assert.Equal(2, shown.Count);
            Application.DocManager.CloseDocument(document);
            // Closing the document removes all of its views.
            Assert.Empty(document.Views);
        }

        [Fact]
        public void AClickOnAWallInThePlanPicksIt()
        {
            Document document = m_program.NewDocument();
            // The new document's active view is a 2D plan view, which the picking below needs.
            var viewMap = (ViewMap2D)Application.ActiveView.ViewMap;
            // An outer wall drawn by 016's two-point tool from its entry in the window (0.24 thick).
            var categories = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.Cast<Brivelin.CyCore.PlugIn.CategoryToolsData>();
            Brivelin.CyCore.PlugIn.ToolsData outer = categories.SelectMany(c => c.CategoryTools)
                .SelectMany(t => t.SubOrHowTools ?? new Brivelin.CyCore.PlugIn.ToolsDataList()).First(t => t.ToolName == "strWallOuter");
            // Clicking the two-point how-tool by its ID starts the outer wall, and the points (0,
            // 0) and (4, 0) then give a wall along x.
            m_program.Click(outer.SubOrHowTools.Single(t => t.ToolName == "strTwoPoints").ToolID.ToString());
            viewMap.HandPoint(new Brivelin.CyMath.Vector3(0, 0, 0));
            viewMap.HandPoint(new Brivelin.CyMath.Vector3(4, 0, 0));
            // AbortAllTools empties the tool stack, so the later HandPoint calls act as plain
            // selection clicks.
            document.ToolStack.AbortAllTools();

            var picked = new SelectionList();
            // The point goes through WCtoDC and back through DCtoWC, which rounds it to a device
            // pixel as a real click would be. (2, 0.1) lies inside the 0.24 thick wall, 0.1 from
            // its axis, while (2, 1) lies outside it.
            Assert.True(viewMap.SelectByPoint(viewMap.DCtoWC(viewMap.WCtoDC(new Brivelin.CyMath.Vector3(2, 0.1, 0))), picked));
            Assert.IsType<Brivelin.CyAEC.Elements.BaseWall>(picked.Single().BaseObject);
            Assert.False(viewMap.SelectByPoint(new Brivelin.CyMath.Vector3(2, 1, 0), new SelectionList()));

            // A click on it with no tool running selects it; a click beside it selects nothing.
            viewMap.HandPoint(new Brivelin.CyMath.Vector3(2, 0.1, 0));
            Assert.IsType<Brivelin.CyAEC.Elements.BaseWall>(document.SelectedObjects.Cast<object>().Single());
            viewMap.HandPoint(new Brivelin.CyMath.Vector3(2, 1, 0));
            Assert.Empty(document.SelectedObjects);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheStatusBarAndToolTipsButtonsStartCheckedAndTheFirstClickHidesThem()
        {
            var statusBar = (StateButtonTool)m_program.Tool("StatusBar");
            var toolTips = (StateButtonTool)m_program.Tool("ToolTips");
            var bar = (Control)ProgramFixture.Field(m_program.Window, "_statusBar");
            Assert.True(statusBar.Checked && toolTips.Checked && bar.Visible);

            // A click on a state button switches it and raises its click.
            statusBar.Checked = false;
            toolTips.Checked = false;
            Assert.False(bar.Visible);
            Assert.False((bool)ProgramFixture.Field(m_program.Window, "m_tooltipsEnabled"));
            // Both buttons are switched back on, so later tests in the collection see them checked
            // as at the start.
            statusBar.Checked = true;
            toolTips.Checked = true;
            Assert.True(bar.Visible);
        }

        [Fact]
        public void ASettingChangedInItsDialogIsKeptAtTheNextStartOfTheCore()
        {
            // The common settings' line width and the application settings' nested grid distance are
            // changed in the grid and taken with OK.
            Dialogs.Answer(() => m_program.Click("CommonSettings"), f => SetInGrid(f, "ShowLineWidth", true));
            Dialogs.Answer(() => m_program.Click("AppSettings"), f => SetInGrid(f, "GridSize", 0.25));
            // Taking the changes with OK writes UserConfig.xml into the user data path.
            Assert.True(File.Exists(Path.Combine(GlobalConfig.UserDataPath, "UserConfig.xml")));

            // Re-initialising GlobalConfig and Application reloads the settings from that file
            // before the window reopens, as a new start would.
            GlobalConfig.Initialize();
            Application.Initialize();
            m_program.ReopenWindow();
            Assert.True(Application.Settings.Common.ShowLineWidth);
            Assert.True(((StateButtonTool)m_program.Tool("ShowLineWidth")).Checked);
            Assert.Equal(0.25, Application.Settings.Grid.Distance, 6);
            // The values are set to false and 0.1 and saved with another OK, so the user file does
            // not carry the changed values into later tests.
            Application.Settings.Common.ShowLineWidth = false;
            Application.Settings.Grid.Distance = 0.1;
            Dialogs.Answer(() => m_program.Click("AppSettings"), f => DialogResult.OK);
        }

        /// <summary>Changes a value in the settings dialog's property grid (nested settings opened) and answers OK.</summary>
        private static DialogResult SetInGrid(Form dialog, string label, object value)
        {
            // The dialog must hold exactly one PropertyGrid among its direct controls. The loop
            // walks up from the selected item to the grid's root, so Find searches the whole tree,
            // including the nested settings.
            var grid = dialog.Controls.OfType<PropertyGrid>().Single();
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            GridItem item = Find(root, label);
            // The item sits either directly under the root or under an expandable parent, which is
            // a nested settings object opened in the grid.
            Assert.True(item.Parent.Parent == null || item.Parent.Expandable);
            // The value is written through the item's property descriptor to its parent's object;
            // when the parent has no value, as a category row has none, it goes to the grid's
            // selected object.
            item.PropertyDescriptor.SetValue(item.Parent.Value ?? grid.SelectedObject, value);
            return DialogResult.OK;
        }

        private static GridItem Find(GridItem item, string label)
        {
            // This is a depth-first search by label: it returns the item itself on a match,
            // otherwise the first match among its children in order, or null when nothing below
            // matches. LINQ evaluates lazily, so the search stops at the first match.
            if (item.Label == label)
            {
                return item;
            }
            return item.GridItems.Cast<GridItem>().Select(child => Find(child, label)).FirstOrDefault(found => found != null);
        }
    }
}
