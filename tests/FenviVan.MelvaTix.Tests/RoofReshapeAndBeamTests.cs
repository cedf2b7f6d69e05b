/*
 * Tests of roof reshaping, the roof dialog's editing buffer, steel girder section lookup, batten
 * axis clipping and beam selection along a line, each building its own Document and objects. A
 * roof reshaped to a new point count is expected to open a modal dialog, so Answer starts a timer
 * that sets that dialog's result before Reshape is called. Outline builds the polygons, and Starts
 * turns each section's reference-edge start into a rounded "x,y" string so that outlines can be
 * compared as arrays.
 */
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyUtil;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.GeoTools;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofReshapeAndBeamTests
    {
        [Fact]
        public void ReshapedToAnotherPointCountTheRoofIsReplacedThroughItsDialog()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
            Poly3 outline = Outline(new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 6, 0), new Vector3(0, 6, 0));
            BaseRoofShape roof = new BaseRoofShape(doc, story, outline, new RoofShapeProperties());
            doc.Insert(roof, story.CurrentFoil);

            Poly3 reshaped = Outline(new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 6, 0), new Vector3(5, 9, 0), new Vector3(0, 6, 0));
            // The timer has to be started before Reshape, because the modal dialog's message loop
            // runs while Reshape waits for it, and the timer ticks inside that loop.
            Answer(DialogResult.OK);
            // Four points become five, so the point count changes and the dialog path is taken.
            roof.Reshape(new BaseObjectEventDataReshaped { oldGeo = roof.GeometricData, newGeo = reshaped }, false);

            BaseRoofShape[] roofs = story.CurrentFoil.BaseObjectList.OfType<BaseRoofShape>().ToArray();
            // The old roof has left the foil, and a single new roof with one section per reshaped
            // point takes its place.
            Assert.DoesNotContain(roof, roofs);
            Assert.Equal(new[] { "0,0", "10,0", "10,6", "5,9", "0,6" }, Starts(Assert.Single(roofs)));
        }

        [Fact]
        public void ReshapeCancelledInTheDialogKeepsTheRoof()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            BaseRoofShape roof = new BaseRoofShape(doc, story, Outline(new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 3, 0)), new RoofShapeProperties());
            doc.Insert(roof, story.CurrentFoil);

            // With Cancel as the answer, the roof and its three-point outline must stay as they
            // were.
            Answer(DialogResult.Cancel);
            roof.Reshape(new BaseObjectEventDataReshaped { oldGeo = roof.GeometricData, newGeo = Outline(new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 3, 0), new Vector3(0, 3, 0)) }, false);

            Assert.Same(roof, Assert.Single(story.CurrentFoil.BaseObjectList.OfType<BaseRoofShape>()));
            Assert.Equal(new[] { "0,0", "4,0", "0,3" }, Starts(roof));
        }

        [Fact]
        public void TheRoofDialogEditsACloneThatKeepsTheIdsOfTheRoofAndItsSections()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            BaseRoofShape roof = new BaseRoofShape(doc, story, Outline(new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 3, 0)), new RoofShapeProperties());

            // Preparing the page dialog fills ShapeProps.TheRoofBuffer with the clone that the
            // dialog edits.
            System.Collections.IList data = roof.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(null, null, null));

            BaseRoofShape buffer = roof.ShapeProps.TheRoofBuffer;
            Assert.NotSame(roof, buffer);
            Assert.Equal(roof.ObjectGuid, buffer.ObjectGuid);
            BaseRoofSection[] sections = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().ToArray();
            BaseRoofSection[] copies = buffer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().ToArray();
            Assert.Equal(sections.Select(s => s.ObjectGuid), copies.Select(s => s.ObjectGuid));
            // The copied sections share their ids with the originals but are separate objects.
            Assert.DoesNotContain(copies, c => sections.Contains(c));
            Assert.Equal(Starts(roof), Starts(buffer));
            // The dialog's data is a copy of the roof's properties that leads to the same buffer.
            RoofShapeProperties edited = Assert.Single(data.OfType<RoofShapeProperties>());
            Assert.NotSame(roof.ShapeProps, edited);
            Assert.Same(buffer, edited.TheRoofBuffer);
        }

        [Fact]
        public void SteelGirderIsRefusedWhereTheSectionTableGivesNoSection()
        {
            Document doc = new Document();
            BaseSteelGirderProperties properties = new BaseSteelGirderProperties { Series = "kHR", Size = "", Name = "Girder" };

            // The kHR rows are blank: size "" matches all of them, so the table gives no section.
            BaseArgumentNullException refused = Assert.Throws<BaseArgumentNullException>(
                () => new BaseSteelGirder(doc, Matrix34.Translation(new Vector3(1, 2, 3)), 4.0, properties));
            // A blank size matches every blank kHR row, so no single section is found and the
            // constructor throws.
            Assert.Contains("Steelseries was not found!", refused.Message);
        }

        [Fact]
        public void BattenAxesAreCutToTheRoofSurfaceTheyCross()
        {
            CyRoofSurface surface = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(6, 0, 0), new Vector3(3, 3, 0) })
                surface.Points.Add(p);
            RayXYZArray axes = new RayXYZArray();
            axes.Add(new RayXYZ(true, new Vector3(-1, 1, 0), new Vector3(7, 1, 0)));
            axes.Add(new RayXYZ(true, new Vector3(-1, 4, 0), new Vector3(7, 4, 0)));

            RayXYZArray pieces = AxisClipping.ClippAxisList(axes, surface);

            // The lower axis runs over the surface from x 1 to 5; the upper one passes above its top.
            RayXYZ piece = Assert.Single(pieces.Rays);
            // The triangle's left edge runs from (0,0) to (3,3) and its right edge from (6,0) to
            // (3,3), so at y 1 they give x 1 and x 5. The y 4 axis lies wholly above the apex at y
            // 3 and leaves no piece.
            Assert.Equal(new[] { 1.0, 1.0, 5.0, 1.0 }, new[] { piece.Org.x, piece.Org.y, piece.End.x, piece.End.y }.Select(v => System.Math.Round(v, 6)));
        }

        private static Poly3 Outline(params Vector3[] points)
        {
            Poly3 outline = new Poly3();
            foreach (Vector3 p in points)
                outline.Points.Add(p);
            return outline;
        }

        /// <summary>
        /// Sections are read in child order, and rounding to 6 decimals removes floating-point
        /// noise before the string comparison.
        /// </summary>
        private static string[] Starts(BaseRoofShape roof)
        {
            return roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1)
                .Select(p => System.Math.Round(p.x, 6) + "," + System.Math.Round(p.y, 6)).ToArray();
        }

        /// <summary>
        /// Answers one modal dialog that is expected to appear later: the timer polls every 50 ms
        /// and sets DialogResult on the dialog it finds, which closes a form shown modally.
        /// </summary>
        private static void Answer(DialogResult result)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form in OpenForms is taken as the dialog to answer.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                // The timer is disposed before the answer is set, so a later tick cannot answer a
                // second dialog.
                timer.Dispose();
                dialog.DialogResult = result;
            };
            timer.Start();
        }

        [Fact]
        public void ATopViewLineSelectsABeamOnlyWhereItCrossesTheBeam()
        {
            Document doc = new Document();
            BFoil foil = new BFoil(doc, "Beams");
            // A beam along x from the origin, 2 long.
            AECNcNodeElement beam = new AECNcNodeElement(doc) { Bough = new NcBough(null) { Matrix = new Matrix34() } };
            beam.Bough.SetParaDouble("LX", 2.0);
            foil.BaseObjectList.Add(beam);
            ToolBeamsOnLine tool = new ToolBeamsOnLine(doc, foil, "Beams on line", null);
            // The top view's map passes the start point (1,-1) of the selecting line to the tool.
            tool.HandlePoint(new ViewManTopView(doc, null).CreateViewMap(null), new Vector3(1, -1, 0));

            // The line at x 1 crosses the beam's axis at (1,0), inside its length from 0 to 2, so
            // exactly one beam is found.
            Assert.Single(tool.GetBeamsOnLine(new Line3(new Vector3(1, -1, 0), new Vector3(1, 1, 0))));
            // Across the axis 1 beyond the beam's end.
            Assert.Empty(tool.GetBeamsOnLine(new Line3(new Vector3(3, -1, 0), new Vector3(3, 1, 0))));
        }
    }
}
