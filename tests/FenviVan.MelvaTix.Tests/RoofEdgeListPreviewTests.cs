/*
 * Checks the roof edge list preview. One roof with a single four-edge surface is summed by
 * RoofEdgeListElements, and the dialog is shown so its list view rows and storey group can be read
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofEdgeListPreviewTests
    {
        [Fact]
        public void PreviewDialogShowsTheEdgeLengthsOfEachRoofUnderItsStorey()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
            BaseRoofShape roof = new BaseRoofShape(doc, story, new RoofShapeProperties());
            CyRoofSurface surface = new CyRoofSurface();
            // The sums asserted below fit each type covering the stretch from its point to the
            // next, closing back to the first. The eaves from (0,0,0) to (10,0,0) is 10, a slope
            // rising 3 over 4 across is 5, and the hole edge at y 4 is 10.
            surface.Add(new CyRoofEdge(0, 0, 0, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.Eaves }));
            surface.Add(new CyRoofEdge(10, 0, 0, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.HalfRidge }));
            surface.Add(new CyRoofEdge(10, 4, 3, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.HoleIn }));
            surface.Add(new CyRoofEdge(0, 4, 3, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.HalfRidge }));
            roof.BaseObjectList.Add(new BaseRoofSurface(doc, new RoofSurfaceProperties(), surface));
            BaseObjectCollList roofs = new BaseObjectCollList();
            roofs.Add(roof);
            List<StoryWithRoofElements> list = new RoofEdgeListElements(roofs).GetRoofEdgeList();

            using (RoofEdgeListPreviewDlg dlg = new RoofEdgeListPreviewDlg(list))
            {
                // Shown, not run modally, so the test can read the controls and close the dialog
                // itself.
                dlg.Show();
                ListView view = dlg.Controls.OfType<ListView>().Single();
                string[][] rows = view.Items.Cast<ListViewItem>()
                    .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();

                Assert.Equal(ResourceHelper.GetString("strRoofEdgeList"), dlg.Text);
                Assert.Equal("Ground floor", view.Groups.Cast<ListViewGroup>().Single().Header);
                // Row 0 is a title row; the roof itself is row 1, named with its number.
                Assert.Equal(ResourceHelper.GetString("strRoofEdgeListTitle"), rows[0][0]);
                // name, vergeLeft, vergeRight, eaves, ridge, halfRidge (2 x 5 m slope), angle, valley, hole
                Assert.Equal(new[] { ResourceHelper.GetString("strRoof") + " 1", "0", "0", "10", "0", "10", "0", "0", "10" }, rows[1]);
                dlg.Close();
            }
        }
    }
}
