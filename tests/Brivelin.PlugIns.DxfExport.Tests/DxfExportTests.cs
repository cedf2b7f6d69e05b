/*
 * These tests drive the DXF export through the main window's plug-in menu entries and read the
 * written file back, either with the import plug-in's AcadImportData or by opening it with the
 * TeighaX AcadApplication. The constructor gives each test a fresh document and its own temporary
 * folder, and Dispose closes the document and deletes that folder. Draw clicks a 2D tool's button,
 * hands it two points and ends it. Entry finds a menu entry by the window's field name, and Run
 * calls its handler the way a click would, while Dialogs.Answer supplies the modal answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PlugIns.DxfImport;
using Brivelin.ZenlaFen.Tests;
using TeighaX;
using Xunit;
using Application = Brivelin.CyCore.Application;
using Graphics2DResources = Brivelin.PlugIns.Graphics2D.ResourceHelper;

namespace Brivelin.PlugIns.DxfExport.Tests
{
    /// <summary>The DXF export as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class DxfExportTests : IDisposable
    {
        private readonly ProgramFixture _program;
        /// <summary>
        /// The "N" GUID format gives each test instance a folder of its own, and Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DxfExportTests" + Guid.NewGuid().ToString("N"));
        private readonly Document _document;

        public DxfExportTests(ProgramFixture program)
        {
            _program = program;
            // The window must exist because Entry reads its menu fields by name.
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            _document = _program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ExportWritesTheDrawnAndImportedObjectsOfThePlanThatReadBack()
        {
            // This draws a line from (0,0) to (100,50), a rectangle with corners (10,10) and
            // (30,20), and a circle with centre (50,0) through (55,0), which gives radius 5.
            Draw("LineHow1", 0, 0, 100, 50);
            Draw("RectHow1", 10, 10, 30, 20);
            Draw("CircleHow1", 50, 0, 55, 0);
            // A drawing with a text and a two-point line, imported from its file and placed at (200, 0).
            AcadDocument drawing = new AcadApplication().Documents.Add(null);
            // The text is placed at the origin with height 10.
            drawing.ModelSpace.AddMText(new[] { 0.0, 0.0, 0.0 }, 10, "Kitchen");
            drawing.ModelSpace.AddLine(new[] { 0.0, 0.0, 0.0 }, new[] { 0.0, 40.0, 0.0 });
            string imported = Path.Combine(_folder, "text.dxf");
            drawing.SaveAs(imported, AcSaveAsType.acR14_dxf, null);
            // The answerer maps each modal form to a result: the import dialog gets OK, and any
            // other form goes to the file-name answerer for the saved drawing.
            Dialogs.Answer(() => Run(Entry("_fileMenuPlugInEntries", e => e.PlugIn is DxfImport.DxfImport)),
                f => f is AcadImportDialog ? DialogResult.OK : Dialogs.FileName(imported)(f));
            // The handed point ends the placing tool and puts the imported drawing at (200,0).
            _program.HandPoint(200, 0);

            string file = Path.Combine(_folder, "plan.dxf");
            Dialogs.Answer(() => Run(Entry("_outputMenuPlugInEntries", e => e.PlugIn is DxfExport)),
                f => f is AcadExportDialog ? DialogResult.OK : Dialogs.FileName(file)(f));

            // The import plug-in's reader parses the exported file back into objects.
            var data = new AcadImportData(file, Application.ActiveView);
            data.Initialize();
            List<V2DObject> objects = data.CreateV2DObjectList(false);
            // Only the first contour of each polygon is compared.
            List<Poly2> contours = objects.OfType<V2DPolygon>().Select(p => p.Poly.Contours[0]).ToList();
            // The drawn line is two points, open, and ends at (100,50).
            Assert.Contains(contours, c => c.PointCount == 2 && !c.Closed && c.Points[1].NearEqual(new Vector2(100, 50)));
            // The drawing's line comes back as the open line it was.
            Poly2 line = contours.Single(c => c.PointCount == 2 && c.Points[0].x > 150);
            Assert.False(line.Closed);
            // The line is 40 long, as in the source drawing, checked to 6 decimal places.
            Assert.Equal(40, line.Points[0].GetDistanceTo(line.Points[1]), 6);
            Assert.Contains(contours, c => c.Closed && c.PointCount == 4 && c.Points.Any(p => p.NearEqual(new Vector2(30, 20))));
            // The circle is written as a closed 36-point ring, with every point within 1e-6 of
            // radius 5 around (50,0).
            Assert.Contains(contours, c => c.Closed && c.PointCount == 36 && c.Points.All(p => Math.Abs(p.GetDistanceTo(new Vector2(50, 0)) - 5) < 1e-6));
            V2DText text = objects.OfType<V2DText>().Single();
            Assert.Contains("Kitchen", text.Text);
            Assert.True(text.Position.x > 150);
        }

        /// <summary>
        /// What the export rests on: the plan's objects of the foils selected (the view's hidden foils start
        /// deselected but are counted), DXF only; an empty plan writes nothing.
        /// </summary>
        [Fact]
        public void ExportTakesTheSelectedFoilsWritesDxfOnlyAndRefusesAnEmptyPlan()
        {
            // With nothing drawn, exactly one form is shown and the folder stays empty.
            List<string> shown = Dialogs.Answer(() => Run(Entry("_outputMenuPlugInEntries", e => e.PlugIn is DxfExport)), null);
            Assert.Single(shown);
            Assert.Empty(Directory.GetFiles(_folder));

            Draw("LineHow1", 0, 0, 5, 0);
            var viewMan = (ViewMan2D)Application.ActiveView.ViewMap.ViewMan;
            var data = new AcadExportData(viewMan);
            data.Initialize();
            // The single drawn line is the single selected entity.
            Assert.Equal(1, data.SelectedEntityCount);
            string file = Path.Combine(_folder, "a.dxf");
            // Write returns true once the file is written.
            Assert.True(new AcadDrawingWriter { ExportData = data }.Write(data.SelectedV2DObjects, file));
            Assert.Single(new AcadApplication().Documents.Open(file, true, string.Empty).ModelSpace.Cast<IAcadLine>());

            // Excluding the active foil deselects its objects but still counts them, so 0 are
            // selected out of 1.
            viewMan.ViewVisibilities.ExcludedFoils.Add(Application.ActiveView.ActiveFoil);
            var hiddenFoilData = new AcadExportData(viewMan);
            hiddenFoilData.Initialize();
            Assert.Equal(0, hiddenFoilData.SelectedEntityCount);
            Assert.Equal(1, hiddenFoilData.EntityCount);
            // Clearing the exclusion puts the view's visibilities back for the rest of the test.
            viewMan.ViewVisibilities.ExcludedFoils.Clear();

            // A DWG file type makes Write return false.
            data.FileType = AcadFileType.Ac2000_dwg;
            Assert.False(new AcadDrawingWriter { ExportData = data }.Write(data.SelectedV2DObjects, Path.Combine(_folder, "a.dwg")));
        }

        /// <summary>A text's raised, lowered and scaled spans are written on their own characters.</summary>
        [Fact]
        public void ATextsModifiedSpansAreWrittenOnTheirOwnCharacters()
        {
            // The drawn line provides SelectedV2DObjects[0], whose owner the Text helper borrows.
            Draw("LineHow1", 0, 0, 5, 0);
            var data = new AcadExportData((ViewMan2D)Application.ActiveView.ViewMap.ViewMan);
            data.Initialize();
            var objects = new V2DObjectList();
            // In "m2 H2O", index 1 is the 2 after m and index 4 is the 2 after H; equal start and
            // end indices mark a single character.
            objects.Add(Text(data, "m2 H2O", new V2DTextModification { StartIndex = 1, EndIndex = 1, ModificationType = V2DTextModificationType.Superscript },
                                             new V2DTextModification { StartIndex = 4, EndIndex = 4, ModificationType = V2DTextModificationType.Subscript }));
            // Scale 0.5 applies to the "i" at index 0 only.
            objects.Add(Text(data, "i", new V2DTextModification { StartIndex = 0, EndIndex = 0, Scale = 0.5, ModificationType = V2DTextModificationType.Character }));
            string file = Path.Combine(_folder, "text.dxf");

            Assert.True(new AcadDrawingWriter { ExportData = data }.Write(objects, file));

            List<string> written = new AcadApplication().Documents.Open(file, true, string.Empty).ModelSpace.Cast<object>().OfType<IAcadMText>().Select(t => t.TextString).ToList();
            // Only the tail is compared: \S^2; stacks the 2 as a superscript, \S2^; as a
            // subscript, and \H0.5x sets half height.
            Assert.Contains(written, t => t.EndsWith(@";m\S^2; H\S2^;O}"));
            Assert.Contains(written, t => t.EndsWith(@";\H0.5x;i}"));
        }

        /// <summary>A text owned by the first object of the export, with the modifications.</summary>
        private static V2DText Text(AcadExportData data, string text, params V2DTextModification[] modifications)
        {
            // The text takes its owner from the first selected object, so it is owned like the
            // drawn objects.
            var v2dText = new V2DText(new Vector2(0, 0), text, new System.Drawing.Font("Arial", 10), 3, 20, true, 0, System.Drawing.Color.Black, 1,
                                      HAlignment.Left, VAlignment.Bottom, 0, 0) { Owner = data.SelectedV2DObjects[0].Owner, TextModifier = new V2DTextModifier() };
            v2dText.TextModifier.Modifications.AddRange(modifications);
            return v2dText;
        }

        /// <summary>Clicks the 2D tool's button and hands its two points through the view; ends the tool.</summary>
        private void Draw(string tool, double x1, double y1, double x2, double y2)
        {
            // Tool buttons are found by the GUID string the Graphics2D resources give for the tool
            // name.
            _program.Click(Graphics2DResources.GetGuid(tool).ToString());
            _program.HandPoint(x1, y1);
            _program.HandPoint(x2, y2);
            // Aborting every tool leaves none active for the next Draw or click.
            _document.ToolStack.AbortAllTools();
        }

        /// <summary>The plug-in's entry in a menu of the main window.</summary>
        private PlugInMenuEntry Entry(string menu, Func<PlugInMenuEntry, bool> match)
        {
            // The menu is read from a private window field by name; Single throws unless exactly
            // one entry matches.
            return ((StringObjectDictionary)ProgramFixture.Field(_program.Window, menu)).Select(p => p.Value).OfType<PlugInMenuEntry>().Single(match);
        }

        /// <summary>The entry as the window runs it on a click (its handler with the active view).</summary>
        private static void Run(PlugInMenuEntry entry)
        {
            entry.EventHandler(Application.ActiveView, entry.Key);
        }
    }
}
