/*
 * Interactive tool that collects points, builds a cutting plane from them and splits a
 * construction solid along it. The public constructor asks for three points, and the protected one
 * with vertical set asks for two. On the last point, DoSplit builds two new elements from cut
 * copies of the solid's tree and swaps them for the original in one undo entry.
 */
#region Using directives

using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CySolid.Csg;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  /// <summary>
  /// Splits a construction solid by the plane through three points into two elements, one on each side.
  /// </summary>
  public class SolidToolSplit3D :
    ToolPointsBase
  {
    private BaseSolidConstruction _subject;
    /// <summary>
    /// Passed with the points to SolidToolPlane.CreatePlane, and it fixes how many points the base
    /// collects.
    /// </summary>
    private readonly bool _vertical;

    public SolidToolSplit3D(
      Document doc,
      BFoil foil,
      BaseSolidConstruction subject)
      : this(doc, foil, subject, false)
    {
    }

    protected SolidToolSplit3D(
      Document doc,
      BFoil foil,
      BaseSolidConstruction subject,
      bool vertical)
      : base(doc, foil, ResourceHelper.GetString("strEditObjectsSplit"), null, ExclusiveMode.None, vertical ? 2 : 3)
    {
      // Points are not held to the working plane, so the picked points can span any plane in
      // space.
      this.restrictToWorkingPlane = false;
      this._subject = subject;
      this._vertical = vertical;
      CreateDefaultCursor(true);
    }

    /// <summary>
    /// Takes the solid an object chooser above this tool picked.
    /// </summary>
    public override void OnDataReceived(Tool.Result result)
    {
      // A solid chosen by a preceding tool replaces the one given to the constructor; other result
      // types leave it unchanged.
      if (this.resultingObject is BaseSolidConstruction)
      {
        this._subject = (BaseSolidConstruction) this.resultingObject;
      }
      base.OnDataReceived(result);
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      // Until the base reports Finish, each point only adds to Points and the tool waits for the
      // next one.
      if (base.TransferPoint(point) != Tool.Result.Finish)
      {
        return Tool.Result.Continue;
      }
      Plane plane = SolidToolPlane.CreatePlane(this.Points, this._vertical);
      return DoSplit(this._subject, plane)
        ? Tool.Result.Success
        : Tool.Result.Error;
    }

    /// <summary>
    /// Replaces the solid with two elements whose trees cut a copy of its tree (placed by its root) at the
    /// plane, once from each side.
    /// </summary>
    public static bool DoSplit(BaseSolidConstruction subject, Plane plane)
    {
      if (subject == null || plane == null
          || subject.Document == null || subject.Foil == null
          || subject.SolidProps == null)
      {
        return false;
      }
      Document doc = subject.Document;
      BFoil foil = subject.Foil;
      List<IBaseObject> parts = new List<IBaseObject>(2);
      // Two passes with opposite normals: a normal of (0,0,1) gives one part and (0,0,-1) the
      // other, both through the same point.
      foreach (Vector3 normal in new[] { plane.Normal, -plane.Normal })
      {
        CsgNodePlane cut = new CsgNodePlane();
        cut.CutPlane = new Plane(normal, plane.Point);
        // Each cut gets its own clone of the root, so the two parts share no nodes with each other
        // or with the removed solid.
        cut.Add((CsgTreeNode) subject.SolidProps.SolidTree.Root.Clone());
        BaseSolidConstruction part = new BaseSolidConstruction(doc, subject, cut);
        part.ConstructSolidGeometry();
        parts.Add(part);
      }

      string actionText = ResourceHelper.GetString("strEditObjectsSplit");
      // Remove and insert go into one open entry, so a single undo brings back the original and
      // drops both parts.
      doc.DocUndoManager.OpenEntry(
        UndoManager.UndoType.Remove,
        actionText,
        null,
        false);
      doc.Remove(subject, Document.UndoMode.AppendToEntry);
      doc.Insert(parts, foil, Document.UndoMode.AppendToEntry);
      doc.DocUndoManager.CloseEntry();
      return true;
    }
  }
}
