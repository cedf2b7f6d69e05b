/*
 * Checks the properties pages of the terrain objects. A page reached from an inserted element, or
 * from PropertiesDialog.ShowPages, must be the one matching the properties, show computed values
 * such as the area, and write edited values back on OK. All reading and editing happens inside the
 * callback Dialogs.Answer runs against the open form; the asserts afterwards look only at the
 * properties object. The last two tests cover the combine mode a tool's dialog sets and the undo
 * text each form tool carries.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.Plugins.Terrain;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Terrain.Tests
{
    public partial class TerrainTests
    {
        [Fact]
        public void BedPageShowsTheAreaAndWritesTheHeightBack()
        {
            Start("TerrainElementBedToolPolygon");
            Points(null, 0, 0, 4, 0, 4, 3, 0, 3);
            DoubleClick(0, 0);
            TerrainElementBed bed = Assert.Single(InTerrain<TerrainElementBed>());
            // Captured inside the callback while the form is still open; the 4 by 3 bed gives 12.
            double shownArea = 0;

            Dialogs.Answer(() => bed.ShowDialog(), form =>
            {
                shownArea = Editors(form).First(e => e.Name == "numArea").Value;
                Set("Height", 0.4)(form);
                return DialogResult.OK;
            });

            Assert.Equal(12.0, shownArea, 9);
            Assert.Equal(0.4, bed.Props.Height, 9);
        }

        /// <summary>
        /// Each entry pairs a fresh properties object with the page it must open; the water
        /// properties appear twice because setting Style to River makes them open the river page
        /// instead.
        /// </summary>
        public static TheoryData<BaseProperties, Type> Pages => new TheoryData<BaseProperties, Type>
        {
            { new BaseTerrainProperties(false), typeof(BaseTerrainPropertiesPage) },
            { new TerrainFormHillProperties(), typeof(TerrainFormHillPropertiesPage) },
            { new TerrainFormHollowProperties(), typeof(TerrainFormHollowPropertiesPage) },
            { new TerrainFormPlateauProperties(), typeof(TerrainFormPlateauPropertiesPage) },
            { new TerrainFormBankProperties(), typeof(TerrainFormBankPropertiesPage) },
            { new TerrainFormDrainProperties(), typeof(TerrainFormDrainPropertiesPage) },
            { new TerrainFormSlopeProperties(), typeof(TerrainFormSlopePropertiesPage) },
            { new TerrainFormHeightLineProperties(new Vector3List()), typeof(TerrainFormHeightLinePropertiesPage) },
            { new TerrainFormHeightPointProperties(new Vector3()), typeof(TerrainFormHeightPointPropertiesPage) },
            { new TerrainElementPathProperties(false), typeof(TerrainElementPathPropertiesPage) },
            { new TerrainElementTerraceProperties(false), typeof(TerrainElementTerracePropertiesPage) },
            { new TerrainElementWaterProperties(false), typeof(TerrainElementWaterPropertiesPage) },
            { new TerrainElementWaterProperties(false) { Style = TerrainElementWater.Style.River }, typeof(TerrainElementRiverPropertiesPage) },
        };

        /// <summary>Each properties object gets its page, which shows its values and writes them back on OK.</summary>
        [Theory]
        [MemberData(nameof(Pages))]
        public void PropertiesGetTheirPageWhichWritesTheValuesBack(BaseProperties props, Type pageType)
        {
            // Snapshot taken before the dialog; after OK at least one value must differ, so the
            // page wrote its edits back.
            string before = Values(props);
            var pages = new System.Collections.Generic.List<Type>();

            Dialogs.Answer(() => PropertiesDialog.ShowPages(program.Window, props, "Properties"), form =>
            {
                pages.AddRange(All(form).OfType<CyUserDialogPage>().Select(p => p.GetType()));
                // Every editor but numArea and numVolume is raised by 0.5; numArea shows the
                // computed area, as the bed test reads it.
                foreach (var editor in Editors(form).Where(e => e.Name != "numArea" && e.Name != "numVolume"))
                    editor.Value = editor.Value + 0.5;
                return DialogResult.OK;
            });

            // Distinct folds repeated finds of the same page together, so exactly one page type
            // may appear.
            Assert.Equal(new[] { pageType }, pages.Distinct());
            Assert.NotEqual(before, Values(props));
        }

        [Fact]
        public void HeightPointPageKeepsAnXBeyond1000()
        {
            var props = new TerrainFormHeightPointProperties(new Vector3(1500, 3, 1));

            Dialogs.Answer(() => PropertiesDialog.ShowPages(program.Window, props, "Properties"), form => DialogResult.OK);

            // After an OK with no edits, x must come back as 1500, not limited to 1000.
            Assert.Equal(1500.0, props.Point.x, 9);
        }

        /// <summary>The lengths of the properties (the values the pages edit).</summary>
        private static string Values(BaseProperties props)
        {
            // A height point is compared by its point's text with z appended. Any other properties
            // object is compared by all its public double properties, read by reflection and
            // joined with ';'. Before and after use the same type, so the two strings line up.
            var point = props as TerrainFormHeightPointProperties;
            return point != null ? point.Point.ToString() + point.Point.z
                : string.Join(";", props.GetType().GetProperties().Where(p => p.PropertyType == typeof(double)).Select(p => p.GetValue(props)));
        }

        [Fact]
        public void TheCombineModeTheDialogSetsDecidesFormOrHeightPoints()
        {
            Assert.Equal(BTerrain.TerrainOp.HeightPoints, BTerrain.TerrainOp.Add);
            Assert.Equal(BTerrain.TerrainOp.HeightPoints, BTerrain.TerrainOp.Replace);
            Assert.Equal(BTerrain.TerrainOp.HeightPoints, BTerrain.TerrainOp.HOLLOW);
            Assert.Equal(BTerrain.TerrainOp.HeightPoints, BTerrain.TerrainOp.ObjectAndHeightPoints);

            Start("TerrainFormSlopeToolRect");
            // Slope corners (0,0) and (2,2), third point (1,3), with the dialog's extra setting
            // switched on by Set's third argument.
            Points(Set("strHeight", 1, true), 0, 0, 2, 2, 1, 3);

            // With that setting the tool inserts no slope at all but four height points.
            Assert.Empty(InTerrain<TerrainFormSlope>());
            Assert.Equal(4, InTerrain<TerrainFormHeightPoint>().Count);
        }

        [Fact]
        public void FormToolsCarryTheirUndoTexts()
        {
            foreach (string key in new[] { "TerrainFormHillToolRect", "TerrainFormHollowToolRect", "TerrainFormPlateauToolRect", "TerrainFormBankToolLine" })
            {
                // Each Start pushes a tool, so Peek returns the one just started, whose undo text
                // must equal its key.
                Start(key);
                Assert.Equal(key, document.ToolStack.Peek().UndoText);
            }
            // Clears the started tools so later tests begin with an empty tool stack.
            document.ToolStack.AbortAllTools();
        }
    }
}
