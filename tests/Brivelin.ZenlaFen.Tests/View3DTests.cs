using System.Diagnostics;
using System.Drawing;
using System.IO;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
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
            var log = new LogListener();
            Trace.Listeners.Add(log);
            IGeometryNode box = SceneManager.CreateGeometryNode();
            int[][] faces = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
            foreach (int[] face in faces)
            {
                foreach (int corner in face)
                {
                    box.AddVertex((corner & 1) * 2 - 1, (corner & 2) - 1, (corner & 4) / 2 - 1, 0, 0);
                }
                box.AddFace();
            }
            try
            {
                Document document = m_program.NewDocument();
                SceneManager.SceneGraph.AddObject(box);
                m_program.Click("New3DView");
                var viewMap = (ViewMap3D)Application.ActiveView.ViewMap;
                viewMap.ViewControl.Refresh();

                // The view shows the scene manager's scene; it drew it on paint in its own GL context.
                Assert.Same(SceneManager.SceneGraph, viewMap.SceneGraph);
                Assert.True(viewMap.SceneRenderer.HasContext);
                Assert.DoesNotContain("No GL context", log.Text);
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
                Trace.Listeners.Remove(log);
                SceneManager.SceneGraph.RemoveObject(box);
            }
        }

        [Fact]
        public void A3DViewDrawsTheDocumentsLibraryObjectWhereItIs()
        {
            // A library object's file: a cube of side 1 around its origin.
            IGeometryNode cube = SceneManager.CreateGeometryNode();
            foreach (int[] face in new[] { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } })
            {
                foreach (int corner in face)
                {
                    cube.AddVertex((corner & 1) - 0.5, (corner & 2) / 2 - 0.5, (corner & 4) / 4 - 0.5, 0, 0);
                }
                cube.AddFace();
            }
            SceneManager.WriteSceneNode(cube, Path.Combine(m_program.TempFolder, "Cube.cyg"));
            Document document = m_program.NewDocument();
            int count = SceneManager.SceneGraph.Objects.Count;
            BMeshObject placed = m_program.PlaceObject("Cube", 0, 0);
            m_program.Click("New3DView");
            var viewMap = (ViewMap3D)Application.ActiveView.ViewMap;
            Assert.True(IsDrawnAtCentre(viewMap));

            // Moved away, it leaves the view's centre; with its document closed it leaves the scene.
            document.Select(placed, false);
            m_program.Click("MoveSelection");
            m_program.HandPoint(0, 0);
            m_program.HandPoint(40, 0);
            Assert.False(IsDrawnAtCentre(viewMap));
            Assert.Equal(count + 1, SceneManager.SceneGraph.Objects.Count);
            Application.DocManager.CloseDocument(document);
            Assert.Equal(count, SceneManager.SceneGraph.Objects.Count);
        }

        private static bool IsDrawnAtCentre(ViewMap3D viewMap)
        {
            Bitmap image = viewMap.SceneRenderer.RenderToImage(viewMap.SceneGraph, viewMap.Camera, 101, 101);
            return image.GetPixel(50, 50).ToArgb() != viewMap.Renderer.BackgroundColor.ToArgb();
        }

        private class LogListener : TraceListener
        {
            public string Text = string.Empty;
            public override void Write(string message) { Text += message; }
            public override void WriteLine(string message) { Text += message; }
        }
    }
}
