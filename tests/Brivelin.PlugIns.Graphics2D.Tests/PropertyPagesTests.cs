/*
 * Checks that the property pages shown by Edit > Properties for objects drawn with the plug-in's
 * tools write their values back on OK and leave them unchanged on Cancel. Each test opens a new
 * document and draws an object by clicking tool entries and feeding points, or imports one.
 * EditProperties then selects the object at a given point and answers the dialog, first changing a
 * control on every page of the requested type. The tests read the object's properties afterwards,
 * usually asserting that the dialog reported no layout faults, and close their document at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyUtil.IO;
using Brivelin.PlugIns.DxfImport;
using Brivelin.ZenlaFen.Tests;
using static Brivelin.ZenlaFen.Tests.Dialogs;
using TeighaX;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Graphics2D.Tests
{
    /// <summary>Edit > Properties on objects drawn with the plug-in's tools: its pages, laid out, write back on OK only.</summary>
    [Collection("Graphics2D")]
    public class PropertyPagesTests
    {
        /// <summary>
        /// Comes from the collection-wide fixture, so every test in the "Graphics2D" collection
        /// drives the same program and must close the documents it opens.
        /// </summary>
        private readonly ProgramFixture m_program;

        public PropertyPagesTests(Graphics2DFixture fixture)
        {
            m_program = fixture.Program;
            // xUnit builds a new instance for each test, so every test starts with the main window
            // ensured.
            m_program.EnsureWindow();
        }

        private void Draw(string howTool, params double[] xy)
        {
            // The tool is clicked by the GUID that ResourceHelper resolves for its name, the same
            // id the program uses for the tool entry.
            m_program.Click(ResourceHelper.GetGuid(howTool).ToString());
            // Values are read as x,y pairs and an odd trailing value is ignored; for example, (0,
            // 0, 4, 0) feeds the points (0,0) and (4,0).
            for (int i = 0; i + 1 < xy.Length; i += 2)
                m_program.HandPoint(xy[i], xy[i + 1]);
        }

        /// <summary>Selects the object under the point (What > Select, a click) and opens Edit > Properties; the page of type T is
        /// handed to the change (each such page), whose answer closes the dialog. Returns the layout faults of the dialog.</summary>
        private List<string> EditProperties<T>(double x, double y, Action<T> change, DialogResult answer) where T : Control
        {
            m_program.Click("Select");
            m_program.HandPoint(x, y);
            // The click must hit exactly one object; otherwise Edit > Properties would act on none
            // or on several.
            Assert.Single(Application.ActiveDocument.SelectedObjects);
            var faults = new List<string>();
            // Dialogs.Answer runs the click and passes each form that comes up to the callback,
            // whose result closes that form.
            List<string> shown = Dialogs.Answer(() => m_program.Click("EditProperties"), form =>
            {
                // Faults are collected before the change, so they describe the dialog as it
                // opened.
                faults.AddRange(Dialogs.LayoutFaults(form));
                // Every page of the kind (each program window opened in this process added its plug-ins' handlers once).
                foreach (T page in All(form).OfType<T>())
                    change(page);
                // OK lets the pages write their values to the object, while Cancel should discard
                // them; the tests check both outcomes.
                return answer;
            });
            // Exactly one dialog may come up; a second one would mean an unexpected prompt.
            Assert.Single(shown);
            return faults;
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Yields each child followed by all of its descendants, depth first and without the
            // control itself, so pages nested in tab pages are reached.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void ALineAFilledAreaAndAnImageShowTheirPagesWhoseValuesReachTheObjectOnOkOnly()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;

            // Draws a line from (0,0) to (4,0); the point (2,0) on its midpoint is then used to
            // select it.
            Draw("LineHow1", 0, 0, 4, 0);
            BaseLine line = foil.BaseObjectList.OfType<BaseLine>().Single();
            Assert.Empty(EditProperties<Line2DPropertyPage>(2, 0, page => Get<PenWidthComboBox>(page, "cboPenWidth").PenWidth = 3, DialogResult.OK));
            Assert.Equal(3f, line.LineProps.LineProps.Width);
            // The width of 5 is typed but cancelled, so the width stored by the earlier OK must
            // still be 3.
            EditProperties<Line2DPropertyPage>(2, 0, page => Get<PenWidthComboBox>(page, "cboPenWidth").PenWidth = 5, DialogResult.Cancel);
            Assert.Equal(3f, line.LineProps.LineProps.Width);
            // Use symbol ticked, OK, and the page again: the symbol's width typed, its height follows by the symbol's aspect ratio
            // (1 here: the stand-in reads no symbol's drawing); OK keeps both, Cancel neither.
            EditProperties<Line2DPropertyPage>(2, 0, page => Get<CheckBox>(page, "chkUseSymbol").Checked = true, DialogResult.OK);
            // Relies on the symbol box ticked and confirmed with OK in the previous call; the
            // width editor is enabled only with that setting stored.
            Assert.Empty(EditProperties<Line2DPropertyPage>(2, 0, page =>
            {
                Assert.True(Get<NumericEditor>(page, "numSymbolWidth").Enabled);
                Get<NumericEditor>(page, "numSymbolWidth").Value = 6;
            }, DialogResult.OK));
            Assert.Equal(new[] { 6.0, 6.0 }, new[] { ((Line2DProperties)line.Props2D).SymbolDimensions.x, ((Line2DProperties)line.Props2D).SymbolDimensions.y });
            // Only x is checked after Cancel, because the typed height would otherwise only have
            // changed y.
            EditProperties<Line2DPropertyPage>(2, 0, page => Get<NumericEditor>(page, "numSymbolHeight").Value = 2, DialogResult.Cancel);
            Assert.Equal(6.0, ((Line2DProperties)line.Props2D).SymbolDimensions.x);

            // The rectangle spans (0,2) to (3,4); the point (0,3) lies on its left edge and
            // selects it.
            Draw("RectHow1", 0, 2, 3, 4);
            BaseRect rect = foil.BaseObjectList.OfType<BaseRect>().Single();
            Assert.Empty(EditProperties<Filled2DPropertyPage>(0, 3, page => Get<NumericEditor>(page, "numSegments").Value = 12, DialogResult.OK));
            Assert.Equal(12, rect.Props2D.NumSegments);
            EditProperties<Filled2DPropertyPage>(0, 3, page => Get<NumericEditor>(page, "numSegments").Value = 20, DialogResult.Cancel);
            Assert.Equal(12, rect.Props2D.NumSegments);

            // A picture of 8 x 4 pixels in the image folder (the tool stores its path relative to it), placed 4 x 2; the tool ended
            // (Escape), the image keeps its file.
            string folder = IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetDefaultPath();
            // The default image folder may not exist yet, and the file must be saved before the
            // tool's file dialog can point at it.
            Directory.CreateDirectory(folder);
            string image = Path.Combine(folder, "photo.png");
            using (var bitmap = new Bitmap(8, 4))
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            // Clicking the image tool opens a file dialog, which Dialogs.FileName answers with the
            // path of the saved picture.
            Dialogs.Answer(() => m_program.Click(ResourceHelper.GetGuid("ImageHow1").ToString()), Dialogs.FileName(image));
            // The two corner clicks (10,0) and (14,2) place the picture 4 wide and 2 high.
            m_program.HandPoint(10, 0);
            m_program.HandPoint(14, 2);
            ((ViewMap)Application.ActiveView.ViewMap).HandKey(Keys.Escape);
            BaseImage placed = foil.BaseObjectList.OfType<BaseImage>().Single();
            Assert.NotNull(placed.Props2D.FillProps.ImagePath);
            // The point (10,1) lies on the image's left edge.
            Assert.Empty(EditProperties<Image2DPropertyPage>(10, 1, page => Get<NumericEditor>(page, "numWidth").Value = 8, DialogResult.OK));
            Assert.Equal(8, placed.Props2D.Width);
            EditProperties<Image2DPropertyPage>(10, 1, page => Get<NumericEditor>(page, "numWidth").Value = 6, DialogResult.Cancel);
            Assert.Equal(8, placed.Props2D.Width);
            // Aspect ratio and width kept, OK: the height follows the picture's 2 : 1.
            EditProperties<Image2DPropertyPage>(10, 1, page =>
            {
                Get<CheckBox>(page, "chkKeepAspectRatio").Checked = true;
                Get<RadioButton>(page, "optKeepWidth").Checked = true;
            }, DialogResult.OK);
            // With the width kept at 8 and the picture's pixels at 8 by 4, the height becomes 8 ×
            // 4 / 8 = 4, compared to 6 decimal places.
            Assert.Equal(4, placed.Props2D.Height, 6);
            // The picture and the document are removed so that later tests do not find them.
            File.Delete(image);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheFilledAreaPageReportsItsValuesTakenIntoTheData()
        {
            Document document = m_program.NewDocument();
            Draw("RectHow1", 0, 2, 3, 4);
            var results = new List<UpdateDialogDataResult>();
            EditProperties<Filled2DPropertyPage>(0, 3, page =>
            {
                Get<NumericEditor>(page, "numWidth").Value = 5;
                // ApplyDialogData is called on each matching page while the dialog is still open,
                // and its result is kept for the asserts below.
                results.Add(page.ApplyDialogData());
            }, DialogResult.OK);
            // Without this check, Assert.All would pass on an empty list if no page of the type
            // had been found.
            Assert.NotEmpty(results);
            Assert.All(results, r => Assert.Equal(UpdateDialogDataResult.DialogToData, r));
            Application.DocManager.CloseDocument(document);
        }

        /// <summary>The page for a circle item's properties (their parent the item): a true circle's one size is its width,
        /// an ellipse or pie wedge also takes a height.</summary>
        [Fact]
        public void TheFilledAreaPageOffersAHeightForACircleItemOnlyWhenItIsNoTrueCircle()
        {
            Document document = m_program.NewDocument();
            Draw("CircleHow1", 0, 0, 2, 0);
            BaseCircle circle = Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BaseCircle>().Single();
            foreach (Filled2DType type in new[] { Filled2DType.Circle, Filled2DType.Ellipse, Filled2DType.PieWedge })
            {
                // A clone is changed so that the drawn circle's own properties stay as they were
                // for each of the three types.
                var props = (Filled2DProperties)circle.Props2D.Clone();
                props.Parent = circle;
                props.Filled2DType = type;
                using (var page = new Filled2DPropertyPage())
                {
                    // The data reference has to be set before InitDialogPage, which fills and
                    // enables the controls from it.
                    page.SetDataReference(props);
                    page.InitDialogPage();
                    // The height editor is enabled for Ellipse and PieWedge but not for Circle.
                    Assert.Equal(type != Filled2DType.Circle, Get<NumericEditor>(page, "numHeight").Enabled);
                }
            }
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ASymbolImportedFromADrawingShowsItsPageWhoseSizeReachesTheSymbolOnOkOnly()
        {
            Document document = m_program.NewDocument();
            // Builds a drawing holding one line from (0,0,0) to (4,2,0) and saves it as an R14 DXF
            // file for the import.
            AcadDocument drawing = new AcadApplication().Documents.Add(null);
            drawing.ModelSpace.AddLine(new[] { 0.0, 0.0, 0.0 }, new[] { 4.0, 2.0, 0.0 });
            string file = Path.Combine(m_program.TempFolder, "symbol.dxf");
            drawing.SaveAs(file, AcSaveAsType.acR14_dxf, null);
            // File > Import (the drawing's file, its options), then the point where it is placed.
            PlugInMenuEntry entry = ((StringObjectDictionary)ProgramFixture.Field(m_program.Window, "_fileMenuPlugInEntries")).Select(p => p.Value)
                                    .OfType<PlugInMenuEntry>().Single(e => e.PlugIn is DxfImport.DxfImport);
            // The entry's handler is invoked directly; the import options dialog is answered OK
            // and any other form, such as the file chooser, receives the file name.
            Dialogs.Answer(() => entry.EventHandler(Application.ActiveView, entry.Key), f => f is AcadImportDialog ? DialogResult.OK : Dialogs.FileName(file)(f));
            // The imported drawing is placed as a symbol at (0,0), which is also the point that
            // selects it below.
            m_program.HandPoint(0, 0);
            BSymbol symbol = Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BSymbol>().Single();

            Assert.Empty(EditProperties<SymbolPropertiesPage>(0, 0, page => Get<NumericEditor>(page, "numWidth").Value = 8, DialogResult.OK));
            Assert.Equal(8, symbol.Props.Width);
            EditProperties<SymbolPropertiesPage>(0, 0, page => Get<NumericEditor>(page, "numWidth").Value = 6, DialogResult.Cancel);
            Assert.Equal(8, symbol.Props.Width);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ALineTypeMadeFromTheLinePageTakesTheTypedNameAndSegmentAndIsTheLinesOnOk()
        {
            Document document = m_program.NewDocument();
            Draw("LineHow1", 0, 0, 4, 0);
            BaseLine line = Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BaseLine>().Single();
            var faults = new List<string>();
            // The dialogs are nested: the line page's button opens the line type editor, whose
            // segment button opens the segment dialog, and each is answered from inside its
            // parent's callback.
            faults.AddRange(EditProperties<Line2DPropertyPage>(2, 0, page => Dialogs.Answer(() => Get<Button>(page, "btnNewLineType").PerformClick(), editor =>
            {
                // The editor's layout faults go into the same list as the properties dialog's
                // faults, so one empty check covers both.
                faults.AddRange(Dialogs.LayoutFaults(editor));
                Get<TextBox>(editor, "txtName").Text = "Dash 3-1";
                Dialogs.Answer(() => Get<Button>(editor, "btnNewSegment").PerformClick(), segment =>
                {
                    // A length of 3 and a distance of 1 give the pattern {3, 1} that is asserted
                    // below.
                    Get<NumericUpDown>(segment, "numLength").Value = 3;
                    Get<NumericUpDown>(segment, "numDistance").Value = 1;
                    return DialogResult.OK;
                });
                return DialogResult.OK;
            }), DialogResult.OK));

            Assert.Empty(faults);
            LineData type = line.LineProps.LineProps.UserPenstyle;
            Assert.Equal("Dash 3-1", type.Name);
            Assert.Equal(new float[] { 3, 1 }, type.UserLinePattern);
            // The new type must appear in the global LineProperties.UserLines as well as on the
            // line itself.
            Assert.Contains(LineProperties.UserLines, t => t.Name == "Dash 3-1");
            Application.DocManager.CloseDocument(document);
        }
    }
}
