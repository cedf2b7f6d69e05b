/*
 * Tests the solids plug-in, which refuses to load under the program's own host id. The recorded
 * load error is checked first. InitializeBehindHostCheck then sets Application.AppGuid to the
 * plug-in's host id, initialises the plug-in and restores the id, which registers the plug-in's
 * tool category in the window. Tests start tools and how-tools as the host would, through
 * ToolClickHandler with a tool's id, and feed them points with HandPoint. They then inspect the
 * solids on the active foil by their CSG tree and bounds. Properties dialogs are answered through
 * Dialogs.Answer, with TypeBounds driving the bounds dialog inside them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CySolid.Csg;
using Brivelin.PlugIns.SolidConstruction.Solids;
using Brivelin.PlugIns.SolidConstruction.Tools;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolidConstruction.Tests
{
    /// <summary>
    /// Ties the "Program" collection to one ProgramFixture shared by its test classes; xUnit runs
    /// the tests of one collection one after another.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>The solids plug-in, from the program's fixture (behind the licence check).</summary>
    [Collection("Program")]
    public class SolidConstructionTests
    {
        /// <summary>
        /// The host id the plug-in asks for; it is set on the application only while the plug-in
        /// initialises.
        /// </summary>
        private static readonly Guid SolidHostGuid = new Guid("{E0F331B8-49D4-40a5-9260-C1D813E82CE9}");

        private readonly ProgramFixture program;

        public SolidConstructionTests(ProgramFixture fixture)
        {
            program = fixture;
            // The window must exist before tools are found in it or started.
            program.EnsureWindow();
        }

        [Fact]
        public void RefusesTheProgramsHostAndRegistersItsToolsUnderItsOwn()
        {
            // Loading under the program's id failed: the plug-in is missing from the loaded list,
            // and its error carries the type's full name as source.
            Assert.DoesNotContain(Application.PlugIns, p => p is SolidConstruction);
            Assert.Contains(Application.PlugInLoadErrors, e => e.Source == typeof(SolidConstruction).FullName);

            CategoryToolsData category = InitializeBehindHostCheck();

            // The category holds exactly these tools, in this order, compared by resource guid.
            Assert.Equal(new[] { "ToolSolid", "ToolSolidExtrusion", "ToolSolidRotation", "ToolSolidSweep", "ToolSubtract" }.Select(ResourceHelper.GetGuid), category.CategoryTools.Select(t => t.ToolID));
            // The first tool carries seven sub or how tools.
            Assert.Equal(7, category.CategoryTools[0].SubOrHowTools.Count);
            // The edit tools the plug-in adds must be registered with the window.
            foreach (string tool in new[] { "EditObjectsMerge", "EditObjectsSeparate", "EditObjectsDissolve", "EditObjectsUnion", "EditObjectsIntersection", "EditObjectsDifference", "EditObjectsSplit" })
            {
                Assert.NotNull(program.Window.FindToolByID(ResourceHelper.GetGuid(tool).ToString()));
            }
            // Exactly one set of base properties is registered for the box primitive of the solid
            // type.
            Assert.IsType<SolidConstructionProperties>(Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)PrimitiveType.Box).Single());
        }

        [Fact]
        public void PlaceToolInsertsABoxStandingOnThePoint()
        {
            Document document = NewDocumentBehindHostCheck();

            // Uses the tool's place entry, which puts a solid at a single clicked point.
            BaseSolidConstruction box = PlaceSolid(document, "ToolSolidBox", 2, 3);

            IBounds bounds = Bounds(box);
            // A unit box centred on (2,3) in plan and standing on z 0: x 1.5 to 2.5, y 2.5 to 3.5,
            // z 0 to 1. Rounding to six places removes floating-point noise.
            Assert.Equal(new[] { 1.5, 2.5, 0.0, 2.5, 3.5, 1.0 }, new[] { bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMin.z, bounds.BoxMax.x, bounds.BoxMax.y, bounds.BoxMax.z }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void SubtractionPlaceToolInsertsASubtractionBox()
        {
            Document document = NewDocumentBehindHostCheck();

            // The subtraction place tool leaves a single element, a subtraction, on the foil.
            Assert.IsType<BaseSolidSubtraction>(Assert.Single(PlaceElements(document, "ToolSubtractBox", 4, 4)));
        }

        [Fact]
        public void UnionJoinsTwoPickedSolidsAndSeparateSplitsThemAgain()
        {
            Document document = NewDocumentBehindHostCheck();
            PlaceSolid(document, "ToolSolidBox", 0, 0);
            // The box at the origin spans x -0.5 to 0.5; the cylinder placed at 0.5 overlaps it.
            PlaceSolid(document, "ToolSolidCylinder", 0.5, 0);

            ClickEditTool("EditObjectsUnion");
            // The picks at -0.4 and 0.9 each hit only one of the two solids, the box first and
            // then the cylinder.
            program.HandPoint(-0.4, 0);
            program.HandPoint(0.9, 0);

            BaseSolidConstruction union = Assert.IsType<BaseSolidConstruction>(Assert.Single(Solids(document)));
            CsgNodeOperation root = Assert.IsType<CsgNodeOperation>(union.SolidProps.SolidTree.Root);
            Assert.Equal(BooleanOperation.Union, root.Operation);
            // The union's leaves keep the pick order: box, then cylinder.
            Assert.Equal(new[] { typeof(CsgNodeBox), typeof(CsgNodeCylinder) }, root.Leaves.Select(l => l.GetType()));
            IBounds bounds = Bounds(union);
            // The union runs from the box's left side at -0.5 to the cylinder's right side at 1.0.
            Assert.Equal(new[] { -0.5, 1.0 }, new[] { bounds.BoxMin.x, bounds.BoxMax.x }.Select(v => Math.Round(v, 6)));

            ClickEditTool("EditObjectsSeparate");
            // Picks the union at the origin to split it back into its parts.
            program.HandPoint(0, 0);
            // A click beside the parts afterwards separates nothing again.
            program.HandPoint(5, 5);

            // Separated again, the parts' left sides are -0.5 for the box and 0 for the cylinder.
            Assert.Equal(new[] { -0.5, 0.0 }, Solids(document).Select(s => Math.Round(Bounds(s).BoxMin.x, 6)).OrderBy(x => x));
        }

        [Fact]
        public void APolygonOfTwoPointsMakesNoExtrusion()
        {
            Document document = NewDocumentBehindHostCheck();
            // As in the box test, the first click at (5,5) is not a corner. Only (0,0) and the
            // double-click at (2,0) shape the polygon, giving two points.
            StartHowTool("ToolSolidExtrusion", "ToolSolidHowPolygon");
            program.HandPoint(5, 5);
            program.HandPoint(0, 0);
            ((ViewMap)Application.ActiveView.ViewMap).HandDoubleClick(new Vector3(2, 0, 0));

            Assert.Empty(Solids(document));
        }

        [Fact]
        public void EditPropertiesOnAUnionShowsItsOperationPageLaidOutAndOkTakesTheChosenOperationAndTypedBounds()
        {
            Document document = NewDocumentBehindHostCheck();
            PlaceSolid(document, "ToolSolidBox", 0, 0);
            PlaceSolid(document, "ToolSolidCylinder", 0.5, 0);
            ClickEditTool("EditObjectsUnion");
            program.HandPoint(-0.4, 0);
            program.HandPoint(0.9, 0);
            BaseSolidConstruction solid = Assert.Single(Solids(document));
            // Reads the solid's bounds again on every call, so it reflects each dialog's edits to
            // the same solid.
            Func<double[]> extent = () => new[] { Bounds(solid).BoxMin.x, Bounds(solid).BoxMax.x }.Select(v => Math.Round(v, 6)).ToArray();

            program.Click("Select");
            // Selects the union with a click at the origin so that Edit Properties opens its
            // dialog.
            program.HandPoint(0, 0);
            // The box's bounds moved 1 m along X (it was -0.5 to 0.5): the box moves; a width typed for the union
            // and cancelled changes nothing. Then the union's width typed twice the old: its solid is twice as wide.
            var faults = new System.Collections.Generic.List<string>();
            // TypeBounds runs inside the properties dialog's callback, so its bounds dialogs open
            // while that dialog is shown; the layout faults of the box's bounds dialog are kept.
            Assert.Single(Dialogs.Answer(() => program.Click("EditProperties"), form =>
            {
                faults.AddRange(TypeBounds<SolidBoxPropertiesPage>(form, "numX", 0.5m, DialogResult.OK));
                TypeBounds<BooleanOperationPropertiesPage>(form, "numWidth", 9, DialogResult.Cancel);
                return DialogResult.OK;
            }));
            // The box now spans 0.5 to 1.5 and the cylinder 0 to 1, so the union spans 0 to 1.5;
            // the cancelled width of 9 had no effect.
            Assert.Equal(new[] { 0.0, 1.5 }, extent());
            Dialogs.Answer(() => program.Click("EditProperties"), form =>
            {
                TypeBounds<BooleanOperationPropertiesPage>(form, "numWidth", 3, DialogResult.OK);
                return DialogResult.OK;
            });
            // A width of 3, twice the old 1.5, makes the union span 0 to 3.
            Assert.Equal(new[] { 0.0, 3.0 }, extent());

            Assert.Single(Dialogs.Answer(() => program.Click("EditProperties"), form =>
            {
                // The tab whose first control is the operation page.
                TabPage tab = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single(t => t.Controls[0] is BooleanOperationPropertiesPage);
                faults.AddRange(Dialogs.LayoutFaults(form));
                var operation = Dialogs.Get<ComboBox>(tab, "cboOperation");
                // The operation box shows the current operation's name as its text.
                Assert.Equal(BooleanOperation.Union.ToString(), operation.Text);
                operation.SelectedItem = BooleanOperation.Intersection.ToString();
                return DialogResult.OK;
            }));
            // Neither the box's bounds dialog nor the union's properties dialog may report layout
            // faults.
            Assert.Empty(faults);
            Assert.Equal(BooleanOperation.Intersection, ((CsgNodeOperation)solid.SolidProps.SolidTree.Root).Operation);
        }

        [Fact]
        public void SplitFromTheContextMenuCutsTheSelectedSolidAtTheDrawnLine()
        {
            Document document = NewDocumentBehindHostCheck();
            BaseSolidConstruction box = PlaceSolid(document, "ToolSolidBox", 0, 0);
            // The box is selected so that the split started from the context menu acts on it.
            document.SelectedObjects.Add(box);

            // The split is started with the context-menu id rather than its own tool id.
            EditTool("EditObjectsSplit").ToolClickHandler(Application.ActiveView, ViewMapGeo.EditToolContextMenuID);
            // The line at x 0.2 from y -1 to 1 crosses the box spanning -0.5 to 0.5, leaving
            // widths of 0.7 and 0.3.
            program.HandPoint(0.2, -1);
            program.HandPoint(0.2, 1);

            Assert.Equal(new[] { 0.3, 0.7 }, Solids(document).Select(s => Math.Round(Bounds(s).BoxMax.x - Bounds(s).BoxMin.x, 6)).OrderBy(w => w));
        }

        [Fact]
        public void PropertiesOfAUnionGetAPagePerNodeOfItsTree()
        {
            var props = new SolidConstructionProperties(PrimitiveType.Box);
            var root = new CsgNodeOperation(BooleanOperation.Union);
            root.Add(new CsgNodeBox(1, 1, 1));
            root.Add(new CsgNodeSphere(1));
            // A union root with two leaves, a box and a sphere.
            props.SolidTree.Root = root;
            // The plug-in is initialised before its pages are added to the dialog.
            InitializeBehindHostCheck();

            using (var dialog = new CyPageDialog())
            {
                props.AddDialogPages(new AddDialogPagesEventArgs(dialog));
                var pages = dialog.PageContainer.PageNodes.Cast<CyPageNode>().ToList();
                // The top level holds the solid page and one operation page for the root; below
                // that page sits one page per leaf, in leaf order.
                Assert.Equal(new[] { typeof(SolidConstructionPropertiesPage), typeof(BooleanOperationPropertiesPage) }, pages.Select(p => p.GetType()));
                Assert.Equal(new[] { typeof(SolidBoxPropertiesPage), typeof(SolidSpherePropertiesPage) }, pages[1].PageNodes.Cast<CyPageNode>().Select(p => p.GetType()));
            }
        }

        [Fact]
        public void SeparationRefusesASolidThatIsNotComposite()
        {
            Document document = NewDocumentBehindHostCheck();
            BaseSolidConstruction box = PlaceSolid(document, "ToolSolidBox", 0, 0);

            // A plain box is neither separated nor dissolved: both calls return false, and the
            // same box stays alone in the document.
            Assert.False(SeparateTool.DoSeparation(box));
            Assert.False(SeparateTool.DoDissolving(box));
            Assert.Same(box, Assert.Single(Solids(document)));
        }

        [Fact]
        public void ABoxIsDrawnByRectangleOnTheChosenWorkingPlane()
        {
            Document document = NewDocumentBehindHostCheck();
            // Passing the same key twice selects the tool's first how-tool.
            StartHowTool("ToolSolidBox", "ToolSolidBox");
            program.HandPoint(5, 5);
            program.HandPoint(0, 0);
            // (0,0) and (2,1) are opposite corners, giving a box of x 0 to 2 and y 0 to 1 standing
            // on z 0; its top is not checked.
            program.HandPoint(2, 1);

            IBounds bounds = Bounds(Assert.Single(Solids(document)));
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 2.0, 1.0 }, new[] { bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMin.z, bounds.BoxMax.x, bounds.BoxMax.y }.Select(v => Math.Round(v, 6)));

            // A cone likewise: its base fills the square drawn, its tip 1 m (its height) above it.
            StartHowTool("ToolSolidCone", "ToolSolidCone");
            program.HandPoint(5, 5);
            program.HandPoint(3, 0);
            program.HandPoint(5, 2);
            bounds = Bounds(Solids(document)[1]);
            // The square from (3,0) to (5,2) with the cone's height of 1 gives z 0 to 1.
            Assert.Equal(new[] { 3.0, 0.0, 0.0, 5.0, 2.0, 1.0 }, new[] { bounds.BoxMin.x, bounds.BoxMin.y, bounds.BoxMin.z, bounds.BoxMax.x, bounds.BoxMax.y, bounds.BoxMax.z }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void ADrawnPolygonIsExtrudedRotatedAndSwept()
        {
            Document document = NewDocumentBehindHostCheck();
            // The 2D graphics plug-in's polygon tool draws the triangle (1,0), (2,0), (2,1),
            // closed by clicking its first point again.
            program.Click(Brivelin.PlugIns.Graphics2D.ResourceHelper.GetGuid("PolygonHow1").ToString());
            foreach (var p in new[] { new[] { 1.0, 0 }, new[] { 2.0, 0 }, new[] { 2.0, 1 }, new[] { 1.0, 0 } })
            {
                program.HandPoint(p[0], p[1]);
            }

            StartHowTool("ToolSolidExtrusion", "ToolSolidHowChoosePoly");
            // Each tool picks the triangle by the point (1.5,0) on its bottom edge.
            program.HandPoint(1.5, 0);
            StartHowTool("ToolSolidRotation", "ToolSolidHowRotation");
            program.HandPoint(1.5, 0);
            // The rotation axis runs from (0,1) to (0,-1), along y.
            program.HandPoint(0, 1);
            program.HandPoint(0, -1);
            StartHowTool("ToolSolidSweep", "ToolSolidHowChoosePath");
            program.HandPoint(1.5, 0);

            Assert.Equal(new[] { typeof(CsgNodeExtrusion), typeof(CsgNodeRotation), typeof(CsgNodeSweep) }, Solids(document).Select(s => s.SolidProps.SolidTree.Root.GetType()));
            // The extrusion spans the triangle's x range, 1 to 2.
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { Bounds(Solids(document)[0]).BoxMin.x, Bounds(Solids(document)[0]).BoxMax.x }.Select(v => Math.Round(v, 6)));
            // The rotation solid turns the triangle (1 to 2 m from the axis, on its left) round the axis, along it where
            // the triangle lies, standing on the plane.
            IBounds rotation = Bounds(Solids(document)[1]);
            // The triangle's far side lies 2 from the axis, so the turned solid spans x -2 to 2.
            Assert.Equal(new[] { -2.0, 0.0, 0.0, 2.0, 1.0, 4.0 }, new[] { rotation.BoxMin.x, rotation.BoxMin.y, rotation.BoxMin.z, rotation.BoxMax.x, rotation.BoxMax.y, rotation.BoxMax.z }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void ADrawnSweepPathCompletedByEnterMakesItsSolidOnceFinishingAddsNone()
        {
            Document document = NewDocumentBehindHostCheck();
            // After the first click, the path runs (0,0), (2,0), (2,2).
            StartHowTool("ToolSolidSweep", "ToolSolidHowSweepPolyline");
            program.HandPoint(5, 5);
            program.HandPoint(0, 0);
            program.HandPoint(2, 0);
            program.HandPoint(2, 2);
            ((ViewMap)Application.ActiveView.ViewMap).HandKey(Keys.Enter);
            Assert.Single(Solids(document));
            ((ViewMap)Application.ActiveView.ViewMap).HandDoubleClick(new Vector3(2, 2, 0));

            Assert.IsType<CsgNodeSweep>(Assert.Single(Solids(document)).SolidProps.SolidTree.Root);
        }

        [Fact]
        public void ARotationAxisDrawnBeforeAProfileMakesNoSolid()
        {
            Document document = NewDocumentBehindHostCheck();
            StartHowTool("ToolSolidRotation", "ToolSolidHowRotation");
            ((ViewMap)Application.ActiveView.ViewMap).HandKey(Keys.Escape);
            program.HandPoint(0, 1);
            program.HandPoint(0, -1);

            Assert.Empty(Solids(document));
        }

        [Fact]
        public void ASubtractionPlaneIsPlacedOnTheChosenPlane()
        {
            Document document = NewDocumentBehindHostCheck();
            StartHowTool("ToolSubtractPlane", "ToolSubtractHowChoose");
            program.HandPoint(1, 1);

            // The subtraction is counted among all constructional elements on the foil, not only
            // among solids.
            Assert.IsType<BaseSolidSubtraction>(Assert.Single(Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BConstructionalElement>()));
        }

        /// <summary>Clicks the tab of the page and its bounds button; the bounds dialog answered with the editor typed and OK or Cancel clicked; its layout faults.</summary>
        private static System.Collections.Generic.List<string> TypeBounds<TPage>(Form form, string editor, decimal value, DialogResult answer)
        {
            TabControl tabs = form.Controls.OfType<TabControl>().Single();
            // Selects the tab whose first control is the requested page type.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Controls[0] is TPage);
            var faults = new System.Collections.Generic.List<string>();
            // The page's only bounds selector is found inside the first child of the page;
            // clicking it opens the bounds dialog.
            Dialogs.Answer(tabs.SelectedTab.Controls[0].Controls[0].Controls.OfType<Brivelin.CyGUI.Controls.BoundsSelector>().Single().PerformClick, dialog =>
            {
                faults.AddRange(Dialogs.LayoutFaults(dialog));
                Dialogs.Get<NumericUpDown>(dialog, editor).Value = value;
                ((Button)(answer == DialogResult.OK ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
                return answer;
            });
            return faults;
        }

        /// <summary>Starts a how-tool of a tool of the category as the host does (with the tool's id).</summary>
        private void StartHowTool(string toolKey, string howToolKey)
        {
            Guid toolId = ResourceHelper.GetGuid(toolKey);
            // Searches both the category's tools and their sub or how tools, so a primitive such
            // as the box is found below its parent tool.
            ToolsData tool = Category.CategoryTools.SelectMany(t => new[] { t }.Concat(t.SubOrHowTools)).First(t => t.ToolID == toolId);
            ToolsData howTool = howToolKey == toolKey ? tool.SubOrHowTools.First() : tool.SubOrHowTools.First(t => t.ToolID == ResourceHelper.GetGuid(howToolKey));
            // The how-tool is started with its parent tool's id, not its own.
            howTool.ToolClickHandler(Application.ActiveView, toolId);
        }

        /// <summary>Places a solid by the "place" entry of the primitive's tool, as the host starts a how-tool (with its tool's id).</summary>
        private BaseSolidConstruction PlaceSolid(Document document, string primitiveTool, double x, double y)
        {
            // Takes the last constructional element on the foil, which must be a solid.
            return Assert.IsType<BaseSolidConstruction>(PlaceElements(document, primitiveTool, x, y).Last());
        }

        private System.Collections.Generic.List<BConstructionalElement> PlaceElements(Document document, string primitiveTool, double x, double y)
        {
            Guid toolId = ResourceHelper.GetGuid(primitiveTool);
            ToolsData tool = Category.CategoryTools.SelectMany(t => new[] { t }.Concat(t.SubOrHowTools)).First(t => t.ToolID == toolId);
            // The last how-tool is the place entry.
            tool.SubOrHowTools.Last().ToolClickHandler(Application.ActiveView, toolId);
            program.HandPoint(x, y);
            // Returns every constructional element on the active foil, not only the new one.
            return Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BConstructionalElement>().ToList();
        }

        private static System.Collections.Generic.List<BaseSolidConstruction> Solids(Document document)
        {
            return Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BaseSolidConstruction>().ToList();
        }

        private static IBounds Bounds(BConstructionalElement element)
        {
            return (IBounds)element.Solids.GetBounds();
        }

        /// <summary>Starts a registered edit tool as the modify toolbar does (with the tool's own id).</summary>
        private void ClickEditTool(string key)
        {
            // Edit tools are started with their own id.
            EditTool(key).ToolClickHandler(Application.ActiveView, ResourceHelper.GetGuid(key));
        }

        private ToolsData EditTool(string key)
        {
            Guid id = ResourceHelper.GetGuid(key);
            // First throws when the key's tool is not registered with the application.
            return Application.EditTools.First(t => t.ToolID == id);
        }

        private Document NewDocumentBehindHostCheck()
        {
            InitializeBehindHostCheck();
            return program.NewDocument();
        }

        private CategoryToolsData Category
        {
            get
            {
                // m_categories is a non-public field of the window, read by reflection as a
                // dictionary.
                var categories = (System.Collections.IDictionary)ProgramFixture.Field(program.Window, "m_categories");
                // Null until the plug-in has been initialised behind the host check.
                return categories.Values.OfType<CategoryToolsData>().SingleOrDefault(c => c.CategoryPlugIn is SolidConstruction);
            }
        }

        /// <summary>Initialises the plug-in once with the host it asks for, as loading would.</summary>
        private CategoryToolsData InitializeBehindHostCheck()
        {
            // A category already registered means the plug-in was initialised before, so it is not
            // initialised again.
            if (Category != null)
            {
                return Category;
            }
            Guid programGuid = Application.AppGuid;
            // The program's id is swapped out only for the call, and the finally block restores it
            // even if Initialize throws, so other tests see the program's own id.
            Application.AppGuid = SolidHostGuid;
            try
            {
                new SolidConstruction().Initialize(Application.PlugInHost);
            }
            finally
            {
                Application.AppGuid = programGuid;
            }
            return Category;
        }
    }
}
