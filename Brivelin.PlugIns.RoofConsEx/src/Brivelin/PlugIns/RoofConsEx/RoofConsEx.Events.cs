using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx
{
    public partial class RoofConsEx
    {
        /// <summary>
        /// The free timber work check box of the roof's timber page: the roof's properties
        /// (e.data) take the state; switching it off drops the roof buffer, so the timber work is
        /// built anew from the roof.
        /// </summary>
        private static void setTimberWorkOnOff(FenviVan.MelvaTix.AECEventArgs e, bool on)
        {
            RoofShapeProperties shapeProps = e.data as RoofShapeProperties;
            if (shapeProps == null)
                return;
            shapeProps.IsFreeTimberWork = on;
            if (!on)
                shapeProps.TheRoofBuffer = null;
            e.returnedData = on;
        }

        /// <summary>
        /// A change of the roof's construction (rafters, trusses, hall construction) while timbers
        /// of the roof were placed by hand: the user is told that the hand-made construction
        /// exists and asked whether it may be replaced; returnedData holds the answer (true when
        /// the change may go on).
        /// </summary>
        private static void setAngleErrorOnIncorrectConstruction(FenviVan.MelvaTix.AECEventArgs e)
        {
            e.returnedData = true;
            RoofShapeProperties shapeProps = e.data as RoofShapeProperties;
            if (shapeProps == null)
                return;
            BaseRoofShapeEx roofShapeEx = shapeProps.TheRoofBuffer as BaseRoofShapeEx;
            if (roofShapeEx == null || !getAngleErrorOfToolRoofShapeExToBeam(roofShapeEx))
                return;
            string msg, title;
            getIncorrectConsTitleAndMessage(roofShapeEx, out msg, out title);
            e.returnedData = MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }
    }
}
