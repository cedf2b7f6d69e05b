/*
 * Tests that a roof built from a plan polygon gets one section per outline edge, and that moving,
 * turning and mirroring the roof carry those sections along. They also test that a free-timber
 * roof's parts list dialog shows the beams hung under it. Each roof is checked through Starts,
 * which reads the start point of every section's reference edge in child order. Dialogs are
 * answered by Answer, which polls for the modal form and has to be armed before the call that
 * shows it, because that call blocks until the form closes.
 */
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofShapeTests
    {
        [Fact]
        public void RoofFromPolygonIsInsertedAndItsOutlineFollowsMoveRotateAndMirror()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
            Poly3 outline = new Poly3();
            outline.Points.Add(new Vector3(0, 0, 0));
            outline.Points.Add(new Vector3(0, 6, 0));
            outline.Points.Add(new Vector3(10, 6, 0));
            outline.Points.Add(new Vector3(10, 0, 0));
            BaseRoofShape roof = new BaseRoofShape(doc, story, outline, new RoofShapeProperties());

            // Entered clockwise, so the roof turns the outline round: one section per edge, counter-clockwise.
            Assert.Equal(new[] { "10,0", "10,6", "0,6", "0,0" }, Starts(roof));

            // ShowDialog blocks, so the timer has to be running before it is called; the timer's
            // tick then closes the dialog with OK.
            Answer(DialogResult.OK);
            Assert.Equal(DialogResult.OK, roof.ShowDialog(null));
            // Surfaces and solid geometry are built before Insert places the roof on the story's
            // current foil, which the next assert then searches.
            roof.RebuildSurfaces(true);
            roof.ConstructSolidGeometryEx(true, true);
            doc.Insert(roof, story.CurrentFoil);
            Assert.Contains(roof, story.CurrentFoil.BaseObjectList.Cast<object>());

            // Only x and y are compared, so the z of 5 does not show: (10,0) becomes (11,2) and
            // (0,6) becomes (1,8).
            roof.Move(new Vector3(1, 2, 5), false);
            Assert.Equal(new[] { "11,2", "11,8", "1,8", "1,2" }, Starts(roof));

            // The starts turn a quarter turn about (1,2) in the direction the asserts show:
            // (11,2), 10 to the right of the centre, ends 10 above it at (1,12), and (11,8) ends
            // at (-5,12).
            roof.Rotate(new Vector3(1, 2, 0), new Vector3(0, 0, 1), -System.Math.PI / 2, false);
            Assert.Equal(new[] { "1,12", "-5,12", "-5,2", "1,2" }, Starts(roof));

            // Mirroring negates x. Each edge now starts at its old end and the sections come in
            // reverse order, so (1,12),(-5,12),(-5,2),(1,2) gives -1,12 then -1,2, 5,2 and 5,12,
            // and the outline turns counter-clockwise again.
            roof.Mirror(new Vector3(0, 0, 0), new Vector3(1, 0, 0), false);
            Assert.Equal(new[] { "-1,12", "-1,2", "5,2", "5,12" }, Starts(roof));
        }

        [Fact]
        public void TimberPartsListOfAFreeTimberRoofListsItsBeams()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties { IsFreeTimberWork = true });
            AECNcNodeElement rafter = new AECNcNodeElement(doc);
            rafter.Bough = new NcBough(null) { Name = "Rafter 1" };
            roof.AddChildElement(rafter, false);

            // The look callback sets shown while the timer is ticking inside the dialog's modal
            // loop, so it is set before ShowTimberPartsList returns.
            Form shown = null;
            Answer(DialogResult.OK, f => shown = f);
            roof.ShowTimberPartsList();

            ListView parts = (ListView)shown.Controls["lvParts"];
            Assert.Equal("Rafter 1", parts.Items.Cast<ListViewItem>().Single().Text);
        }

        /// <summary>
        /// The values are rounded to 6 places so that rotation error such as cos(π/2) not being
        /// exactly zero does not leave digits like 1.0000000001 in the strings.
        /// </summary>
        private static string[] Starts(BaseRoofShape roof)
        {
            return roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>()
                .Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1)
                .Select(p => System.Math.Round(p.x, 6) + "," + System.Math.Round(p.y, 6)).ToArray();
        }

        private static void Answer(DialogResult result)
        {
            Answer(result, f => { });
        }

        private static void Answer(DialogResult result, System.Action<Form> look)
        {
            // A 50 ms WinForms timer only ticks while a message loop runs, which here is the loop
            // of the dialog being shown.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The last modal, visible open form is taken. Until the dialog has appeared there
                // is none, and the tick returns and tries again.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                // The timer is disposed before the dialog is answered so that it fires once and
                // cannot close a later dialog.
                timer.Dispose();
                // look sees the form while it is still open, because setting DialogResult on a
                // modal form closes it.
                look(dialog);
                dialog.DialogResult = result;
            };
            timer.Start();
        }
    }
}
