/*
 * Takes each element from drawing to editing. Each InlineData row gives the tool and how its input
 * ends: empty when a last click back at the start, or a single point, ends it. It also gives the
 * page expected, a point inside the element, and the click coordinates as one flat list of x, y
 * pairs. The tool's dialog gets height 1.25 and the properties page 0.7, and only the second must
 * remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.Plugins.Terrain;
using Brivelin.ZenlaFen.Tests;
using Xunit;

namespace Brivelin.PlugIns.Terrain.Tests
{
    public partial class TerrainTests
    {
        /// <summary>
        /// An element drawn by its tool (its input ended as the tool ends it), the tool ended, then a click in the plan
        /// (inside the element's area, on the point) selects it; Edit > Properties shows its page, every control in place,
        /// and the height typed there reaches it.
        /// </summary>
        [Theory]
        [InlineData("TerrainElementBedToolPolygon", "DoubleClick", typeof(TerrainElementBedPropertiesPage), 2.0, 1.5, new[] { 0.0, 0, 4, 0, 4, 3, 0, 3 })]
        [InlineData("TerrainElementTerraceToolPolygon", "Enter", typeof(TerrainElementTerracePropertiesPage), 1.5, 0.5, new[] { 0.0, 0, 2, 0, 2, 2 })]
        [InlineData("TerrainElementWaterToolPolygon", "Enter", typeof(TerrainElementWaterPropertiesPage), 1.5, 1.5, new[] { 0.0, 0, 3, 0, 3, 3, 0, 3 })]
        [InlineData("TerrainElementPathToolPolygon", "", typeof(TerrainElementPathPropertiesPage), 2.5, 0.1, new[] { 0.0, 0, 5, 0, 5, 2, 0, 0 })]
        [InlineData("TerrainElementRiverToolPolygon", "", typeof(TerrainElementRiverPropertiesPage), 2.0, 0.1, new[] { 0.0, 0, 4, 0, 4, 4, 0, 0 })]
        [InlineData("TerrainContoursHow1", "", typeof(TerrainFormHeightPointPropertiesPage), 2.0, 3.0, new[] { 2.0, 3 })]
        public void AnElementClickedInThePlanShowsItsPageWhichWritesTheHeightBack(string tool, string end, Type page, double x, double y, double[] points)
        {
            Start(tool);
            var faults = new List<string>();
            // Layout faults of the tool's own dialog are gathered now and asserted together with
            // those of the properties dialog at the end.
            Points(form => { faults.AddRange(Dialogs.LayoutFaults(form)); Set("Height", 1.25)(form); }, points);
            if (end == "Enter")
                Enter();
            else if (end == "DoubleClick")
                DoubleClick(points[0], points[1]);
            // No tool is left active, so HandPoint below acts as a plain click in the plan.
            document.ToolStack.AbortAllTools();

            program.HandPoint(x, y);
            // Exactly one object may be selected by the click.
            var picked = (BaseObject)Assert.Single(document.SelectedObjects.Cast<object>());
            var pages = new List<Type>();
            Dialogs.Answer(() => program.Click("EditProperties"), form =>
            {
                pages.AddRange(All(form).OfType<CyUserDialogPage>().Select(p => p.GetType()));
                faults.AddRange(Dialogs.LayoutFaults(form));
                Set("Height", 0.7)(form);
                return DialogResult.OK;
            });

            // Only one page type may appear in the properties dialog.
            Assert.Equal(new[] { page }, pages.Distinct());
            Assert.Empty(faults);
            var point = picked as TerrainFormHeightPoint;
            // A height point keeps its height in the point's z; every other element in the rows
            // keeps it in ElementProps.Height.
            Assert.Equal(0.7, point != null ? point.Props.Point.z : ((BaseTerrainElement)picked).ElementProps.Height, 9);
        }
    }
}
