/*
 * These tests drive the DXF import plug-in: its File menu entry and loader registration, the
 * placing tool it leaves on the tool stack, and the scale task and symbol page of the placed
 * BAcadDrawing. They also call AcadImportData directly to check layer selection and block
 * expansion. Source drawings are built with TeighaX, saved as R14 DXF in a temporary folder for
 * each instance, and removed by Dispose together with every open document. Modal dialogs are
 * answered by 50 ms WinForms timers whose ticks run inside the dialogs' message loops, or by
 * Dialogs.Answer. PlanBounds zooms to all, then merges the bounds of the polygons the view manager
 * holds for the drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.PlugIns.Graphics2D;
using Brivelin.ZenlaFen.Tests;
using static Brivelin.ZenlaFen.Tests.Dialogs;
using TeighaX;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.DxfImport.Tests
{
    /// <summary>The DXF import as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class DxfImportTests : IDisposable
    {
        private readonly ProgramFixture _program;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DxfImportTests" + Guid.NewGuid().ToString("N"));

        public DxfImportTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The document list is copied first, so the loop runs over a fixed snapshot while
            // documents close.
            foreach (Document document in Application.DocList.ToArray())
                Application.DocManager.CloseDocument(document);
            Directory.Delete(_folder, true);
        }

        /// <summary>The plug-in's entry in the File menu of the main window.</summary>
        private PlugInMenuEntry Entry()
        {
            return ((StringObjectDictionary)ProgramFixture.Field(_program.Window, "_fileMenuPlugInEntries")).Select(p => p.Value).OfType<PlugInMenuEntry>().Single(e => e.PlugIn is DxfImport);
        }

        [Fact]
        public void ImportEntryReadsADxfFileAndPlacesItAtTheHandedPoint()
        {
            PlugInMenuEntry entry = Entry();
            Assert.Equal(SubMenuCategories.Import, entry.SubCategory);
            // The 2D format's registry resolves ".dxf" to this plug-in's loader.
            Assert.IsType<AcadDrawingLoader>(IOManager.IORegistry[CyFileType.Format2D].FindLoaderByExtension(".dxf"));
            _program.NewDocument();
            IView view = Application.ActiveView;
            string file = Export();

            // The timer starts before the handler because the handler's dialogs are modal and the
            // handler returns only after they close.
            Answer(file);
            entry.EventHandler(view, entry.Key);
            // After the dialogs, the import leaves a placing tool on top of the stack, and handing
            // it (5,5) places the drawing.
            Tool tool = view.Document.ToolStack.Peek();
            Assert.IsType<ToolPlaceSymbol>(tool);
            tool.HandlePoint(view.ViewMap, new Vector3(5, 5, 0));

            // Exactly one drawing lands on the active foil.
            BAcadDrawing drawing = view.Document.GetAllObjects(view.ActiveFoil).OfType<BAcadDrawing>().Single();
            Assert.True(drawing.Position.NearEqual(new Vector3(5, 5, 0)));
            Assert.Equal(file, drawing.DrawingProps.FileName);
            // The line and the square, centred on the origin.
            List<Poly2> contours = drawing.V2DObjects.OfType<V2DPolygon>().Select(p => p.Poly.Contours[0]).ToList();
            Assert.Equal(2, contours.Count);
            Poly2 line = contours.Single(c => c.PointCount == 2);
            // The source extents run from (0,0) to (100,50) with centre (50,25), so the line
            // (0,0)–(100,50) becomes (-50,-25)–(50,25).
            Assert.True(line.Points[0].NearEqual(new Vector2(-50, -25)) && line.Points[1].NearEqual(new Vector2(50, 25)));
            Assert.Single(contours, c => c.PointCount == 4 && c.Closed);
        }

        [Fact]
        public void AnImportedDrawingIsPickedByAClickAndScaledByItsTaskToTheLengthTypedForTwoPickedPoints()
        {
            PlugInMenuEntry entry = Entry();
            _program.NewDocument();
            IView view = Application.ActiveView;
            Answer(Export());
            entry.EventHandler(view, entry.Key);
            view.Document.ToolStack.Peek().HandlePoint(view.ViewMap, new Vector3(5, 5, 0));
            BAcadDrawing drawing = view.Document.GetAllObjects(view.ActiveFoil).OfType<BAcadDrawing>().Single();
            double scale = drawing.DrawingProps.ScaleX;
            double width = PlanBounds(view, drawing).Width;

            // A click on its line (through (5, 5), where it was placed) selects it; a right click there gives its menu with the scale task.
            _program.HandPoint(5, 5);
            Assert.Same(drawing, view.Document.SelectedObjects.Cast<object>().Single());
            var viewMap = (ViewMap2D)view.ViewMap;
            // The world point (5,5) is converted to a pixel, and a right button press there is
            // sent by reflection to raise the context menu.
            Point pixel = viewMap.WCtoDC(new Vector3(5, 5, 0));
            ProgramFixture.Invoke(viewMap.ViewControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, pixel.X, pixel.Y, 0));
            // The scale item is found by its resource text, not by its position in the menu.
            viewMap.ViewControl.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == ResourceHelper.GetString("strScaleTitle")).PerformClick();
            // The length dialog opens modally after the second point, so this timer waits for it,
            // types 50 and confirms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal) is EditValueDialog dialog)
                {
                    timer.Stop();
                    dialog.Controls["txtValue"].Text = "50";
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            _program.HandPoint(0, 0);
            _program.HandPoint(25, 0);
            timer.Dispose();

            // 25 picked (each point to a pixel of the view, about 0.4 after Zoom All), 50 typed: twice the scale, and twice the width in the plan.
            double factor = drawing.DrawingProps.ScaleX / scale;
            Assert.InRange(factor, 1.9, 2.1);
            // The scale stays uniform, with X equal to Y to 9 decimal places.
            Assert.Equal(drawing.DrawingProps.ScaleX, drawing.DrawingProps.ScaleY, 9);
            // The drawing's width in the plan grows by the same factor as its scale.
            Assert.Equal(factor * width, PlanBounds(view, drawing).Width, 6);

            // Its symbol page shows the size the plan shows; the ratio kept, twice the width typed, OK: the height follows, the plan shows it twice as large.
            BBox2 bounds = PlanBounds(view, drawing);
            double[] shown = EditSymbolSize(page =>
            {
                Get<CheckBox>(page, "chkKeepAspectRatio").Checked = true;
                Get<RadioButton>(page, "optKeepWidth").Checked = true;
                // With the aspect ratio kept and the width driving, doubling the width should
                // double the height too.
                Get<NumericEditor>(page, "numWidth").Value = 2 * bounds.Width;
            }, DialogResult.OK);
            Assert.Equal(bounds.Width, shown[0], 6);
            Assert.Equal(bounds.Height, shown[1], 6);
            Assert.Equal(2 * bounds.Width, PlanBounds(view, drawing).Width, 6);
            Assert.Equal(2 * bounds.Height, PlanBounds(view, drawing).Height, 6);
            // Cancel changes nothing.
            EditSymbolSize(page => Get<NumericEditor>(page, "numWidth").Value = bounds.Width, DialogResult.Cancel);
            Assert.Equal(2 * bounds.Width, PlanBounds(view, drawing).Width, 6);
            // The height is also read from the drawing's properties, which still show it doubled.
            Assert.Equal(2 * bounds.Height, drawing.Props.Height, 6);
        }

        [Fact]
        public void TheScaleTaskAsksNothingForTwoPicksOfOnePointAndScalesByTheNextTwo()
        {
            PlugInMenuEntry entry = Entry();
            _program.NewDocument();
            IView view = Application.ActiveView;
            Answer(Export());
            entry.EventHandler(view, entry.Key);
            view.Document.ToolStack.Peek().HandlePoint(view.ViewMap, new Vector3(5, 5, 0));
            BAcadDrawing drawing = view.Document.GetAllObjects(view.ActiveFoil).OfType<BAcadDrawing>().Single();
            double scale = drawing.DrawingProps.ScaleX;
            _program.HandPoint(5, 5);
            var viewMap = (ViewMap2D)view.ViewMap;
            Point pixel = viewMap.WCtoDC(new Vector3(5, 5, 0));
            ProgramFixture.Invoke(viewMap.ViewControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, pixel.X, pixel.Y, 0));
            viewMap.ViewControl.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == ResourceHelper.GetString("strScaleTitle")).PerformClick();
            // This answerer types 50 into the length dialog's value box and confirms.
            Func<Form, DialogResult> length50 = form =>
            {
                form.Controls["txtValue"].Text = "50";
                return DialogResult.OK;
            };

            // The same point twice measures no distance: no length is asked for, the scales stay.
            Assert.Empty(Dialogs.Answer(() => { _program.HandPoint(0, 0); _program.HandPoint(0, 0); }, length50));
            Assert.Equal(scale, drawing.DrawingProps.ScaleX);
            Assert.Equal(scale, drawing.DrawingProps.ScaleY);
            // The next two picks measure 25 (to a pixel), 50 typed: twice the scale.
            Assert.Single(Dialogs.Answer(() => { _program.HandPoint(0, 0); _program.HandPoint(25, 0); }, length50));
            Assert.InRange(drawing.DrawingProps.ScaleX / scale, 1.9, 2.1);
        }

        /// <summary>The select tool on the drawing's line, Edit > Properties: the change made on its symbol page, answered; the size the page showed.</summary>
        private double[] EditSymbolSize(Action<SymbolPropertiesPage> change, DialogResult answer)
        {
            _program.Click("Select");
            // A click at (5,5) hits the drawing's line, which selects the drawing.
            _program.HandPoint(5, 5);
            double[] shown = null;
            Assert.Single(Dialogs.Answer(() => _program.Click("EditProperties"), form =>
            {
                foreach (SymbolPropertiesPage page in Descendants(form).OfType<SymbolPropertiesPage>())
                {
                    // Sizes are recorded from the first symbol page found only, while the change
                    // is applied to every such page.
                    shown = shown ?? new[] { Get<NumericEditor>(page, "numWidth").Value, Get<NumericEditor>(page, "numHeight").Value };
                    change(page);
                }
                // The same answer closes the dialog whether it is OK or Cancel.
                return answer;
            }));
            return shown;
        }

        /// <summary>What the plan view shows of the drawing (after View > Zoom > All).</summary>
        private BBox2 PlanBounds(IView view, BAcadDrawing drawing)
        {
            // Zooming to all first makes the view manager hold the drawing's current objects.
            _program.Click("ZoomAll");
            var viewMan = (ViewMan2D)view.ViewMap.ViewMan;
            var bounds = new BBox2();
            // The view manager's entries pair an owner with an object, so only polygons owned by
            // this drawing add their first contour's bounds.
            foreach (V2DPolygon polygon in viewMan.V2DObjects.Where(o => o.Item1 == drawing).Select(o => o.Item2).OfType<V2DPolygon>())
                bounds.AddBounds(polygon.Poly.Contours[0].GetBBox());
            return bounds;
        }

        [Fact]
        public void ImportTakesSelectedLayersAndExpandsBlockReferences()
        {
            _program.NewDocument();
            IView view = Application.ActiveView;
            AcadDocument dxf = new AcadApplication().Documents.Add(null);
            dxf.Layers.Add("Walls");
            dxf.Layers.Add("Notes");
            // The line goes on layer Walls and the point on layer Notes; the Door block's unit
            // line is inserted at (10,0) at scale 2, giving (10,0)–(12,0).
            dxf.ModelSpace.AddLine(new[] { 0.0, 0.0, 0.0 }, new[] { 0.0, 5.0, 0.0 }).Layer = "Walls";
            dxf.ModelSpace.AddPoint(new[] { 1.0, 1.0, 0.0 }).Layer = "Notes";
            dxf.Blocks.Add(new[] { 0.0, 0.0, 0.0 }, "Door").AddLine(new[] { 0.0, 0.0, 0.0 }, new[] { 1.0, 0.0, 0.0 });
            dxf.ModelSpace.InsertBlock(new[] { 10.0, 0.0, 0.0 }, "Door", 2, 2, 1, 0, null);
            string file = Path.Combine(_folder, "plan.dxf");
            dxf.SaveAs(file, AcSaveAsType.acR14_dxf, null);

            var data = new AcadImportData(file, view);
            data.Initialize();
            // The three entities are the line, the point and the block insert.
            Assert.Equal(3, data.EntityCount);
            // Deselecting the Notes layer drops its point, which leaves 2.
            data.LayerList["Notes"].Selected = false;
            Assert.Equal(2, data.SelectedEntityCount);
            List<V2DObject> objects = data.CreateV2DObjectList(false);
            Assert.DoesNotContain(objects, o => o is V2DPoint);
            // Only the door's contour starts beyond x = 5.
            Poly2 door = objects.OfType<V2DPolygon>().Select(p => p.Poly.Contours[0]).Single(c => c.Points[0].x > 5);
            Assert.True(door.Points[0].NearEqual(new Vector2(10, 0)) && door.Points[1].NearEqual(new Vector2(12, 0)));

            // A missing file yields empty import data.
            Assert.True(new AcadImportData(Path.Combine(_folder, "missing.dxf"), view).IsEmpty);
        }

        [Fact]
        public void NestedRotatedBlockReferencesLandInTheirOuterBlocksFrame()
        {
            _program.NewDocument();
            AcadDocument dxf = new AcadApplication().Documents.Add(null);
            // Each block's geometry is first moved off its base point, then turned and placed by its insert.
            dxf.Blocks.Add(new[] { 1.0, 0.0, 0.0 }, "Inner").AddLine(new[] { 1.0, 0.0, 0.0 }, new[] { 2.0, 0.0, 0.0 });
            IAcadBlock outer = dxf.Blocks.Add(new[] { 0.0, 1.0, 0.0 }, "Outer");
            outer.AddLine(new[] { 0.0, 1.0, 0.0 }, new[] { 0.0, 2.0, 0.0 });
            // Turned by 90° and placed at (0,2), Inner's line becomes (0,2)–(0,3) in Outer;
            // relative to Outer's base (0,1) that is (0,1)–(0,2).
            outer.InsertBlock(new[] { 0.0, 2.0, 0.0 }, "Inner", 1, 1, 1, Math.PI / 2, null);
            // Turning Outer by 90° maps (x,y) to (-y,x), and moving it to (10,0) gives
            // (10,0)–(9,0) for its own line and (9,0)–(8,0) for Inner's.
            dxf.ModelSpace.InsertBlock(new[] { 10.0, 0.0, 0.0 }, "Outer", 1, 1, 1, Math.PI / 2, null);
            string file = Path.Combine(_folder, "nested.dxf");
            dxf.SaveAs(file, AcSaveAsType.acR14_dxf, null);

            var data = new AcadImportData(file, Application.ActiveView);
            data.Initialize();
            List<Poly2> lines = data.CreateV2DObjectList(false).OfType<V2DPolygon>().Select(p => p.Poly.Contours[0]).ToList();
            Assert.Equal(2, lines.Count);
            Assert.Single(lines, l => l.Points[0].NearEqual(new Vector2(10, 0)) && l.Points[1].NearEqual(new Vector2(9, 0)));
            Assert.Single(lines, l => l.Points[0].NearEqual(new Vector2(9, 0)) && l.Points[1].NearEqual(new Vector2(8, 0)));
        }

        /// <summary>Writes a DXF file of a line and a closed square.</summary>
        private string Export()
        {
            AcadDocument dxf = new AcadApplication().Documents.Add(null);
            dxf.ModelSpace.AddLine(new[] { 0.0, 0.0, 0.0 }, new[] { 100.0, 50.0, 0.0 });
            // The twelve coordinates are four xyz vertices, (0,0), (10,0), (10,10) and (0,10),
            // making the closed 10 by 10 square.
            dxf.ModelSpace.AddPolyline(new[] { 0.0, 0.0, 0.0, 10.0, 0.0, 0.0, 10.0, 10.0, 0.0, 0.0, 10.0, 0.0 }).Closed = true;
            string file = Path.Combine(_folder, "export.dxf");
            dxf.SaveAs(file, AcSaveAsType.acR14_dxf, null);
            return file;
        }

        /// <summary>Answers the file dialog with the file name and the import dialog with OK.</summary>
        private static void Answer(string fileName)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The answerer looks at the topmost modal form on each tick and keeps ticking
                // until the import dialog is answered.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog is AcadImportDialog)
                {
                    timer.Stop();
                    dialog.DialogResult = DialogResult.OK;
                }
                else if (dialog != null && Descendants(dialog).OfType<Button>().Any(b => b.Text == "Open"))
                {
                    Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
                    Descendants(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// This walks the control tree depth-first, yielding each child before its own descendants.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control below in Descendants(child))
                    yield return below;
            }
        }
    }
}
