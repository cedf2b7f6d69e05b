/*
 * Renders small scenes with a renderer from SceneManager, then checks pixels of the output and
 * what the core writes to Trace. xUnit builds a new instance for each test, so each test gets its
 * own scene, renderer, camera and collector. The constructor hooks the collector into the
 * process-wide Trace listeners and aims the camera from (5, -7, 6) at the origin. Dispose clears
 * the scene, disposes the renderer and unhooks the collector.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Xunit;

namespace App.Tests
{
    /// <summary>Collects what the core logs.</summary>
    internal class LogCollector : TraceListener
    {
        /// <summary>
        /// Write and WriteLine each add a separate entry, so a message split over both calls
        /// becomes two entries, and the Contains checks below look inside one entry only.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        public override void Write(string message) { Lines.Add(message); }
        public override void WriteLine(string message) { Lines.Add(message); }
    }

    /// <summary>
    /// xUnit runs no two tests of one collection at once; SceneTests shares this collection, and
    /// both classes touch process-wide Trace or SceneManager state.
    /// </summary>
    [Collection("Scene")]
    public class RenderTests : IDisposable
    {
        private readonly ISceneGraph scene = SceneManager.CreateSceneGraph();
        private readonly SceneRendererBase renderer = SceneManager.CreateRenderer();
        private readonly LogCollector log = new LogCollector();
        private readonly ICameraNode camera = SceneManager.CreateCameraNode();

        public RenderTests()
        {
            Trace.Listeners.Add(log);
            camera.Position = new Vector3(5, -7, 6);
            camera.Target = new Vector3(0, 0, 0);
        }

        public void Dispose()
        {
            scene.ClearScene();
            renderer.Dispose();
            Trace.Listeners.Remove(log);
        }

        [Fact]
        public void ViewOfABoxWithLightsIsDrawnUnderXvfb()
        {
            IGeometryNode box = SceneTests.Box(new Vector3(-1, -1, -1), new Vector3(1, 1, 1));
            Bitmap bumps = new Bitmap(4, 4);
            // Fills the 4 by 4 map row by row: pixel (i % 4, i / 4) gets red 100 + 20 * x, so each
            // row runs 100, 120, 140, 160, and i = 6 gives pixel (2, 1) red 140.
            for (int i = 0; i < 16; i++)
                bumps.SetPixel(i % 4, i / 4, Color.FromArgb(100 + 20 * (i % 4), 128, 230));
            box.Material = new Material { BaseColor = new Color4(0.2, 0.4, 0.8), NormalMap = new Texture(bumps) };
            box.GhostOffset = new Vector3(0, 0, 0.5);
            box.SnapPoints.Add(new Vector3(1, -1, 1));
            IGeometryNode floor = SceneTests.Box(new Vector3(-4, -4, -1.2), new Vector3(4, 4, -1));
            ILightNode[] lights =
            {
                new LightNode { AmbientIntensity = 0.3, Position = new Vector3(3, -3, 4), Direction = new Vector3(-3, 3, -4), CastsShadows = true },
                new LightNode { Direction = new Vector3(-1, 2, -3), CastsShadows = true },
                new LightNode { Position = new Vector3(0, -3, 3), CastsShadows = true }
            };
            scene.AddObject(box);
            scene.AddObject(floor);
            foreach (ILightNode light in lights)
                scene.AddObject(light);
            renderer.ShowVertexNormals = true;
            renderer.ShowFaceNormals = true;

            using (Form form = new Form { ClientSize = new Size(160, 120) })
            {
                Panel view = new Panel { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                // Show creates the panel's window, and DoEvents lets its pending messages run
                // before the renderer attaches to it.
                Application.DoEvents();

                Assert.True(renderer.AttachTo(view));
                Assert.True(renderer.Render(scene, camera));
                // The camera aims at the origin, so the middle pixel (50, 50) of the 101 by 101
                // image falls on the box and must not be white, while pixel (1, 1) must stay
                // white.
                Bitmap image = renderer.RenderToImage(scene, camera, 101, 101);

                Assert.NotEqual(Color.White.ToArgb(), image.GetPixel(50, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(1, 1).ToArgb());
            }
            Assert.DoesNotContain(log.Lines, line => line.Contains("compile") || line.Contains("link") || line.Contains("not complete"));
        }

        [Fact]
        public void SnapPointDiscsOfSmallRadiusAreDrawn()
        {
            // A radius below 2 gave no slices and a division by zero: the disc was not drawn.
            IGeometryNode marker = SceneManager.CreateGeometryNode();
            marker.SnapPoints.Add(new Vector3(0, 0, 0));
            scene.AddObject(marker);
            renderer.SnapPointRadius = 1;
            renderer.SnapPointColor = new Color4(1.0, 0.0, 0.0);

            Bitmap image = renderer.RenderToImage(scene, camera, 101, 101);

            // The marker gets no vertices or faces, so only its snap disc at the origin can turn
            // the middle pixel red.
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(50, 50).ToArgb());
        }

        [Fact]
        public void ViewWithoutContextDoesNotDrawAndSaysSo()
        {
            scene.AddObject(SceneTests.Box(new Vector3(-1, -1, -1), new Vector3(1, 1, 1)));

            // This renderer was never attached to a control, so Render has no context to draw
            // with, returns false and logs why.
            Assert.False(renderer.Render(scene, camera));
            Assert.Contains(log.Lines, line => line.Contains("No GL context"));
        }
    }
}
