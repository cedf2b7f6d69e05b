/*
 * Checks the scene graph: how adding and removing nodes fills and empties the scene's lists and
 * bounds and notifies the renderers in SceneManager.Renderers, how rays pick nodes, how scenes are
 * saved and loaded, and how node transforms combine. RecordingRenderer keeps every notification;
 * the constructor registers it and makes a fresh temp folder, and Dispose undoes both, since the
 * renderer list is shared by all tests. Box builds the cube used here and in RenderTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Xunit;

namespace App.Tests
{
    /// <summary>Records what a scene tells its renderers.</summary>
    internal class RecordingRenderer : IRenderer
    {
        /// <summary>
        /// Added and Removed keep display lists in call order; Transformed counts ObjectTransformed
        /// calls, and LastTransformed keeps the node from the latest one.
        /// </summary>
        public readonly List<IDisplayList> Added = new List<IDisplayList>();
        public readonly List<IDisplayList> Removed = new List<IDisplayList>();
        public int Transformed;
        public ISceneNode LastTransformed;

        public void ObjectAddedToSceneGraph(IDisplayListList displayLists) { Added.AddRange(displayLists); }
        public void ObjectRemovedFromSceneGraph(IDisplayListList displayLists) { Removed.AddRange(displayLists); }
        public void ObjectTransformed(ISceneNode node) { Transformed++; LastTransformed = node; }
    }

    [Collection("Scene")]
    public class SceneTests : IDisposable
    {
        private readonly RecordingRenderer renderer = new RecordingRenderer();
        private readonly ISceneGraph scene = SceneManager.CreateSceneGraph();
        /// <summary>
        /// Format N gives the Guid as 32 hex digits without dashes, so each test instance gets its
        /// own folder, which Dispose deletes with all its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AppTests" + Guid.NewGuid().ToString("N"));

        public SceneTests()
        {
            SceneManager.Renderers.Add(renderer);
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            SceneManager.Renderers.Remove(renderer);
            Directory.Delete(folder, true);
        }

        /// <summary>A box from min to max, its faces counter-clockwise seen from outside.</summary>
        internal static IGeometryNode Box(Vector3 min, Vector3 max)
        {
            IGeometryNode box = SceneManager.CreateGeometryNode();
            // The bits of each corner number pick min or max per axis: bit 0 for x, bit 1 for y,
            // bit 2 for z, so corner 5 (binary 101) is (max.x, min.y, max.z), and face {0, 2, 3,
            // 1} is the z = min side. The last two AddVertex arguments repeat bits 0 and 1, so
            // corner 6 passes (0, 1).
            int[][] faces = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
            foreach (int[] face in faces)
            {
                foreach (int corner in face)
                    box.AddVertex((corner & 1) == 0 ? min.x : max.x, (corner & 2) == 0 ? min.y : max.y, (corner & 4) == 0 ? min.z : max.z,
                        corner & 1, (corner >> 1) & 1);
                box.AddFace();
            }
            return box;
        }

        [Fact]
        public void SceneListsFollowAddAndRemoveAndTellTheRenderers()
        {
            IGeometryNode box = Box(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            LightNode light = new LightNode { Position = new Vector3(0, 0, 5) };
            box.AddChild(light);
            Measurement3D measure = new Measurement3D { Node1 = box, Position1 = new Vector3(0, 0, 0), Node2 = box, Position2 = new Vector3(3, 0, 0) };
            box.Measures.Add(measure);
            box.Lines3D.Add(new ColoredLine3(new Vector3(), new Vector3(1, 0, 0), null));
            box.SnapPoints.Add(new Vector3(1, 1, 1));

            // Adding the box also brings its child light, its measurement, its line and its snap
            // points into the scene's lists.
            scene.AddObject(box);

            Assert.Equal(new[] { (ISceneNode)box }, scene.Objects);
            Assert.Equal(new[] { (ISceneNode)light }, scene.Lights);
            Assert.Equal(new[] { measure }, scene.Measures);
            Assert.Same(box, scene.Lines3D[0].ParentNode);
            Assert.Equal(new[] { (ISceneNode)box }, scene.SnapTargets);
            Assert.Equal(new[] { box.DisplayList }, renderer.Added);
            // The measurement's far end reaches past the box and counts toward the bounds.
            Assert.Equal(3.0, scene.WorldBounds.BoxMax.x, 9);

            // Moving the node marks the cached bounds dirty; the next read recomputes them.
            box.TransformControl.MoveBy(0, 0, 10);
            // The box top at z = 1, moved up by 10, gives 11.
            Assert.Equal(11.0, scene.WorldBounds.BoxMax.z, 9);

            // Removing the box takes out everything that adding it brought in, and the renderers
            // get the same display list back.
            scene.RemoveObject(box);

            Assert.Empty(scene.Objects);
            Assert.Empty(scene.Lights);
            Assert.Empty(scene.Measures);
            Assert.Empty(scene.Lines3D);
            Assert.Empty(scene.SnapTargets);
            Assert.Empty(scene.ObjectsWithSnapPoints);
            Assert.Equal(new[] { box.DisplayList }, renderer.Removed);
            Assert.True(scene.Empty);
        }

        [Fact]
        public void PickByRayReturnsTheNearestHit()
        {
            IGeometryNode near = Box(new Vector3(-1, 2, -1), new Vector3(1, 3, 1));
            IGeometryNode far = Box(new Vector3(-1, 6, -1), new Vector3(1, 7, 1));
            // The far box is added first, so getting the near one shows that distance, not the
            // order of adding, picks the hit.
            scene.AddObject(far);
            scene.AddObject(near);

            Ray ray = new Ray(new Vector3(0, -5, 0), new Vector3(0, 1, 0));
            ISceneNode hit = null;
            Vector3 pos = new Vector3(), nrm = new Vector3();
            int face;
            // The ray starts at y = -5 and goes toward +y, so it meets the near box's face at y =
            // 2 first; its length becomes 7, and the normal there points to -y.
            Assert.True(scene.GetRayIntersection(ray, (ISceneNode)null, ref hit, pos, nrm, null, out face));
            Assert.Same(near, hit);
            Assert.Equal(2.0, pos.y, 9);
            Assert.Equal(7.0, ray.length, 9);
            Assert.Equal(-1.0, nrm.y, 9);

            // Skipping the near box gives the far one; a ray that misses the bounds gives nothing.
            hit = null;
            // A fresh ray is built, because the first call left the length at 7, short of the far
            // box's face at distance 11.
            Assert.True(scene.GetRayIntersection(new Ray(new Vector3(0, -5, 0), new Vector3(0, 1, 0)), new SceneNodeList { near }, ref hit, pos, null, null, out face));
            Assert.Same(far, hit);
            hit = null;
            // At x = 5 the ray passes beside both boxes, which span x from -1 to 1, so hit stays
            // null and face is -1.
            Assert.False(scene.GetRayIntersection(new Ray(new Vector3(5, -5, 0), new Vector3(0, 1, 0)), (ISceneNode)null, ref hit, pos, null, null, out face));
            Assert.Null(hit);
            Assert.Equal(-1, face);
        }

        [Fact]
        public void SceneObjectsAreSavedAndReadBackAndMeasurementsCreated()
        {
            string file = Path.Combine(folder, "scene.obj");
            Assert.False(scene.SaveAsObject(file));

            scene.AddObject(Box(new Vector3(0, 0, 0), new Vector3(1, 1, 1)));
            scene.AddObject(Box(new Vector3(2, 0, 0), new Vector3(4, 1, 1)));
            Assert.True(scene.SaveAsObject(file));

            ISceneNode read = SceneManager.LoadSceneNode(file);
            // The loaded node holds one child per saved object. The second box reads back with 12
            // faces for Box's six four-corner faces, and its x reaches 4.
            Assert.Equal(2, read.ChildCount);
            Assert.Equal(12, read.GetChild(1).DisplayList.FaceCount);
            Assert.Equal(4.0, read.WorldBounds.BoxMax.x, 9);

            Measurement3D measure = scene.NewMeasure();
            Assert.Same(measure, scene.Measures[0]);
            // Index 5 is past the one measurement, so nothing is removed and nothing throws; index
            // 0 then removes the only measurement.
            scene.RemoveMeasure(5);
            scene.RemoveMeasure(0);
            Assert.Empty(scene.Measures);
        }

        [Fact]
        public void NodeTransformsMoveScaleRotateMirrorAndResetAndTellTheRenderers()
        {
            IGeometryNode box = Box(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            ITransformControl control = box.TransformControl;
            Assert.Same(box, control.Target);

            // Tracing the corner (1, 1, 1): scaling by 2 gives (2, 2, 2), and moving by 1 in x
            // gives (3, 2, 2).
            control.ScaleBy(2, 2, 2);
            control.MoveBy(new Vector3(1, 0, 0));
            Assert.Equal(new[] { 3.0, 2.0, 2.0 }, Corner(box));
            // A quarter turn about z maps (x, y) to (-y, x), so (3, 2) becomes (-2, 3).
            control.RotateZ(Math.PI / 2);
            Assert.Equal(new[] { -2.0, 3.0, 2.0 }, Corner(box));
            // The mirror negates x, giving (2, 3, 2); the translation (1, 0, 0), turned to (0, 1,
            // 0) by the rotation, keeps an x of 0.
            control.Mirror(new Vector3(0, 0, 0), new Vector3(1, 0, 0));
            Assert.Equal(new[] { 2.0, 3.0, 2.0 }, Corner(box));
            Assert.Equal(0.0, control.ExtractTranslate().x, 9);
            control.Reset();
            Assert.Equal(new[] { 1.0, 1.0, 1.0 }, Corner(box));
            // Scale, move, rotate, mirror and reset each notified the renderers once; reading the
            // translation did not.
            Assert.Equal(5, renderer.Transformed);

            // GetTransform hands out a copy: changing it moves nothing until it is set back.
            Transform3D copy = control.GetTransform();
            copy.Move(0, 0, 4);
            Assert.Equal(1.0, Corner(box)[2], 9);
            // Only SetTransform carries the copy's move of 4 into the node, which lifts the corner
            // from z 1 to 5 and marks the local transform dirty.
            control.SetTransform(copy);
            Assert.Equal(5.0, Corner(box)[2], 9);
            Assert.True(box.LocalTransform.Dirty);
        }

        [Fact]
        public void RenderersAreToldWhichNodeWasTransformed()
        {
            IGeometryNode box = Box(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            box.TransformControl.MoveBy(1, 0, 0);
            Assert.Same(box, renderer.LastTransformed);
        }

        /// <summary>The world position of the box's corner (1, 1, 1).</summary>
        private static double[] Corner(IGeometryNode box)
        {
            // Rounding to 9 digits lets the exact array comparisons pass despite small errors such
            // as that of cos(pi / 2).
            Vector3 p = new Vector3(1, 1, 1).Transformed(box.WorldTransform.Matrix);
            return new[] { Math.Round(p.x, 9), Math.Round(p.y, 9), Math.Round(p.z, 9) };
        }

        [Fact]
        public void ClearAndRemoveFollowTheSceneRules()
        {
            IGeometryNode kept = Box(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            // An internal node does not count toward Empty, and it survives ClearScene.
            kept.IsInternal = true;
            IGeometryNode other = Box(new Vector3(2, 0, 0), new Vector3(3, 1, 1));
            scene.AddObject(kept);
            Assert.True(scene.Empty);
            scene.AddObject(other);
            Assert.False(scene.Empty);

            // A measurement held by one node and pointing at another goes when that other node goes.
            Measurement3D measure = new Measurement3D { Node1 = kept, Position1 = new Vector3(), Node2 = other, Position2 = new Vector3() };
            kept.Measures.Add(measure);
            // The measurement sits on kept's list and on the scene's; removing other, its Node2,
            // drops it from the scene.
            scene.Measures.Add(measure);
            scene.RemoveObject(other);
            Assert.Empty(scene.Measures);

            // other is added again so that ClearScene has a non-internal node to drop; only kept
            // remains, and the bounds shrink to its max x of 1.
            scene.AddObject(other);
            scene.ClearScene();
            Assert.Equal(new[] { (ISceneNode)kept }, scene.Objects);
            Assert.Equal(1.0, scene.WorldBounds.BoxMax.x, 9);

            ISceneGraph copy = scene.Clone();
            // The clone holds the same node objects, and CopyValuesFrom rejects null with the
            // library's argument-null exception.
            Assert.Same(kept, copy.Objects[0]);
            Assert.Throws<Brivelin.CyUtil.BaseArgumentNullException>(() => scene.CopyValuesFrom(null));
        }
    }
}
