/*
 * Tests the roof-construction extension plug-in on roofs drawn in a fresh document for every test.
 * Start clicks the roof category and then every tool on the path to a named entry, which PathTo
 * finds by a depth-first search. Answer arms a timer that finds and answers the next modal dialog,
 * Click sends a model point to the active view, and Objects gathers the document's objects of one
 * type. InsertRoof draws a rectangular roof over (x1,0)-(x2,5) through another plug-in's category,
 * so most tests work on a four-surface roof and inspect its sections, creases and their children.
 * Dispose aborts any running tool before it closes the document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.ZenlaFen.Tests;
using DortaRo.Common.Tools.Roof;
using DortaRo.Elements.BarElements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.RoofConsEx.Tests
{
    [Collection("Program")]
    public class RoofConsExTests : IDisposable
    {
        /// <summary>
        /// The ID of the roof category in the window's category table. PathTo looks the category up
        /// by it, and Start clicks it first.
        /// </summary>
        private static readonly Guid RoofCategory = new Guid("{3f85afbc-7ff9-45c3-8b01-71a14d08c6e4}");
        /// <summary>
        /// The timber-work button's tool ID, kept in the string form that the window's Click and
        /// Tool take.
        /// </summary>
        private static readonly string TimberWorkButton = new Guid("{340149C9-C5EE-44FC-842E-303269F27F31}").ToString();
        private readonly ProgramFixture m_program;
        private readonly Document _document;

        public RoofConsExTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            _document = m_program.NewDocument();
        }

        public void Dispose()
        {
            _document.ToolStack.AbortAllTools();
            Application.DocManager.CloseDocument(_document);
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsToolsTypesAndTimberButton()
        {
            Assert.Contains(Application.PlugIns, p => p is RoofConsEx);
            Assert.DoesNotContain(Application.PlugInLoadErrors, e => e.Source.Contains("RoofConsEx"));
            // Each entry name must be found somewhere below the roof category.
            Assert.All(new[] { "strInsertConflateRoofs", "strInsertRoofVerges", "strInsertRoofHole", "strHowRoofCircFloor", "strInsertBattens", "strInsertHallPur", "strInsertBarElements", "strEditElements" },
                name => Assert.NotNull(PathTo(name)));
            // The last tool on the bar-element path offers exactly these three sub-tools, in this
            // order.
            Assert.Equal(new[] { "howBarEle2P", "howBarElePlane2P", "howRafterPlumb" }, PathTo("strInsertBarElements").Last().SubOrHowTools.Select(t => t.ToolName));
            Assert.NotNull(m_program.Tool(TimberWorkButton));
            Assert.Contains(Application.BaseObjectTypes, t => t.ObjectType == typeof(BarBaseElement));
            // BeamRafter is listed under the name strBeamRafter in the strCategoryRoofStructure
            // subtraction category.
            Assert.Equal("strBeamRafter", AECManager.SubtractionElements.FindCategoryByName("strCategoryRoofStructure", false).BaseObjectTypes[typeof(BeamRafter)]);
        }

        [Fact]
        public void TimberWorkButtonHidesTheRoofStructureAndShowsItAgain()
        {
            var visibilities = Application.ActiveView.ViewMap.ViewMan.ViewVisibilities;

            // The first click hides the roof structure. Subset allows more hidden types than the
            // ones listed.
            m_program.Click(TimberWorkButton);
            Assert.Subset(new HashSet<Type>(visibilities.ExcludedBaseObjectTypes), new HashSet<Type> { typeof(BarBaseElement), typeof(BeamRafter), typeof(BeamPurlin),
                typeof(BeamAngleValley), typeof(BeamValleyBoard), typeof(BeamTiePiece), typeof(BeamTrimmerJoint), typeof(BeamCouplingPurlin), typeof(BaseBeamArea),
                typeof(BeamCouplingPurlinArea), typeof(BeamBattens) });
            // The roof shape is hidden only in part: of its three sub-type flags, only the second
            // is set.
            Assert.Equal(new[] { false, true, false }, visibilities.ExcludedSubTypes.Single(s => s.BaseObjectType == typeof(BaseRoofShape)).Flags);

            // A second click takes the same types out of the exclusions again.
            m_program.Click(TimberWorkButton);
            Assert.DoesNotContain(typeof(BeamBattens), visibilities.ExcludedBaseObjectTypes);
            Assert.DoesNotContain(visibilities.ExcludedSubTypes, s => s.BaseObjectType == typeof(BaseRoofShape));
        }

        [Fact]
        public void CircularRoofIsBuiltAroundTheCentreWithTheDialogsRadiusAndSegments()
        {
            Start("strHowRoofCircFloor");
            Answer(DialogResult.OK, dialog =>
            {
                var form = (DortaRo.Elements.RoofEdit.RoofCircFloorForm)dialog;
                // The dialog opens with a radius of 5, and the segment count is set to 8.
                Assert.Equal(5m, form.numRadius.Value);
                form.numSegments.Value = 8;
            });

            // The first click is the centre. The second, (13,14), lies sqrt(3² + 4²) = 5 away from
            // it, which matches the radius.
            Click(new Vector3(10, 10, 0));
            Click(new Vector3(13, 14, 0));

            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            List<Vector3> corners = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1).ToList();
            Assert.Equal(8, corners.Count);
            Assert.All(corners, p => Assert.Equal(5.0, Math.Sqrt((p.x - 10) * (p.x - 10) + (p.y - 10) * (p.y - 10)), 6));
            // The first section's corner is the clicked point itself, so the ring starts at that
            // point.
            Assert.Equal(13.0, corners[0].x, 6);
            Assert.Equal(14.0, corners[0].y, 6);
            // One surface a section, each a triangle up to the apex over the centre.
            List<BaseRoofSurface> surfaces = roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
            Assert.Equal(8, surfaces.Count);
            Assert.All(surfaces, s => Assert.Equal(3, s.RoofSurface.PointCount));
            // Every triangle has a corner over the centre (10,10): the apex.
            Assert.All(surfaces, s => Assert.Contains(s.RoofSurface.Points, p => Math.Abs(p.x - 10) < 1e-6 && Math.Abs(p.y - 10) < 1e-6));
        }

        [Fact]
        public void TwoPickedRoofsAreConflatedIntoOneMergeGroup()
        {
            // Two roofs that meet along x = 6.
            BaseRoofShape left = InsertRoof(0, 6);
            BaseRoofShape right = InsertRoof(6, 10);
            Start("strhowConflateRoofs");

            // One point inside each roof picks both.
            Click(new Vector3(3, 2, 0));
            Click(new Vector3(8, 2, 0));

            BaseRoofMergeGroup group = Objects<BaseRoofMergeGroup>().Single();
            Assert.Equal(2, group.FindChildren(typeof(BaseRoofShape), false).Count);
            // The original roofs are no longer listed among the document's roof shapes.
            Assert.DoesNotContain(left, Objects<BaseRoofShape>());
            Assert.DoesNotContain(right, Objects<BaseRoofShape>());
        }

        [Fact]
        public void RectangularHoleIsCutIntoThePickedRoofSurfacesRoof()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            Start("strHowRoofHoleRect");

            // The first click picks a surface. The next two are opposite corners of the hole.
            Click(new Vector3(2, 2, 0));
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(2.5, 3, 0));

            RoofOpening opening = roof.FindChildren(typeof(RoofOpening), false).Cast<RoofOpening>().Single();
            // The outline runs counter-clockwise from the first corner, and coordinates are
            // formatted invariantly so that 2.5 keeps its dot.
            Assert.Equal(new[] { "1,1", "2.5,1", "2.5,3", "1,3" }, opening.Outline.Points.Select(p => p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void HallPurlinsTickedInTheDialogGoToThePickedSurfacesCreaseOnly()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            Start("strHallPurSingleSurfaces");
            // The dialog is answered after Start, because the timer keeps polling until it
            // appears.
            AnswerHallPurlins();

            // (3,0.5) lies on the south surface, the one whose eaves run along y = 0.
            Click(new Vector3(3, 0.5, 0));

            List<BaseRoofCrease> creases = roof.FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>().ToList();
            // Only the picked crease asks for hall purlins. Its section's reference edge starting
            // at y = 0 shows that it belongs to the south surface.
            BaseRoofCrease picked = creases.Single(c => c.CreaseProperties.Data.HallPurlins.CreateHallPurlin);
            Assert.Equal(0.0, ((BaseRoofSection)picked.Parent).SectionProperties.Data.ReferenceEdge.p1.y, 9);
            // A rectangular roof has four surfaces and so four creases.
            Assert.Equal(4, creases.Count);
            // The roof is rebuilt: the picked crease's surface holds the hall purlins.
            BeamCouplingPurlinArea area = roof.FindChildren(typeof(BeamCouplingPurlinArea), true).Cast<BeamCouplingPurlinArea>().Single();
            Assert.Same(picked, area.FindParent(typeof(BaseRoofCrease)));
            // The south surface rises 2.5 / cos 35° = 3.05 up the slope: purlins 0.5 from the eaves, then three fields of 0.85.
            Assert.Equal(4, area.FindChildren(typeof(BeamCouplingPurlin), false).Count);
        }

        [Fact]
        public void HallPurlinsForAllSurfacesGoOnEverySurfaceOfThePickedRoofOnlyAndKeepItOpenToBattens()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            // A second roof at x 10 to 16, which the tool must leave untouched.
            BaseRoofShape other = InsertRoof(10, 16);
            Start("strHallPurAllSurfaces");
            AnswerHallPurlins();
            Click(new Vector3(3, 0.5, 0));

            Func<BaseRoofShape, List<BaseRoofSurface>> surfaces = r => r.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
            Assert.Equal(4, surfaces(roof).Count);
            Assert.All(surfaces(roof), s => Assert.NotEmpty(s.FindChildren(typeof(BeamCouplingPurlin), true)));
            // The other roof's properties hold its own sections: its creases ask for no hall purlins.
            Assert.All(other.ShapeProps.RoofSections.SelectMany(s => s.RoofCreases), c => Assert.False(((FenviVan.MelvaTix.IxreTia.Crease)c).HallPurlins.CreateHallPurlin));
            Assert.Empty(other.FindChildren(typeof(BeamCouplingPurlin), true));

            // Battens on the south surface: the roof, hall purlins and all, is buffered (copied) and rebuilt.
            Start("strBattensSingleSurfaces");
            // The battens dialog only needs the create box ticked; its other values stay as they
            // are.
            Answer(DialogResult.OK, dialog => ((Brivelin.PlugIns.RoofConsEx.RoofProfile.RoofBattensForm)dialog).chkCreate.Checked = true);
            Click(new Vector3(3, 0.5, 0));
            // The battens were added and the purlins survived, so the rebuild kept what the roof
            // already held.
            Assert.Single(roof.FindChildren(typeof(BeamBattens), true));
            Assert.All(surfaces(roof), s => Assert.NotEmpty(s.FindChildren(typeof(BeamCouplingPurlin), true)));
        }

        [Fact]
        public void BattensTickedInTheDialogGoToThePickedSurfacesCreaseOnly()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            Start("strBattensSingleSurfaces");
            Answer(DialogResult.OK, dialog =>
            {
                var form = (Brivelin.PlugIns.RoofConsEx.RoofProfile.RoofBattensForm)dialog;
                form.chkCreate.Checked = true;
                // Laths 0.05 by 0.03 m, the first at 0.3 and then every 0.5 up the slope.
                form.numLathWidth.Value = 0.05m;
                form.numLathHeight.Value = 0.03m;
                form.numFirstDistance.Value = 0.3m;
                form.numDistance.Value = 0.5m;
            });

            // (5.5,2.5) lies on the hip surface by the x = 6 edge, whose section's reference edge
            // starts at x = 6.
            Click(new Vector3(5.5, 2.5, 0));

            List<BaseRoofCrease> creases = roof.FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>().ToList();
            BaseRoofCrease picked = creases.Single(c => c.CreaseProperties.Data.Battens.CreateBattens);
            Assert.Equal(6.0, ((BaseRoofSection)picked.Parent).SectionProperties.Data.ReferenceEdge.p1.x, 9);
            Assert.Equal(4, creases.Count);
            // The roof is rebuilt: the picked crease holds its battens, laid over its surface.
            BeamBattens battens = roof.FindChildren(typeof(BeamBattens), true).Cast<BeamBattens>().Single();
            Assert.Same(picked, battens.Parent);
            // The hip surface rises 2.5 / cos 35° = 3.05 up the slope: the eaves batten, then laths at 0.3, 0.8 ... 2.8.
            Assert.Equal(7, battens.Solids.Count);
        }

        [Fact]
        public void BattensForAllSurfacesAreLaidOnEveryCreaseOfThePickedRoof()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            Start("strBattensAllSurfaces");
            Answer(DialogResult.OK, dialog =>
            {
                var form = (Brivelin.PlugIns.RoofConsEx.RoofProfile.RoofBattensForm)dialog;
                form.chkCreate.Checked = true;
                form.numLathWidth.Value = 0.05m;
                form.numLathHeight.Value = 0.03m;
                form.numDistance.Value = 0.5m;
            });

            Click(new Vector3(3, 0.5, 0));

            List<BeamBattens> battens = roof.FindChildren(typeof(BeamBattens), true).Cast<BeamBattens>().ToList();
            // Every crease carries battens, in the same order in which the roof lists its creases.
            Assert.Equal(roof.FindChildren(typeof(BaseRoofCrease), true).Cast<object>(), battens.Select(b => b.Parent));
            Assert.All(battens, b => Assert.NotEmpty(b.Solids));
        }

        [Fact]
        public void VergeOverhangIsAddedToThePickedSurfacesCrease()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            Start("strhowRoofVerges");

            // The south surface, the overhang's start and end (their feet on the eaves), its width, then its overhang.
            Click(new Vector3(3, 1, 0));
            // The two feet are clicked at y 0.5 and land on the eaves at y 0, as P1 (1,0) and P2
            // (4,0) show.
            Click(new Vector3(1, 0.5, 0));
            Click(new Vector3(4, 0.5, 0));
            // The last point sets the overhang 0.5 beyond the eaves, so P3 is (1,-0.5).
            Click(new Vector3(4, -0.5, 0));

            BaseRoofDragg dragg = roof.FindChildren(typeof(BaseRoofDragg), true).Cast<BaseRoofDragg>().Single();
            Assert.Equal(0.0, ((BaseRoofSection)dragg.Parent.Parent).SectionProperties.Data.ReferenceEdge.p1.y, 9);
            Assert.Equal(new[] { "1,0", "4,0", "1,-0.5" }, new[] { dragg.DraggProps.P1, dragg.DraggProps.P2, dragg.DraggProps.P3 }
                .Select(p => Math.Round(p.x, 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round(p.y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            Assert.Equal(0.5, dragg.DraggProps.CircaOverhang, 2);
        }

        [Fact]
        public void CladdingToggleHidesTheExtendedRoofAndItsVergesThenShowsThem()
        {
            BaseRoofShape roof = InsertRoof(0, 6);
            Start("strhowRoofVerges");
            foreach (Vector3 p in new[] { new Vector3(3, 1, 0), new Vector3(1, 0.5, 0), new Vector3(4, 0.5, 0), new Vector3(4, -0.5, 0) })
                Click(p);
            Assert.Single(roof.FindChildren(typeof(BaseRoofDragg), true));
            List<Type> hidden = Application.ActiveViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes;
            // The toggle's ID comes from the roof-construction plug-in's resources, not from this
            // plug-in's.
            string toggle = Brivelin.PlugIns.RoofConstruction.ResourceHelper.GetGuid("CladdingOnOff").ToString();

            // 002 registers the extended roof and the verges under their names (024's strings), so 004's toggle flips them.
            m_program.Click(toggle);
            // The list of hidden types is the live list of the view, so it reflects each click.
            Assert.Contains(roof.GetType(), hidden);
            Assert.Contains(typeof(BaseRoofDragg), hidden);
            m_program.Click(toggle);
            Assert.DoesNotContain(roof.GetType(), hidden);
            Assert.DoesNotContain(typeof(BaseRoofDragg), hidden);
        }

        [Fact]
        public void BarsAreInsertedBetweenTwoPointsAndPlumbBarsStandUpToTheRoofPlane()
        {
            InsertRoof(0, 6);
            Start("howBarEle2P");
            Click(new Vector3(2, 2, 0));
            // The bar runs from (1,1,0) to (8,1,0.5), which gives the x length of 7 and the end
            // height of 0.5 checked below.
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(8, 1, 0.5));
            // The south surface, the foot of the plumb bar, then the point up to whose roof plane it reaches (in plan).
            Start("howRafterPlumb");
            Click(new Vector3(3, 1, 0));
            Click(new Vector3(3, 0.5, 0));
            Click(new Vector3(3, 1.5, 0));

            List<BarBaseElement> bars = Objects<BarBaseElement>().ToList();
            Assert.Equal(2, bars.Count);
            Assert.Equal(7.0, bars[0].Axis.p2.x - bars[0].Axis.p1.x, 9);
            Assert.Equal(0.5, bars[0].Axis.p2.z, 9);
            // The plumb bar stands at (3,0.5) and reaches the plane above y = 1.5: z = 1.5 * tan
            // 35° ≈ 1.0503.
            Assert.True(bars[1].Axis.p2.NearEqual(new Vector3(3, 0.5, 1.5 * Math.Tan(35 * Math.PI / 180))));
            Assert.True(bars[0].CrossSectionWidth > 0 && bars[0].CrossSectionHeight > 0);

            // The first bar selected beside the roof, copied and pasted (through the clipboard's serialised copy): the copy keeps its axis.
            _document.ToolStack.AbortAllTools();
            m_program.Click("Select");
            Click(new Vector3(7.5, 1, 0));
            m_program.Click("Copy");
            m_program.Click("Paste");
            // The pasted bar is the one not in the earlier list, and its end must match the first
            // bar's.
            Assert.True(Objects<BarBaseElement>().Except(bars).Single().Axis.p2.NearEqual(bars[0].Axis.p2));
        }

        [Fact]
        public void BarPickedInThePlanIsTrimmedOnThePickedRoofSurface()
        {
            InsertRoof(0, 6);
            Start("howBarEle2P");
            Click(new Vector3(3, 1, 0));
            Click(new Vector3(3, 0.5, 0));
            // The bar rises from (3,0.5,0) to (3,2,3).
            Click(new Vector3(3, 2, 3));
            _document.ToolStack.AbortAllTools();

            // The bar picked in the plan, the selection ended with Enter, then the south surface as the plane.
            Start("strTrimOn1Plane");
            // (3,1.5) lies on the bar's plan projection, which runs from y 0.5 to 2 at x 3.
            Click(new Vector3(3, 1.5, 0));
            ((ViewMap)Application.ActiveViewMap).HandKey(Keys.Enter);
            Click(new Vector3(3, 1, 0));

            // The bar ends where it pierces the surface's plane (z = y tan 35°), its start kept.
            Line3 axis = Objects<BarBaseElement>().Single().Axis;
            Assert.True(axis.p1.NearEqual(new Vector3(3, 0.5, 0)));
            // Worked example: with y = 0.5 + 1.5t and z = 3t, the plane gives 3t = 0.7002 * (0.5 +
            // 1.5t), so t ≈ 0.18, y ≈ 0.77 and z ≈ 0.54, inside the checked range.
            Assert.Equal(axis.p2.y * Math.Tan(35 * Math.PI / 180), axis.p2.z, 9);
            Assert.InRange(axis.p2.z, 0.1, 2.9);
        }

        [Fact]
        public void RoofSelectionSkipsEmptyClicksAndTheSameRoofTwiceAndDifferentFoilsNeedAnotherFoil()
        {
            BaseRoofShape left = InsertRoof(0, 6);
            BaseRoofShape right = InsertRoof(6, 10);
            // The tools are built directly on the active foil, with the conflate tool passed as
            // the one the selectors hand over to.
            var conflate = new Tools.ToolRoofConflateInDifferentFoils(_document, Application.ActiveFoil, "", null, 0);
            var select = new ToolSelectRoofsInDifferentFoils(_document, Application.ActiveFoil, conflate, "", null, 2);
            var plain = new ToolSelectRoofs(_document, Application.ActiveFoil, conflate, "", null, 2);

            // FindRoofAt returns null away from any roof and the right roof at (8,2).
            Assert.Null(ToolSelectRoofs.FindRoofAt(_document, new Vector3(20, 2, 0)));
            Assert.Same(right, ToolSelectRoofs.FindRoofAt(_document, new Vector3(8, 2, 0)));
            _document.ToolStack.Push(plain, true);
            Click(new Vector3(3, 2, 0));
            Click(new Vector3(4, 3, 0));
            // (3,2) and (4,3) both hit the left roof and (20,2) hits nothing, so the list holds
            // the left roof once.
            Click(new Vector3(20, 2, 0));
            Assert.Equal(new[] { left }, plain.roofList);

            _document.ToolStack.Push(select, true);
            Click(new Vector3(3, 2, 0));
            // In the different-foils selector the right roof, which lies on the same foil, is not
            // added, and the tool stays on top of the stack.
            Click(new Vector3(8, 2, 0));
            Assert.Equal(new[] { left }, select.roofList);
            Assert.Same(select, _document.ToolStack.Peek());
        }

        [Fact]
        public void ResourceImagesAreScaledIntoTheSquareKeepingTheirAspectAndMissingOnesAreNull()
        {
            // A missing resource gives null. An existing bitmap is scaled into the requested
            // square, 16 or 32.
            Assert.Null(ResourceHelper.LoadBitmap("BarElements.Missing16.bmp", 16));
            Assert.Equal(new System.Drawing.Size(16, 16), ResourceHelper.LoadBitmap("BarElements.DialogBarEle32.bmp", 16).Size);
            Assert.Equal(new System.Drawing.Size(32, 32), ResourceHelper.LoadBitmap("BarElements.DialogBarEle32.bmp", 32).Size);
            // Here a known key gives back the key itself and an unknown key gives null.
            Assert.Equal("strTrimCutPage", ResourceHelper.GetString("strTrimCutPage"));
            Assert.Null(ResourceHelper.GetString("noSuchKey"));
        }

        /// <summary>A roof over (x1,0)-(x2,5) drawn by 004's rectangle tool, its dialog answered.</summary>
        private BaseRoofShape InsertRoof(double x1, double x2)
        {
            // The roof-construction category is found by its plug-in's type name in the window's
            // private category table.
            CategoryToolsData roofs = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn != null && c.CategoryPlugIn.GetType().Name == "RoofConstruction");
            ToolsData tool = roofs.CategoryTools[0], rectangle = tool.SubOrHowTools[0];
            // Clicks the category, its first tool, that tool's first how-tool (the rectangle) and
            // then the rectangle's first sub-tool.
            foreach (Guid id in new[] { roofs.CategoryID, tool.ToolID, rectangle.ToolID, rectangle.SubOrHowTools[0].ToolID })
                m_program.Click(id.ToString());
            // The dialog is accepted without changes.
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(x1, 0, 0));
            Click(new Vector3(x2, 5, 0));
            // Of all the roof shapes enumerated, the last one is returned as the new roof.
            return Objects<BaseRoofShape>().Last();
        }

        /// <summary>The entries from the category down to the (last) tool of that name, or null.</summary>
        private List<ToolsData> PathTo(string name)
        {
            // Single throws unless exactly one category carries the roof category's ID.
            CategoryToolsData category = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryID == RoofCategory);
            return PathTo(category.CategoryTools, name);
        }

        private static List<ToolsData> PathTo(ToolsDataList tools, string name)
        {
            // Tools are visited in reverse, so that when names repeat the last match wins. Each
            // level adds its own tool to the front, which makes the path run from the top down.
            foreach (ToolsData tool in tools.Cast<ToolsData>().Reverse())
            {
                if (tool.ToolName == name)
                    return new List<ToolsData> { tool };
                // A tool without sub-tools is a leaf and is searched no further.
                List<ToolsData> below = tool.SubOrHowTools == null ? null : PathTo(tool.SubOrHowTools, name);
                if (below != null)
                {
                    below.Insert(0, tool);
                    return below;
                }
            }
            // Null means the name was not found below this list.
            return null;
        }

        /// <summary>Clicks the entry in the window: its category, then each tool down to it.</summary>
        private void Start(string name)
        {
            m_program.Click(RoofCategory.ToString());
            // An unknown name gives a null path, and the loop then throws.
            foreach (ToolsData tool in PathTo(name))
                m_program.Click(tool.ToolID.ToString());
        }

        /// <summary>A click in the active view at that point of the model.</summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }

        private IEnumerable<T> Objects<T>()
        {
            // Objects are gathered under both the document group and the foil shell. Distinct
            // drops the ones reached from both.
            return new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<T>().Distinct();
        }

        /// <summary>Answers the hall-purlin dialog: purlins 10 x 20, the first 0.5 from the eaves, then about every metre.</summary>
        private static void AnswerHallPurlins()
        {
            Answer(DialogResult.OK, dialog =>
            {
                var form = (Brivelin.PlugIns.RoofConsEx.RoofProfile.HallPurlinsForm)dialog;
                form.chkCreate.Checked = true;
                form.numWidth.Value = 0.1m;
                form.numHeight.Value = 0.2m;
                form.numFirstDistance.Value = 0.5m;
                form.numDistance.Value = 1m;
            });
        }

        /// <summary>Answers the next modal dialog with the result, after looking at it.</summary>
        private static void Answer(DialogResult result, Action<Form> look)
        {
            // Polls every 50 ms, so it can be armed before the dialog opens. The ticks also run
            // while the dialog's modal loop is pumping messages.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The newest open form that is both modal and visible is taken as the dialog.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // No dialog yet, so the timer keeps polling.
                if (dialog == null)
                    return;
                // The timer is disposed before the callback runs, so no further tick can answer a
                // later dialog.
                timer.Dispose();
                look(dialog);
                // Setting DialogResult on a modal form closes it with that result.
                dialog.DialogResult = result;
            };
            timer.Start();
        }
    }
}
