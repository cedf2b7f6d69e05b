/*
 * Checks two merge group behaviours: replacing one member roof through the group, and the dissolve
 * task a member roof offers in the document tree. Both tests build two adjoining rectangles 5
 * deep, from x 0 to 6 and from 6 to 10. They put them in a group inserted into the story's current
 * foil, then look at what the foil and the group hold afterwards.
 */
using System.Linq;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofMergeGroupTests
    {
        [Fact]
        public void RoofOfAMergeGroupIsReplacedAndTheGroupGoesBackIntoItsFoil()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            BaseRoofShape left = Roof(doc, story, 0, 6);
            BaseRoofShape right = Roof(doc, story, 6, 10);
            BaseRoofMergeGroup group = new BaseRoofMergeGroup(doc, story);
            group.AddChildElement(left, false);
            group.AddChildElement(right, false);
            doc.Insert(group, story.CurrentFoil);

            // Replaced without a main window: another test's window may still be registered with the core.
            var window = Application.MDIParent;
            Application.MDIParent = null;
            try
            {
                // The replacement outline runs to x 12. The group keeps the same right roof
                // object, which takes over the new outline instead of being swapped out.
                Assert.True(group.ReplaceRoofInDocument(new BaseRoofMergeGroup.DocumentReplaceParameter(right, Roof(doc, story, 6, 12), false)));
            }
            finally
            {
                Application.MDIParent = window;
            }

            Assert.Contains(group, story.CurrentFoil.BaseObjectList.Cast<object>());
            Assert.Equal(new[] { left, right }, group.FindChildren(typeof(BaseRoofShape), false).Cast<BaseRoofShape>());
            // The right roof's sections now start at the corners of the 6 to 12 rectangle, in the
            // outline's order.
            Assert.Equal(new[] { "6,0", "12,0", "12,5", "6,5" }, right.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1).Select(p => p.x + "," + p.y));
        }

        [Fact]
        public void DissolveTaskOfAConflatedRoofLeavesItsRoofsStandaloneInTheFoil()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            BaseRoofShapeEx left = new BaseRoofShapeEx(doc, story, Outline(0, 6), new RoofShapeProperties());
            BaseRoofShapeEx right = new BaseRoofShapeEx(doc, story, Outline(6, 10), new RoofShapeProperties());
            // Sets bit 1 of the merge-group flag on both roofs; the dissolve task clears it back
            // to 0.
            left.ShapeProps.IsMergeGroupElement |= 1;
            right.ShapeProps.IsMergeGroupElement |= 1;
            BaseRoofMergeGroup group = new BaseRoofMergeGroup(doc, story);
            group.AddChildElement(left, false);
            group.AddChildElement(right, false);
            doc.Insert(group, story.CurrentFoil);

            // The task as the document tree gets it from the roof.
            CustomTaskList tasks = new CustomTaskList();
            Assert.True(((ICustomTaskProvider)right).AddCustomTasks(tasks));
            // Exactly one task is offered. Clicking it with the right roof as sender dissolves the
            // group for both roofs, not only that one.
            tasks.Single().OnClick(right, System.EventArgs.Empty);

            // Only parentless objects are compared, so the result is the two roofs, left before
            // right, standing directly in the foil.
            Assert.Equal(new object[] { left, right }, story.CurrentFoil.BaseObjectList.Where(o => o.Parent == null).Cast<object>());
            Assert.Empty(group.Children);
            Assert.All(new[] { left, right }, r => Assert.Equal(0, r.ShapeProps.IsMergeGroupElement));
        }

        private static BaseRoofShape Roof(Document doc, BStory story, double x1, double x2)
        {
            return new BaseRoofShape(doc, story, Outline(x1, x2), new RoofShapeProperties());
        }

        /// <summary>
        /// Rectangle from x1 to x2 and from 0 to 5 in y, listed counter-clockwise from (x1, 0) at
        /// height 0.
        /// </summary>
        private static Poly3 Outline(double x1, double x2)
        {
            Poly3 outline = new Poly3();
            outline.Points.Add(new Vector3(x1, 0, 0));
            outline.Points.Add(new Vector3(x2, 0, 0));
            outline.Points.Add(new Vector3(x2, 5, 0));
            outline.Points.Add(new Vector3(x1, 5, 0));
            return outline;
        }
    }
}
