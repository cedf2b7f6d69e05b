using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
  /// <summary>
  /// Werkzeug, um Dachfenster einzufügen. Insbesondere relativ zu einer Dachfläche.
  /// </summary>
  public class RoofWindowToolRelative : RoofWindowTool
  {
    /// <summary>
    /// 0 means a roof face must still be picked; 1 means the next point places the window.
    /// </summary>
    private int currentStep;

    /// <summary>
    /// Determine the current step.
    /// </summary>
    public int Step
    {
      get
      {
        return this.currentStep;
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="doc">The parent document</param>
    /// <param name="foil">Optional: The foil to create the roof window in. If null the current foil of the parent document is used</param>
    public RoofWindowToolRelative(Document doc, BFoil foil)
      : base(doc, foil)
    {
    }

    /// <summary>
    /// Is called if the tool is activated.
    /// </summary>
    public override void OnActivate()
    {
      this.currentStep = 0;
      base.OnActivate();
    }

    /// <summary>
    /// Is called if data was received e.g. through a user dialog.
    /// </summary>
    /// <param name="result">Result of the data collecting</param>
    public override void OnDataReceived(Brivelin.CyCore.Tools.Tool.Result result)
    {
      // A regular dialog result skips face picking and goes on to placement.
      if (result == Brivelin.CyCore.Tools.Tool.Result.REGULAR)
        this.currentStep = 1;
      base.OnDataReceived(result);
    }

    /// <summary>
    /// Transfer the given point
    /// </summary>
    /// <param name="point">point in world coordinates</param>
    /// <returns>result</returns>
    protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
    {
      if (this.currentStep < 1)
      {
        // No face under the point returns INITIALIZE and the step stays 0.
        Poly3 insertionRoofCreaseSurface = this.InsertionRoofCreaseSurface;
        if (insertionRoofCreaseSurface != null)
        {
          Poly3Ex polys = new Poly3Ex();
          polys.AddContour(insertionRoofCreaseSurface);
          NestToolPointRelativeTo toolPointRelativeTo = new NestToolPointRelativeTo((Brivelin.CyCore.Tools.Tool) this, this.Document, this.Foil, "Punkt relativ zu", (Brivelin.CyCore.Cursors.Cursor) null, polys);
          RoofCrease insertionRoofCrease = this.InsertionRoofCrease;
          if (insertionRoofCrease != null && insertionRoofCrease.RoofWindowList != null)
          {
            Matrix34 referencePlaneMatrix = toolPointRelativeTo.ReferencePlaneMatrix;
            foreach (BaseOpening baseOpening in insertionRoofCrease.RoofWindowList)
            {
              BaseRoofWindow rw = (BaseRoofWindow) baseOpening;
              // Each existing window centre is brought into the reference plane so its outline can
              // be built as an axis-aligned rectangle there.
              Vector3 center = toolPointRelativeTo.ReferencePlaneMatrixInvers.MultPoint(rw.Transformation.Matrix.Origin);
              double halfWidth = rw.Width / 2.0;
              double halfHeight = rw.Height / 2.0;
              Poly3 outline = new Poly3();
              // Corners are centre ± half width in x and ± half height in y; a 1.2 by 0.8 window
              // at (2,3) spans x 1.4..2.6 and y 2.6..3.4.
              Vector3 corner1 = new Vector3(center.x - halfWidth, center.y - halfHeight, 0.0);
              Vector3 corner2 = new Vector3(center.x + halfWidth, center.y - halfHeight, 0.0);
              Vector3 corner3 = new Vector3(center.x + halfWidth, center.y + halfHeight, 0.0);
              Vector3 corner4 = new Vector3(center.x - halfWidth, center.y + halfHeight, 0.0);
              outline.Points.Add(referencePlaneMatrix.MultPoint(corner1));
              outline.Points.Add(referencePlaneMatrix.MultPoint(corner2));
              outline.Points.Add(referencePlaneMatrix.MultPoint(corner3));
              outline.Points.Add(referencePlaneMatrix.MultPoint(corner4));
              int index = 0;
              while (index < outline.Points.Count)
              {
                // Modulo wraps the last corner to the first, giving four closed edges per window.
                int next = (index + 1) % outline.Points.Count;
                Line3 edge = new Line3();
                edge.p1.CopyValuesFrom((IGeo3D) outline.Points[index]);
                edge.p2.CopyValuesFrom((IGeo3D) outline.Points[next]);
                toolPointRelativeTo.OutsideLines.Add(edge);
                ++index;
              }
            }
          }
          // The relative-point tool is pushed to collect the point; step 1 makes the next transfer
          // place the window.
          this.Document.ToolStack.Push((Brivelin.CyCore.Tools.Tool) toolPointRelativeTo);
          this.currentStep = 1;
          return Brivelin.CyCore.Tools.Tool.Result.DEFAULT;
        }
        return Brivelin.CyCore.Tools.Tool.Result.INITIALIZE;
      }
      // Reset to 0 so every window starts with a new face pick.
      this.currentStep = 0;
      return base.TransferPoint(point);
    }

    /// <summary>
    /// Set the status bar text
    /// </summary>
    public override void SetStatusbarText()
    {
      if (this.currentStep < 1)
        Application.StatusbarText = "Dachfl\u00E4che ausw\u00E4hlen";
      else
        base.SetStatusbarText();
    }
  }
}
