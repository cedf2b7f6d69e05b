#region Using directives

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
  /// Picks two construction solids (the first may be given) and replaces them with one element whose
  /// tree joins both trees (their roots carry the elements' placements) under an operation node.
  /// </summary>
  public class BooleanTool :
    ToolChooseObject
  {
    private readonly BooleanOperation _operation;
    private BaseSolidConstruction _first;

    public BooleanTool(
      Document doc,
      BFoil foil,
      BooleanOperation operation,
      BaseSolidConstruction first)
      : base(doc, foil, ResourceHelper.GetString("strEditObjects" + operation))
    {
      this.exclusivityMode = ExclusiveMode.None;
      this._operation = operation;
      this._first = first;
      this.detectionArgs.IncludeTypes.Add(
        typeof (BaseSolidConstruction));
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      Tool.Result result = base.TransferPoint(point);
      BaseSolidConstruction picked = this.resultingObject as BaseSolidConstruction;
      this.CurrentObject = null;
      this.resultingObject = null;
      // A point beside any solid, or on the first operand again, leaves the tool waiting.
      if (result != Tool.Result.NewObject || picked == null || picked == this._first)
      {
        return Tool.Result.Continue;
      }
      if (this._first == null)
      {
        this._first = picked;
        return Tool.Result.Continue;
      }
      if (!DoOperation(this._operation, this._first, picked))
      {
        return Tool.Result.Error;
      }
      // The first operand is gone with the operation, so the next points pick a new pair.
      this._first = null;
      return Tool.Result.Success;
    }

    public override void SetStatusbarText()
    {
      Application.StatusbarText = string.Format(
        "{0}: {1}",
        this.undoText,
        ResourceHelper.GetString("strStatusTextBoolean"));
    }

    /// <summary>
    /// Replaces both operands with one element whose root is an operation node over copies of their trees.
    /// </summary>
    public static bool DoOperation(
      BooleanOperation operation,
      BaseSolidConstruction first,
      BaseSolidConstruction second)
    {
      if (first == null || second == null
          || first.Document == null || first.Foil == null
          || first.SolidProps == null || second.SolidProps == null)
      {
        return false;
      }
      Document doc = first.Document;
      BFoil foil = first.Foil;
      CsgNodeOperation root = new CsgNodeOperation(operation);
      foreach (BaseSolidConstruction operand in new[] { first, second })
      {
        root.Add((CsgTreeNode) operand.SolidProps.SolidTree.Root.Clone());
      }
      BaseSolidConstruction combined = new BaseSolidConstruction(doc, first, root);
      combined.ConstructSolidGeometry();

      string actionText = ResourceHelper.GetString("strEditObjects" + operation);
      doc.DocUndoManager.OpenEntry(
        UndoManager.UndoType.Remove,
        actionText,
        null,
        false);
      doc.Remove(first, Document.UndoMode.AppendToEntry);
      doc.Remove(second, Document.UndoMode.AppendToEntry);
      doc.Insert(combined, foil, Document.UndoMode.AppendToEntry);
      doc.DocUndoManager.CloseEntry();
      return true;
    }
  }
}
