using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using TeighaX;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.DxfExport.Tests
{
    public class DxfExportTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DxfExportTests" + Guid.NewGuid().ToString("N"));
        private readonly TestHost _host;

        /// <summary>What Main does after the licence check: the core, the plug-ins, the main window.</summary>
        public DxfExportTests()
        {
            _host = TestHost.Start(_folder);
        }

        public void Dispose()
        {
            _host.Stop();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ExportEntryWritesTheViewsObjectsToADxfFileThatReadsBack()
        {
            PlugInMenuEntry entry = _host.MenuEntries.Single(e => e.PlugIn is DxfExport);
            Assert.Equal(SubMenuCategories.Output2DFormatsRoot, entry.SubCategory);
            Application.DocManager.NewDocument();
            IView view = Application.ActiveView;
            BaseObject owner = Draw(view, new V2DLine(new Line2(0, 0, 100, 50), new LineProperties()),
                new V2DPolygon(Square(10), new FillProperties(FillStyle.Solid, Color.Red), new LineProperties()));
            string file = Path.Combine(_folder, "plan");

            Answer(file);
            entry.EventHandler(view, null);

            AcadDocument dxf = new AcadApplication().Documents.Open(file + ".dxf", true, string.Empty);
            List<IAcadEntity> entities = dxf.ModelSpace.Cast<IAcadEntity>().ToList();
            IAcadLine line = entities.OfType<IAcadLine>().Single();
            Assert.Equal(new[] { 100.0, 50.0, 0.0 }, (double[])line.EndPoint);
            Assert.Equal(owner.Foil.NameExtended, line.Layer);
            IAcadPolyline outline = entities.OfType<IAcadPolyline>().Single(p => ((IAcadEntity)p).Visible);
            Assert.True(outline.Closed);
            Assert.Equal(15, ((double[])outline.Coordinates).Length);
            IAcadHatch hatch = entities.OfType<IAcadHatch>().Single();
            Assert.Equal("SOLID", hatch.PatternName);
            Assert.Equal(1, hatch.NumberOfLoops);
            Assert.Equal(255, hatch.TrueColor.Red);
        }

        [Fact]
        public void ExportWritesVisibleObjectsOfSelectedFoilsAsDxfOnly()
        {
            Application.DocManager.NewDocument();
            IView view = Application.ActiveView;
            var hidden = new V2DLine(new Line2(0, 0, 1, 1), new LineProperties()) { Visible = false };
            BaseObject owner = Draw(view, new V2DLine(new Line2(0, 0, 5, 0), new LineProperties()), hidden);
            var data = new AcadExportData((ViewMan2D)view.ViewMap.ViewMan);
            data.Initialize();
            Assert.Equal(2, data.SelectedEntityCount);

            string file = Path.Combine(_folder, "a.dxf");
            Assert.True(new AcadDrawingWriter { ExportData = data }.Write(data.SelectedV2DObjects, file));
            Assert.Single(new AcadApplication().Documents.Open(file, true, string.Empty).ModelSpace.Cast<IAcadLine>());

            view.ViewMap.ViewMan.ViewVisibilities.ExcludedFoils.Add(owner.Foil);
            var hiddenFoilData = new AcadExportData((ViewMan2D)view.ViewMap.ViewMan);
            hiddenFoilData.Initialize();
            Assert.Equal(0, hiddenFoilData.SelectedEntityCount);
            Assert.Equal(2, hiddenFoilData.EntityCount);

            data.FileType = AcadFileType.Ac2000_dwg;
            Assert.False(new AcadDrawingWriter { ExportData = data }.Write(data.SelectedV2DObjects, Path.Combine(_folder, "a.dwg")));
        }

        /// <summary>Puts an object with the given 2D objects into the view's active foil, as the view draws it.</summary>
        private static BaseObject Draw(IView view, params V2DObject[] v2dObjects)
        {
            var owner = new BGroup(view.Document);
            view.Document.Insert(owner, view.ActiveFoil);
            foreach (V2DObject v2dObject in v2dObjects)
                v2dObject.Owner = owner;
            ((ViewMan2D)view.ViewMap.ViewMan).ObjectV2DDictionary.Add(new BaseObjectV2DObjectListPair(owner, new V2DObjectCollList(v2dObjects)));
            return owner;
        }

        private static Poly2Ex Square(double size)
        {
            var poly = new Poly2Ex();
            poly.Contours.Add(new Poly2(new[] { new Vector2(0, 0), new Vector2(size, 0), new Vector2(size, size), new Vector2(0, size) }) { Closed = true });
            return poly;
        }

        /// <summary>Answers the export dialog with OK and the file dialog with the file name.</summary>
        private static void Answer(string fileName)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog is AcadExportDialog)
                {
                    dialog.DialogResult = DialogResult.OK;
                }
                else if (dialog != null)
                {
                    // The file dialog: its editable file name box and its Save button.
                    timer.Stop();
                    Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
                    Descendants(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
            };
            timer.Start();
        }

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
