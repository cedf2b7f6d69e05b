using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyUtil;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// Class implementing scale tool for imported drawing.
    /// </summary>
    public class ScaleDrawingTool : ToolTwoPoints
    {
        /// <summary>
        /// Reference to drawing to scale.
        /// </summary>
        private readonly BaseObject m_drawing;

        /// <summary>
        /// Constructs new instance.
        /// </summary>
        /// <param name="objectToScale">Drawing to be scaled.</param>
        /// <param name="undoText">Undo description.</param>
        public ScaleDrawingTool(BaseObject objectToScale, string undoText)
            : base(objectToScale.Document, objectToScale.Foil, undoText, null, ExclusiveMode.Constant)
        {
            // Do not force to use working plane.
            restrictToWorkingPlane = false;

            // Store reference to drawing.
            m_drawing = objectToScale;

            // Prepare cursor.
            cursor = new CursorStandard(this, CursorStandard.CursorType.Move);
        }

        /// <summary>
        /// Called on transfer point.
        /// </summary>
        /// <param name="point">New point.</param>
        /// <returns>Transfer result.</returns>
        protected override Result TransferPoint(Vector3 point)
        {
            // Call base implementation.
            Result result = base.TransferPoint(point);
            // Only a finished two-point pick reaches the scaling step; intermediate results are
            // passed through unchanged.
            if (result != Result.Finish)
                return result;

            // Stretch scale factor required to make current distance equal to distance
            // measured during wizard.
            double dScaleZoom = (CurrentPoint - StartPoint).Length;
            // Two picks of one point measure nothing to scale by; the next pick starts a new pair.
            if (dScaleZoom == 0)
                return result;

            // Convert this value to unit string.
            EditValueDialog dialog = new(dScaleZoom);
            // This plain-number fallback is used when no second display unit is set.
            string strValue = dScaleZoom.ToString();
            Unit unit = Application.Settings.Unit.Units[1];
            if (unit is not null)
                strValue = unit.FormatValue(dScaleZoom, true);

            // Setup dialog
            dialog.Text = string.Format("{0} {1}", ResourceHelper.GetString("strScaleTitle"), strValue);
            dialog.Description = ResourceHelper.GetString("strScaleDescription");

            // Cancelling the dialog leaves the drawing unchanged.
            if (dialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
            {
                // Cast drawing and see whether drawing actually could be treated as such.
                if (m_drawing is not BAcadDrawing pDrawing)
                    return result;

                // Update drawing object.
                bool bUpdating = m_drawing.InitializeUpdate();

                // Both property sets are required; if either is missing the update is opened and
                // closed without any change.
                SymbolProperties? symbolProps = pDrawing.Props;
                AcadDrawingProperties? drawingProps = pDrawing.DrawingProps;

                // The factor is the entered length divided by the picked distance: picking 50 and
                // entering 100 gives 2, doubling both scales.
                if (symbolProps is not null && drawingProps is not null)
                {
                    // Compute new scale factor on the fly.
                    double dScale = dialog.CurrentValue / dScaleZoom;

                    // Set up new factors and apply scaling.
                    drawingProps.ScaleX *= dScale;
                    // The factor is multiplied into the existing scales, so repeated rescaling
                    // accumulates, and ApplyScaling gets the totals.
                    drawingProps.ScaleY *= dScale;
                    symbolProps.ApplyScaling(drawingProps.ScaleX, drawingProps.ScaleY);

                    // Force drawing to refresh.
                    pDrawing.FireAppliedData(null);
                }

                // Finalize update.
                m_drawing.FinalizeUpdate(bUpdating);
            }

            // ... and return this misc result.
            return result;
        }
    }
}
