/*
 * Builds one roof surface through RoofWithOneSurface and checks what the roof code derives from
 * it: chimney openings cut into the slope, finish plates split at a story outline (also per rung),
 * trimming at a height, the turned chimney footprint, and the surface list as a file, a preview
 * dialog and a value list. Most tests set the roof's RoofList2DFromRoofSideFace to give the plate
 * and list code a plan outline to cut against. Geometry is compared as text through Box, and plan
 * outlines are made with Rectangle. Tests that run FinishRoofSurfaceUpdateFinishRoofSurface twice
 * check that the second run reuses the plates of the first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    /// <summary>
    /// Every test except the purlin one starts from the same 10 m by 5 m slope, so areas come out
    /// as plan size divided by the cosine 0.8 of the pitch.
    /// </summary>
    public class RoofSurfaceTests
    {
        // A roof in the story with one section on the eaves line (0,0,0)-(10,0,0), one crease at a pitch
        // of atan(3/4), and its surface rising to a ridge at y 4, z 3 (slope 5 m long, 50 m²).
        private static BaseRoofSurface RoofWithOneSurface(Document doc, BStory story, out BaseRoofShape roof)
        {
            // The story may be null here; several tests pass none because they only need the
            // surface geometry.
            roof = new BaseRoofShape(doc, story, new RoofShapeProperties());
            Section sectionData = new Section { ReferenceEdge = new Line3(new Vector3(0, 0, 0), new Vector3(10, 0, 0)) };
            BaseRoofSection section = new BaseRoofSection(doc, sectionData);
            var rafter = new RafterProperties { Width = 0.08, Height = 0.2 };
            // Atan2(3, 4) gives a rise of 3 over a run of 4, so sin is 0.6, cos is 0.8 and the 4 m
            // plan depth becomes 5 m of slope.
            RoofCreaseProperties creaseProps = new RoofCreaseProperties { Data = new Crease { Pitch = Math.Atan2(3, 4), ParentSection = sectionData, Rafter = rafter } };
            BaseRoofCrease crease = new BaseRoofCrease { CreaseProperties = creaseProps };
            CyRoofSurface polygon = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 4, 3), new Vector3(0, 4, 3) })
                polygon.Points.Add(p);
            // Adding the polygon to a CyRoofCrease gives it the Crease that the rung tests later
            // copy onto each rung.
            new CyRoofCrease().AddSurface(polygon);
            BaseRoofSurface surface = new BaseRoofSurface(doc, new RoofSurfaceProperties(), polygon);
            // The chain roof, section, crease, surface is what ParentSectionElement,
            // ParentCreaseElement and ParentRoofSectionData walk in the later tests.
            roof.AddChildElement(section, false);
            section.AddChildElement(crease, false);
            crease.AddChildElement(surface, false);
            return surface;
        }

        /// <summary>
        /// Reduces a polygon to its bounding box as "minx miny minz maxx maxy maxz", rounded to 3
        /// places with the invariant culture so the decimal mark is always a point.
        /// </summary>
        private static string Box(Poly3 p)
        {
            BBox3 b = p.GetBBox();
            return string.Join(" ", new[] { b.min.x, b.min.y, b.min.z, b.max.x, b.max.y, b.max.z }.Select(v => Math.Round(v, 3).ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void ChimneyInTheBuildingCutsItsBaseFrameIntoTheRoofSurface()
        {
            Document doc = new Document();
            // The chimney has to sit in this story's current foil for the roof build to find it.
            BStory story = AECManager.CreateEnvironment(doc, "House", "Ground floor").CurrentBuilding.Stories[0];
            BaseChimney chimney = new BaseChimney { Width = 0.5, Depth = 0.5 };
            chimney.Transformation.Matrix = new Matrix4(Matrix34.Translation(5, 2, 0));
            // The trimmer width 0.08 and height 0.2 and the 0.05 distances are the values the
            // widening in the hole comment is built from.
            chimney.Properties.Add(new TimberReplacementProperties(typeof(BaseChimney), eReplacementTypes.Rafter, 0)
            {
                PackedPieceDistanceSides = 0.05, TrimmerJoistDistance = 0.05, TrimmerJoistWidth = 0.08, TrimmerJoistHeight = 0.2
            });
            story.CurrentFoil.BaseObjectList.Add(chimney);
            BaseRoofShape roof;
            BaseRoofSurface surface = RoofWithOneSurface(doc, story, out roof);

            // This build cuts the chimney opening into the surface polygon.
            roof.ConstructSolidGeometryEx(false, false, false);

            // The chimney's 0.5 x 0.5 plan, widened by 0.05 at the sides, by 0.05 + 0.2·sin + 0.08·cos towards
            // the eaves (y-min of the edge's frame) and 0.05 + 0.08·cos towards the ridge, pierced onto the
            // roof plane z = 0.75·y.
            Poly3 hole = Assert.Single((Poly3List)surface.RoofSurface.Holes);
            // With sin 0.6 and cos 0.8: x 5 ± 0.25 ± 0.05 gives 4.7 to 5.3; y 1.75 − (0.05 + 0.12
            // + 0.064) gives 1.516; y 2.25 + (0.05 + 0.064) gives 2.364; z is 0.75 times each y.
            Assert.Equal("4.7 1.516 1.137 5.3 2.364 1.773", Box(hole));
            Assert.IsType<ReplacementOpening>(hole.Tag);
            // The section holds the very same hole object, not a copy with equal points.
            Assert.Same(hole, Assert.Single(surface.ParentSectionElement.HoleSurfaces));
            // In the model the surface and its opening stand on the story's level.
            story.Props.Level = 2.5;
            // Each z is raised by the level 2.5, so 0 and 3 become 2.5 and 5.5 and the hole's
            // 1.137 becomes 3.637.
            CyRoofSurface placed = surface.GetRoofSurface();
            Assert.Equal("0 0 2.5 10 4 5.5", Box(placed));
            Assert.Equal("4.7 1.516 3.637 5.3 2.364 4.273", Box(Assert.Single((Poly3List)placed.Holes)));
        }

        [Fact]
        public void FinishPlatesSplitTheSurfaceAtTheStoryOutline()
        {
            Document doc = new Document();
            BaseRoofShape roof;
            BaseRoofSurface surface = RoofWithOneSurface(doc, null, out roof);
            // The outline is wider than the eaves in x but ends at y 2, halfway up the 4 m plan
            // depth.
            Poly2 outline = new Poly2();
            foreach (Vector2 p in new[] { new Vector2(-1, -1), new Vector2(11, -1), new Vector2(11, 2), new Vector2(-1, 2) })
                outline.Points.Add(p);
            roof.RoofList2DFromRoofSideFace = new Poly2List { outline };

            BaseRoofSurfacePlate.FinishRoofSurfaceUpdateFinishRoofSurface(surface);

            // Inside the outline (y up to 2) 10 x 2.5 m of slope, outside it the other 25 m².
            BaseRoofSurfacePlate living = Assert.IsType<BaseRoofLivingSurface>(Assert.Single(surface.FindChildren(typeof(BaseRoofLivingSurface), false)));
            BaseRoofSurfacePlate outer = Assert.IsType<BaseRoofOuterSurface>(Assert.Single(surface.FindChildren(typeof(BaseRoofOuterSurface), false)));
            // The living plate's 2 m of plan depth is 2 / 0.8 = 2.5 m along the slope, times 10 m
            // of eaves.
            Assert.Equal(25.0, living.RoofSurface.Area, 6);
            Assert.Equal("0 0 0 10 2 1.5", Box(living.RoofSurface));
            Assert.Equal("0 2 1.5 10 4 3", Box(outer.RoofSurface));

            // Built again from a wider outline, the plates are kept and reshaped; the outer one, now
            // empty, goes.
            outline.Points[2].y = 5;
            outline.Points[3].y = 5;
            BaseRoofSurfacePlate.FinishRoofSurfaceUpdateFinishRoofSurface(surface);
            // The living plate is the same object as before, now covering the whole 50 m².
            Assert.Same(living, Assert.Single(surface.FindChildren(typeof(BaseRoofLivingSurface), false)));
            Assert.Equal(50.0, living.RoofSurface.Area, 6);
            Assert.Empty(surface.FindChildren(typeof(BaseRoofOuterSurface), false));
        }

        [Fact]
        public void FinishPlatesOfASurfaceInRungsAreKeptForEveryRung()
        {
            Document doc = new Document();
            BaseRoofShape roof;
            BaseRoofSurface surface = RoofWithOneSurface(doc, null, out roof);
            Poly2 outline = new Poly2();
            foreach (Vector2 p in new[] { new Vector2(-1, -1), new Vector2(11, -1), new Vector2(11, 2), new Vector2(-1, 2) })
                outline.Points.Add(p);
            roof.RoofList2DFromRoofSideFace = new Poly2List { outline };
            // The surface in two rungs, x 0 to 4 and x 4 to 10.
            surface.RoofSurface.Rungs = new Poly3List();
            foreach (double[] x in new[] { new[] { 0.0, 4.0 }, new[] { 4.0, 10.0 } })
            {
                CyRoofSurface rung = new CyRoofSurface { Crease = surface.RoofSurface.Crease, IsRung = true };
                foreach (Vector3 p in new[] { new Vector3(x[0], 0, 0), new Vector3(x[1], 0, 0), new Vector3(x[1], 4, 3), new Vector3(x[0], 4, 3) })
                    rung.Points.Add(p);
                surface.RoofSurface.Rungs.Add(rung);
            }

            BaseRoofSurfacePlate.FinishRoofSurfaceUpdateFinishRoofSurface(surface);

            // Each rung has its living plate below y 2 and its outer plate above.
            BaseObjectCollList living = surface.FindChildren(typeof(BaseRoofLivingSurface), false);
            BaseObjectCollList outer = surface.FindChildren(typeof(BaseRoofOuterSurface), false);
            // Every rung is split at y 2 on its own, so plates follow the rung bounds x 0 to 4 and
            // 4 to 10.
            Assert.Equal(new[] { "0 0 0 4 2 1.5", "4 0 0 10 2 1.5" }, living.Cast<BaseRoofSurfacePlate>().Select(p => Box(p.RoofSurface)));
            Assert.Equal(new[] { "0 2 1.5 4 4 3", "4 2 1.5 10 4 3" }, outer.Cast<BaseRoofSurfacePlate>().Select(p => Box(p.RoofSurface)));

            // Built again, every rung's plates are kept.
            BaseRoofSurfacePlate.FinishRoofSurfaceUpdateFinishRoofSurface(surface);
            // Same plate objects in the same order, not new ones.
            Assert.Equal(living.Cast<object>(), surface.FindChildren(typeof(BaseRoofLivingSurface), false).Cast<object>());
            Assert.Equal(outer.Cast<object>(), surface.FindChildren(typeof(BaseRoofOuterSurface), false).Cast<object>());
            // The second rung's plate keeps its own extent after the rebuild.
            Assert.Equal("4 0 0 10 2 1.5", Box(((BaseRoofSurfacePlate)living[1]).RoofSurface));
        }

        [Fact]
        public void SurfaceListIsWrittenWithTheSlopeAreasOfSurfacesAndOpenings()
        {
            // A fresh random folder per run, removed in the finally block even when an assertion
            // fails.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Document doc = new Document();
                // The story name is what the export writes as the heading line and as the roof's
                // parent.
                BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
                BaseRoofShape roof;
                BaseRoofSurface surface = RoofWithOneSurface(doc, story, out roof);
                CyRoofSurface opening = new CyRoofSurface();
                // A 1 by 1 m opening in plan on the roof plane; along the slope it is 1 × 1 / 0.8
                // = 1.25 m².
                foreach (Vector3 p in new[] { new Vector3(4, 1, 0.75), new Vector3(5, 1, 0.75), new Vector3(5, 2, 1.5), new Vector3(4, 2, 1.5) })
                    opening.Points.Add(p);
                surface.RoofSurface.AddHole(opening);
                BaseObjectCollList roofs = new BaseObjectCollList();
                roofs.Add(roof);
                RoofSurfaceListData data = new RoofSurfaceListData { RoofCollection = roofs, FileName = Path.Combine(dir, "surfaces.csv") };

                // The export reports success through ExportError rather than throwing, so its
                // return is checked first.
                Assert.Equal(ExportError.NoError, new RoofSurfaceListExport(data, false).Write(ExportMode.Data));

                // Lines are trimmed so the comparisons do not depend on padding around the
                // semicolon-separated fields.
                string[] lines = File.ReadAllLines(data.FileName).Select(l => l.Trim()).ToArray();
                Assert.Equal("Ground floor;", lines[0]);
                Assert.StartsWith(ResourceHelper.GetString("strRoof") + " 1;Ground floor;", lines[1]);
                // name; parent; comment; whole area; inside and outside the story outline (which the
                // stand-in's story does not trace)
                Assert.Equal(ResourceHelper.GetString("strRoofSurface") + " 1;" + ResourceHelper.GetString("strRoof") + " 1;;50;0;0;", lines[2]);
                // The opening is listed under its surface with its slope area, 1.25.
                Assert.Equal(ResourceHelper.GetString("strRoofOpening") + " 1;" + ResourceHelper.GetString("strRoofSurface") + " 1;;1.25;0;0;", lines[3]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PreviewPageOfTheReportDialogShowsTheAreasOfEachRoofUnderItsStorey()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
            BaseRoofShape roof;
            RoofWithOneSurface(doc, story, out roof);
            BaseObjectCollList roofs = new BaseObjectCollList();
            roofs.Add(roof);
            RoofSurfaceListData data = new RoofSurfaceListData { RoofCollection = roofs };
            CyPageNode container = new CyPageNode();
            // AddDialogPages puts the report page into the container, where the test picks it out
            // by type.
            Assert.True(data.AddDialogPages(new CyDialogPageArgs(null, container, null)));
            RoofSurfaceListPage page = Assert.Single(container.PageNodes.OfType<RoofSurfaceListPage>());

            string[][] rows = null;
            string group = null;
            // The click only returns once the preview dialog closes; the timer ticks inside the
            // dialog's message loop, reads the list view, then closes it.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    RoofSurfaceListPreviewDlg dlg = System.Windows.Forms.Application.OpenForms.OfType<RoofSurfaceListPreviewDlg>().FirstOrDefault();
                    // Ticks before the dialog is open just wait for the next one.
                    if (dlg == null)
                        return;
                    // Stopped before reading so a later tick cannot read or close a second time.
                    timer.Stop();
                    ListView view = dlg.Controls.OfType<ListView>().Single();
                    // Exactly one group, headed by the story's name.
                    group = view.Groups.Cast<ListViewGroup>().Single().Header;
                    rows = view.Items.Cast<ListViewItem>()
                        .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text).ToArray()).ToArray();
                    // Closing ends the dialog's loop so PerformClick returns and the captured rows
                    // can be asserted.
                    dlg.Close();
                };
                timer.Start();
                ((Button)page.Controls["btnPreview"]).PerformClick();
            }

            Assert.Equal("Ground floor", group);
            Assert.Equal(ResourceHelper.GetString("strRoofSurfaceListTitle"), rows[0][0]);
            // name, cladding, living and outside areas (the stand-in's story traces no outline)
            Assert.Equal(new[] { ResourceHelper.GetString("strRoof") + " 1", "50", "0", "0" }, rows[1]);
        }

        [Fact]
        public void CouplingPurlinsAreCutAtTheChimneyHoleOfTheirSection()
        {
            // The hole is 0.86 wide and 1.26 deep, given in the section's plane at z 0.
            Poly3 chimneyHole = new Poly3();
            foreach (Vector3 p in new[] { new Vector3(0.82, 1.87, 0), new Vector3(1.68, 1.87, 0), new Vector3(1.68, 3.13, 0), new Vector3(0.82, 3.13, 0) })
                chimneyHole.Points.Add(p);

            string[] origins = CouplingPurlinAreaTests.PurlinOrigins(new Crease { HallPurlins = new HallPurlins { PurlinWidth = 0.1, PurlinHeight = 0.2, TypVarValue = (int)HallPurlins.TypVar.PurlinToPurlin } }, chimneyHole);
            // The hole (0.82 to 1.68 by 1.87 to 3.13) is kept 0.05 clear and widened by half a purlin to 1.77
            // and 3.23: the purlins at x 0.85 and 1.65 are cut there, the trimmers lie along the clearance and
            // up the hole's sides (x 0.82 and 1.68, a purlin width in from 1.77).
            Assert.Equal(new[] { "0.05,-0.5", "0.85,0", "0.85,3.23", "1.65,0", "1.65,3.23", "2.45,-0.5",
                "0.1,3.18", "0.1,1.82", "0.82,1.87", "1.68,1.87" }, origins);
        }

        /// <summary>
        /// Corners run from (x1, y1) through (x2, y1), (x2, y2) and (x1, y2).
        /// </summary>
        private static Poly2 Rectangle(double x1, double y1, double x2, double y2)
        {
            Poly2 p = new Poly2();
            foreach (Vector2 v in new[] { new Vector2(x1, y1), new Vector2(x2, y1), new Vector2(x2, y2), new Vector2(x1, y2) })
                p.Points.Add(v);
            return p;
        }

        [Fact]
        public void FinishPlateOutlinesKeepCutsAndOpeningsAsHoles()
        {
            BaseRoofShape roof;
            CyRoofSurface surface = RoofWithOneSurface(new Document(), null, out roof).RoofSurface;

            // Outside a story outline that lies within the surface: one plate with the outline as its hole, once.
            CyRoofSurface outer = Assert.IsType<CyRoofSurface>(Assert.Single(BaseRoofSurfacePlate.FinishRoofSurfacePlateList(
                eFinishRoofSurfaceTyp.outsideArea, new Poly2List { Rectangle(2, 1, 8, 3) }, surface)));
            // The plan rectangle y 1 to 3 lies on the plane z = 0.75·y, giving z 0.75 to 2.25.
            Assert.Equal("2 1 0.75 8 3 2.25", Box(Assert.Single((Poly3List)outer.Holes)));

            // Inside: one plate per outline, on the slope.
            Assert.Equal(new[] { 15.0, 20.0 }, BaseRoofSurfacePlate.FinishRoofSurfacePlateList(eFinishRoofSurfaceTyp.livingArea,
                new Poly2List { Rectangle(0, 0, 3, 4), Rectangle(6, 0, 10, 4) }, surface).Cast<Poly3>().Select(p => Math.Round(p.Area, 6)));

            // An opening of the surface is cut into the plate that covers it.
            CyRoofSurface opening = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(4, 1, 0.75), new Vector3(5, 1, 0.75), new Vector3(5, 2, 1.5), new Vector3(4, 2, 1.5) })
                opening.Points.Add(p);
            surface.AddHole(opening);
            CyRoofSurface living = Assert.IsType<CyRoofSurface>(Assert.Single(BaseRoofSurfacePlate.FinishRoofSurfacePlateList(
                eFinishRoofSurfaceTyp.livingArea, new Poly2List { Rectangle(-1, -1, 11, 5) }, surface)));
            // The opening is kept at its place on the slope, unchanged.
            Assert.Equal("4 1 0.75 5 2 1.5", Box(Assert.Single((Poly3List)living.Holes)));
        }

        [Fact]
        public void SurfaceInRungsTrimmedAtAHeightKeepsItsPartsOnTheSlope()
        {
            BaseRoofShape roof;
            BaseRoofSurface surface = RoofWithOneSurface(new Document(), null, out roof);
            // The surface in two rungs, x 0 to 4 and x 4 to 10.
            surface.RoofSurface.Rungs = new Poly3List();
            foreach (double[] x in new[] { new[] { 0.0, 4.0 }, new[] { 4.0, 10.0 } })
            {
                CyRoofSurface rung = new CyRoofSurface { Crease = surface.RoofSurface.Crease, IsRung = true };
                foreach (Vector3 p in new[] { new Vector3(x[0], 0, 0), new Vector3(x[1], 0, 0), new Vector3(x[1], 4, 3), new Vector3(x[0], 4, 3) })
                    rung.Points.Add(p);
                surface.RoofSurface.Rungs.Add(rung);
            }

            Poly3ExList inside, outside;
            // Height 1.5 is reached at y 2 on the plane z = 0.75·y, so each rung splits into a
            // lower and an upper part.
            Assert.True(surface.TrimGeometry(1.5, out inside, out outside));

            // Contours[0] is the outer contour of each part.
            Assert.Equal(new[] { "0 0 0 4 2 1.5", "4 0 0 10 2 1.5" }, inside.Cast<Poly3Ex>().Select(p => Box(p.Contours[0])));
            Assert.Equal(new[] { "0 2 1.5 4 4 3", "4 2 1.5 10 4 3" }, outside.Cast<Poly3Ex>().Select(p => Box(p.Contours[0])));
        }

        [Fact]
        public void ChimneyOutlineTurnsWithTheChimney()
        {
            BaseChimney chimney = new BaseChimney { Width = 1.0, Depth = 0.5 };
            // The footprint turns about the chimney's own origin and ends up centred at (5, 2).
            chimney.Transformation.Matrix = new Matrix4(Matrix34.RotationZ(Math.PI / 2) * Matrix34.Translation(5, 2, 0));

            Poly2 outline = BaseRoofSurface.ChimneyBaseRectangle(chimney);

            BBox2 box = outline.GetBBox();
            // After a quarter turn the 1 m width runs along y (1.5 to 2.5) and the 0.5 m depth
            // along x (4.75 to 5.25).
            Assert.Equal(new[] { 4.75, 1.5, 5.25, 2.5 }, new[] { box.min.x, box.min.y, box.max.x, box.max.y }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void SurfaceListCountsEachSurfaceOnceUnderItsRoofOrDormerAndLeavesVergesOut()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
            BaseRoofShape roof;
            BaseRoofSurface surface = RoofWithOneSurface(doc, story, out roof);
            // This outline creates finish plates under the surface, which the list must not count
            // a second time.
            roof.RoofList2DFromRoofSideFace = new Poly2List { Rectangle(-1, -1, 11, 2) };
            BaseRoofSurfacePlate.FinishRoofSurfaceUpdateFinishRoofSurface(surface);
            CyRoofSurface vergePolygon = new CyRoofSurface();
            // A thin triangle on a verge crease, added beside the real surface in the same crease
            // element.
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(0, 4, 3), new Vector3(-0.3, 4, 3) })
                vergePolygon.Points.Add(p);
            new CyRoofCrease { IsVerge = true }.AddSurface(vergePolygon);
            surface.ParentCreaseElement.AddChildElement(new BaseRoofSurface(doc, new RoofSurfaceProperties(), vergePolygon), false);
            // The dormer stands on the roof's section with a flat 2 by 1 m surface at z 1, so its
            // area is 2.
            BaseDormerShape dormer = new BaseDormerShape(doc, surface.ParentRoofSectionData, false, new[] { new DormerShapeProperties() });
            CyRoofSurface dormerPolygon = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(2, 1, 1), new Vector3(4, 1, 1), new Vector3(4, 2, 1), new Vector3(2, 2, 1) })
                dormerPolygon.Points.Add(p);
            new CyRoofCrease().AddSurface(dormerPolygon);
            dormer.AddChildElement(new BaseRoofSurface(doc, new RoofSurfaceProperties(), dormerPolygon), false);
            surface.ParentSectionElement.AddChildElement(dormer, false);
            BaseObjectCollList roofs = new BaseObjectCollList();
            roofs.Add(roof);

            // One entry for the single story, holding the roof and the dormer as separate rows.
            ValueSurRoof[] listed = Assert.Single(new RoofSurfaceListElements(roofs).GetRoofSurfaceList()).roofs.ToArray();

            // The finish plates below the surface are not counted again, the dormer's surface is listed
            // under the dormer.
            Assert.Equal(new[] { ResourceHelper.GetString("strRoof") + " 1", ResourceHelper.GetString("strDormer") + " 1" }, listed.Select(r => r.name));
            // The whole 50 m² of the surface, without the 25 m² plates or the verge added.
            Assert.Equal(50.0, Assert.Single(listed[0].surfaces).valCompArea, 6);
            Assert.Equal(2.0, Assert.Single(listed[1].surfaces).valCompArea, 6);
        }

        [Fact]
        public void SurfaceListTakesTheLivingAreaInsideTheStoreyOutlineAndTheOuterAreaOutsideIt()
        {
            BaseRoofShape roof;
            CyRoofSurface surface = RoofWithOneSurface(new Document(), null, out roof).RoofSurface;
            // The outline covers x 0 to 4 over the whole plan depth of the surface.
            Poly2List outline = new Poly2List { Rectangle(-1, -1, 4, 5) };
            RoofSurfaceListData data = new RoofSurfaceListData();

            // The outline covers the first 4 of the 10 m eaves: 4 x 5 m of slope inside, 6 x 5 m outside.
            Assert.Equal(20.0, Assert.Single(data.CreateLivingAreaListFinish(outline, surface)).Area, 6);
            Assert.Equal(30.0, Assert.Single(data.CreateOuterCladdingListFinish(outline, surface)).Area, 6);
        }
    }
}
