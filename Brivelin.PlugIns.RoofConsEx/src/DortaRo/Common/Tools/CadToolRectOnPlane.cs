/*
 * Picks a plane and a rectangle on it from clicks. The first point handed to TransferPoint sets
 * the reference plane. After that, one point gives the first corner and a later point gives the
 * second corner, which finishes the tool. The cursor and the status bar text change to show which
 * step the user is on.
 */
namespace DortaRo.Common.Tools
{
    /// <summary>
    /// Used to insert a rectangle on a plane sketched by first three points. 
    /// </summary>
    public class CadToolRectOnPlane : CadTool3dUniversal
    {
        public CadToolRectOnPlane(Brivelin.CyCore.Document doc,
                     Brivelin.CyCore.BFoil foil,
                     string undoText,
                     Brivelin.CyCore.Cursors.Cursor cursor)
            : base(doc, foil, undoText, cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode.NONE, Brivelin.CyCore.Tools.ToolPolygon.PolyType.Straight)
        {
            restrictToWorkingPlane = false;
            // With no reference plane set here, the first TransferPoint call goes to
            // SetReferencePlane.
            referencePlane = null;
        }

        protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            base.TransferPoint(point);
            if (Referenceplane == null)
            {
                SetReferencePlane(point);

                // to show selection cursor 
                UniversalCursor3D.CursorFlags = 0;
                // The flags are cleared first and then assigned, so only the crosswire is shown
                // while the corners are picked.
                UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire;
            }
            else
            {
                // first point 
                if (Count == 1)
                {
                    // The corner is copied from targetPoint, not from the point passed in, and the
                    // rectangle preview starts here.
                    P1 = new Brivelin.CyMath.Vector3(targetPoint);
                    UniversalCursor3D.CursorFlags = 0;
                    UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.rect;
                }
                // finished 
                else if (Count > 1)
                {
                    // Any later point becomes the second corner and ends the tool, so P1 and P2
                    // together span the rectangle.
                    P2 = new Brivelin.CyMath.Vector3(targetPoint);
                    return Brivelin.CyCore.Tools.Tool.Result.FINISHED;
                }
            }
            return Brivelin.CyCore.Tools.Tool.Result.NONE;
        }

        /// <summary>
        /// Sets the standard statusbar text for this tool and its current step-
        /// </summary>
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            if (referencePlane == null)
            {
                // While no plane exists, this prompt replaces whatever text base.SetStatusbarText
                // wrote.
                Brivelin.CyCore.Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strEnterPlane");
            }
        }
    }
}
