using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.Plugins.Terrain;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.Plugins.Terrain.ResourceHelper;

namespace Brivelin.PlugIns.Terrain.Tests
{
    /// <summary>The program's fixture; when it is done the core no longer points at its closed main window.</summary>
    public sealed class TerrainProgramFixture : IDisposable
    {
        public ProgramFixture Program { get; } = new ProgramFixture();

        public void Dispose()
        {
            Program.Dispose();
            Application.MDIParent = null;
            System.Windows.Forms.Application.DoEvents();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<TerrainProgramFixture>
    {
    }

    /// <summary>The terrain plug-in's jobs, from the program's main window (behind the licence check).</summary>
    [Collection("Program")]
    public partial class TerrainTests
    {
        private readonly ProgramFixture program;
        private readonly Document document;

        public TerrainTests(TerrainProgramFixture fixture)
        {
            program = fixture.Program;
            program.EnsureWindow();
            document = program.NewDocument();
        }

        /// <summary>The objects of the type in the terrain foil.</summary>
        private List<T> InTerrain<T>()
        {
            return AECManager.GetEnvironment(document).Terrain.Foil.BaseObjectList.OfType<T>().ToList();
        }

        /// <summary>The terrain's category as the main window registered it.</summary>
        private CategoryToolsData Category()
        {
            return ((IDictionary)ProgramFixture.Field(program.Window, "m_categories")).Values.OfType<CategoryToolsData>()
                .Single(c => c.CategoryPlugIn is Brivelin.Plugins.Terrain.Terrain);
        }

        private static IEnumerable<ToolsData> All(ToolsDataList tools)
        {
            return tools == null ? Enumerable.Empty<ToolsData>() : tools.SelectMany(t => new[] { t }.Concat(All(t.SubOrHowTools)));
        }

        /// <summary>The entries from the category's top down to the one of the key.</summary>
        private static IEnumerable<ToolsData> PathTo(ToolsDataList tools, Guid id)
        {
            foreach (ToolsData tool in tools ?? new ToolsDataList())
            {
                var below = tool.ToolID == id ? Enumerable.Empty<ToolsData>() : PathTo(tool.SubOrHowTools, id);
                if (tool.ToolID == id || below.Any())
                    return new[] { tool }.Concat(below);
            }
            return Enumerable.Empty<ToolsData>();
        }

        /// <summary>Clicks the category in the main window and its entries down to the one of the key (by its resource key), as a user does.</summary>
        private void Start(string key)
        {
            program.Click(Category().CategoryID.ToString());
            foreach (ToolsData tool in PathTo(Category().CategoryTools, ResourceHelper.GetGuid(key)).ToList())
                program.Click(tool.ToolID.ToString());
        }

        /// <summary>Hands the points through the view; the dialog that opens is answered by setting its values and OK.</summary>
        private List<string> Points(Action<Form> answer, params double[] xy)
        {
            return Dialogs.Answer(() =>
            {
                for (int i = 0; i < xy.Length; i += 2)
                    program.HandPoint(xy[i], xy[i + 1]);
            }, form =>
            {
                answer?.Invoke(form);
                return DialogResult.OK;
            });
        }

        /// <summary>
        /// Sets the editor of the label (a page's numeric editor) in the dialog. Each start of the main window
        /// initializes the plug-in again, which adds its page handler again: every copy of the page is set.
        /// </summary>
        private static Action<Form> Set(string label, double value, bool heightPoints = false)
        {
            return form =>
            {
                foreach (NumericEditor editor in Editors(form).Where(e => e.Name == "num" + label))
                    editor.Value = value;
                foreach (CheckBox check in All(form).OfType<CheckBox>().Where(c => heightPoints && c.Name == "chkHeightPoints"))
                    check.Checked = true;
            };
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static IEnumerable<NumericEditor> Editors(Form form)
        {
            return All(form).OfType<NumericEditor>();
        }

        private double HeightAt(double x, double y)
        {
            return AECManager.GetEnvironment(document).Terrain.TerrainObject.HeightAt(new Vector2(x, y));
        }

        [Fact]
        public void PlugInLoadsWithItsEntriesInTheMainWindow()
        {
            Assert.Contains(Application.PlugIns, p => p is Brivelin.Plugins.Terrain.Terrain);
            var bars = (UltraToolbarsManager)ProgramFixture.Field(program.Window, "utmMDIParentManagerBasis");
            Func<string, string, bool> shown = (bar, key) => bars.Toolbars[bar].Tools[ResourceHelper.GetGuid(key).ToString()].InstanceProps.Visible == DefaultableBoolean.True;

            // The category shows its entries in the What bar, an entry its how-tools in the How bar.
            program.Click(Category().CategoryID.ToString());
            Assert.All(new[] { "TerrainForm", "TerrainElements", "TerrainEditContour", "TerrainVolume" }, k => Assert.True(shown("What", k)));
            program.Click(ResourceHelper.GetGuid("TerrainForm").ToString());
            Assert.All(new[] { "TerrainFormHill", "TerrainFormHollow", "TerrainFormPlateau", "TerrainFormBank", "TerrainFormDrain", "TerrainFormSlope" }, k => Assert.True(shown("How", k)));
            // On the ribbon they stand in the terrain tab's groups.
            RibbonTab tab = bars.Ribbon.Tabs["RibbonTerrain"];
            Func<string, string> group = key => tab.Groups.Cast<RibbonGroup>().Single(g => g.Tools.Exists(ResourceHelper.GetGuid(key).ToString())).Key;
            Assert.Equal(new[] { "TerrainForm", "TerrainElements", "TerrainElements", "None", "TerrainVolume" },
                new[] { "TerrainFormHillToolRect", "TerrainElementRiverToolSpline", "EstateHow1", "TerrainContoursHow2", "TerrainVolume" }.Select(group));
            Assert.IsType<TerrainFormHillProperties>(Application.BaseProps.FindBaseProperties(typeof(TerrainFormHill), 0));
        }

        [Fact]
        public void HillByRectangleGoesInAsAFormThroughItsDialog()
        {
            Start("TerrainFormHillToolRect");
            // Two hills in one run of the tool, each on its own two corners.
            Points(Set("strHeight", 2), 0, 0, 4, 2, 6, 0, 7, 3);

            List<TerrainFormHill> hills = InTerrain<TerrainFormHill>();
            Assert.Equal(new[] { 0.0, 0.0, 4.0, 2.0, 6.0, 0.0, 1.0, 3.0 }, hills.SelectMany(hill => new[] { hill.Props.Rect.origin.x, hill.Props.Rect.origin.y, hill.Props.Rect.width, hill.Props.Rect.height }));
            Assert.Equal(2.0, HeightAt(2, 1), 9);
            Assert.Equal(0.0, HeightAt(0, 1), 9);
        }

        [Fact]
        public void HollowByRectangleGoesInAsItsHeightPoints()
        {
            Start("TerrainFormHollowToolRect");
            Points(Set("strDepth", 1.5, true), 0, 0, 4, 4);

            Assert.Empty(InTerrain<TerrainFormHollow>());
            List<TerrainFormHeightPoint> points = InTerrain<TerrainFormHeightPoint>();
            Assert.Equal(25, points.Count);
            Assert.Equal(-1.5, points.Min(p => p.Props.Point.z), 9);
            Assert.Equal(-1.5, HeightAt(2, 2), 9);
        }
    }
}
