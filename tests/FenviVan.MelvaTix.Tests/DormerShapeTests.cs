/*
 * Tests how a dormer joins a roof. A rectangular roof is inserted into a story, and a dormer is
 * built from three unit template sections, hung under the roof's last section and laid out by a
 * tree update. The checks cover its parent chain, the reference edges its sections end up with,
 * and that the static DormerMove event fires only for a pivot mutation. The event's subscriber
 * list is swapped out by reflection and put back in a finally block, so handlers from other tests
 * neither run here nor get lost.
 */
using Brivelin.CyAEC.Elements.Roof;
using System.Linq;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class DormerShapeTests
    {
        [Fact]
        public void DormerInsertedIntoARoofSectionLaysItsSectionsOnTheSectionEdgeAndRaisesDormerMove()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            Poly3 outline = new Poly3();
            outline.Points.Add(new Vector3(0, 0, 0));
            outline.Points.Add(new Vector3(0, 6, 0));
            outline.Points.Add(new Vector3(10, 6, 0));
            outline.Points.Add(new Vector3(10, 0, 0));
            BaseRoofShape roof = new BaseRoofShape(doc, story, outline, new RoofShapeProperties());
            doc.Insert(roof, story.CurrentFoil);
            // The eaves section that runs from (0,0) to (10,0).
            BaseRoofSection eaves = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().Last();

            DormerShapeProperties props = new DormerShapeProperties { LocalPosition = new Vector2(2, 0), Width = 3.0 };
            BaseDormerShape dormer = new BaseDormerShape(doc, eaves.SectionProperties.Data, false, new[] { props });
            RoofSectionList templates = new RoofSectionList();
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(0, 0, 0, 1, 0, 0) });
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(0, 1, 0, 0, 0, 0) });
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(1, 0, 0, 1, 1, 0) });
            // Each template becomes one child section, so three templates give three sections
            // before the dormer has any place in the roof.
            dormer.CreateShapeStructure(templates);
            Assert.Equal(3, dormer.FindChildren(typeof(BaseRoofSection), false).Count);

            dormer.InsertIntoRoof(eaves);
            Assert.Same(eaves, dormer.FindParent(typeof(BaseRoofSection)));
            Assert.Same(roof, dormer.FindParent(typeof(BaseRoofShape)));

            // The tree update lays the front, left and right sections on the eaves at local x 2, width 3.
            dormer.UpdateTree(Document.UndoMode.Standard, null, false, false, false);
            // The unit templates are scaled along x by the width and shifted by the local x, while
            // y is kept. Template (0,0)-(1,0) becomes (2,0)-(5,0), and template (1,0)-(1,1)
            // becomes (5,0)-(5,1).
            Assert.Equal(new[] { "2,0 5,0", "2,1 2,0", "5,0 5,1" }, dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Line3)s.SectionProperties.Data.ReferenceEdge).Select(e => Xy(e.p1) + " " + Xy(e.p2)).ToArray());

            object moved = null;
            DormerObjectEventHandler handler = (object sender, out DormerObjectEventArgs e) => { moved = sender; e = new DormerObjectEventArgs(); };
            // Only this handler: a loaded roof plug-in (another test's program start) answers with its tool in the active view.
            System.Reflection.FieldInfo subscribers = typeof(BaseDormerShape).GetField("DormerMove", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            object others = subscribers.GetValue(null);
            subscribers.SetValue(null, null);
            BaseDormerShape.DormerMove += handler;
            try
            {
                // A pivot mutation hands back no tool and raises DormerMove with the dormer as
                // sender; an internal mutation raises nothing.
                Assert.Null(dormer.GetMutationTool(Modifications.PIVOT));
                Assert.Same(dormer, moved);
                moved = null;
                dormer.GetMutationTool(Modifications.INTERNAL);
                Assert.Null(moved);
            }
            finally
            {
                BaseDormerShape.DormerMove -= handler;
                // Writes the saved delegate back, so the subscribers present before the test are
                // restored.
                subscribers.SetValue(null, others);
            }
        }

        private static string Xy(Vector3 p)
        {
            // Rounding to six places hides floating-point noise, and whole numbers print bare, so
            // a point at (2.0000000001, 0) becomes "2,0".
            return System.Math.Round(p.x, 6) + "," + System.Math.Round(p.y, 6);
        }
    }
}
