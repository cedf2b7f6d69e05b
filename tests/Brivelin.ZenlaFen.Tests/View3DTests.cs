/*
 * Checks that 3D views draw the global SceneManager scene through its renderer, first with a box
 * added directly to the scene graph and then with a document's wall and library object. Drawing is
 * judged by rendering the view's camera into a 101 x 101 bitmap and comparing the centre pixel
 * with the renderer's background colour. Objects added to the shared scene graph are removed
 * again, and closing a document must leave the scene's object count as it was before.
 */
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    [Collection("Program")]
    public class View3DTests
    {
        private readonly ProgramFixture m_program;

        public View3DTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void ANew3DViewDrawsTheScenesBoxThroughTheCoresRenderer()
        {
            // The listener collects every trace message, so the test can check that no "No GL
            // context" message was written while the view painted.
            var log = new LogListener();
            Trace.Listeners.Add(log);
            IGeometryNode box = SceneManager.CreateGeometryNode();
            // Six faces of a cube whose corners are numbered 0 to 7, with four corner indices per
            // face.
            int[][] faces = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
            foreach (int[] face in faces)
            {
                foreach (int corner in face)
                {
                    // The bits of the corner index give the coordinates: bit 1 picks x = -1 or 1,
                    // bit 2 picks y, and bit 4 picks z. For example, corner 6 has bits 2 and 4 set
                    // and gives (-1, 1, 1).
                    box.AddVertex((corner & 1) * 2 - 1, (corner & 2) - 1, (corner & 4) / 2 - 1, 0, 0);
                }
                box.AddFace();
            }
            try
            {
                Document document = m_program.NewDocument();
                // The box is added to the global scene graph before the view is made, and the
                // finally block removes it again because the graph is shared across tests.
                SceneManager.SceneGraph.AddObject(box);
                m_program.Click("New3DView");
                var viewMap = (ViewMap3D)Application.ActiveView.ViewMap;
                // Refresh forces a paint, so the renderer has drawn once in the view's own context
                // before the checks run.
                viewMap.ViewControl.Refresh();

                // The view shows the scene manager's scene; it drew it on paint in its own GL context.
                Assert.Same(SceneManager.SceneGraph, viewMap.SceneGraph);
                Assert.True(viewMap.SceneRenderer.HasContext);
                Assert.DoesNotContain("No GL context", log.Text);
                // With the camera on the box, the centre pixel (50, 50) must differ from the
                // background while the corner pixel (1, 1) must match it.
                Bitmap image = viewMap.SceneRenderer.RenderToImage(viewMap.SceneGraph, viewMap.Camera, 101, 101);
                Assert.NotEqual(viewMap.Renderer.BackgroundColor.ToArgb(), image.GetPixel(50, 50).ToArgb());
                Assert.Equal(viewMap.Renderer.BackgroundColor.ToArgb(), image.GetPixel(1, 1).ToArgb());

                // The view's window going away detaches the renderer.
                ((System.Windows.Forms.Form)viewMap.View).Dispose();
                Assert.Null(viewMap.SceneRenderer);
                Application.DocManager.CloseDocument(document);
            }
            finally
            {
                // The listener and the box are removed in finally, so neither reaches later tests
                // even when an assertion fails.
                Trace.Listeners.Remove(log);
                SceneManager.SceneGraph.RemoveObject(box);
            }
        }

        [Fact]
        public void A3DViewDrawsTheDocumentsWallAndLibraryObject()
        {
            // WriteCube writes a library object named Cube, which PlaceObject later places by that
            // name.
            m_program.WriteCube("Cube");
            Document document = m_program.NewDocument();
            // This is the scene graph's object count before the document adds anything; it is
            // compared again once the document is closed.
            int count = SceneManager.SceneGraph.Objects.Count;
            // A wall drawn by two points with 016's outer wall and its two-point how-tool (What and How bars).
            ToolsData outerWall = ((IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.Cast<CategoryToolsData>()
                                  .SelectMany(c => c.CategoryTools).SelectMany(t => t.SubOrHowTools ?? new ToolsDataList()).First(t => t.ToolName == "strWallOuter");
            m_program.Click(outerWall.ToolID.ToString());
            // The what-tool is clicked first, then its two-point how-tool; the hand points (-2, 0)
            // and (2, 0) then give a wall 4 long centred on the origin.
            m_program.Click(outerWall.SubOrHowTools.Single(t => t.ToolName == "strTwoPoints").ToolID.ToString());
            m_program.HandPoint(-2, 0);
            m_program.HandPoint(2, 0);
            BMeshObject placed = m_program.PlaceObject("Cube", 10, 10);
            m_program.Click("New3DView");
            var viewMap = (ViewMap3D)Application.ActiveView.ViewMap;

            // (0, 0, 1) lies inside the wall one unit up, (10, 10, 0) lies on the placed cube, and
            // (5, 5, 0) is empty floor between the two.
            Assert.True(IsDrawnAt(viewMap, new Vector3(0, 0, 1)));
            Assert.True(IsDrawnAt(viewMap, new Vector3(10, 10, 0)));
            Assert.False(IsDrawnAt(viewMap, new Vector3(5, 5, 0)));
            // Moved away, the object leaves its place in the view; with its document closed the scene is as before.
            document.Select(placed, false);
            m_program.Click("MoveSelection");
            // The move runs from (10, 10) to (30, 10), shifting the cube 20 along x and leaving
            // (10, 10) empty.
            m_program.HandPoint(10, 10);
            m_program.HandPoint(30, 10);
            Assert.False(IsDrawnAt(viewMap, new Vector3(10, 10, 0)));
            Application.DocManager.CloseDocument(document);
            Assert.Equal(count, SceneManager.SceneGraph.Objects.Count);
        }

        /// <summary>Whether the view, looking at the point from above its front left, draws something there.</summary>
        private static bool IsDrawnAt(ViewMap3D viewMap, Vector3 point)
        {
            // The eye sits 10 back in x and y and 8 above the point, and the camera looks at the
            // point, so the point renders at the centre pixel (50, 50) of the 101 x 101 image.
            viewMap.Target = point;
            viewMap.Eye = new Vector3(point.x - 10, point.y - 10, point.z + 8);
            Bitmap image = viewMap.SceneRenderer.RenderToImage(viewMap.SceneGraph, viewMap.Camera, 101, 101);
            // A centre pixel of exactly the background colour counts as nothing drawn at the
            // point.
            return image.GetPixel(50, 50).ToArgb() != viewMap.Renderer.BackgroundColor.ToArgb();
        }

        /// <summary>
        /// The trace listener appends every message to Text; WriteLine adds no line break, so
        /// messages run together, which the substring check does not mind.
        /// </summary>
        private class LogListener : TraceListener
        {
            public string Text = string.Empty;
            public override void Write(string message) { Text += message; }
            public override void WriteLine(string message) { Text += message; }
        }
    }
}
