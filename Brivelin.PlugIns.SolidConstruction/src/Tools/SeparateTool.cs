/*
 * Splits a picked solid construction into separate elements, one for each leaf of its CSG tree.
 * TransferPoint lets the base chooser pick an object and keeps it as the operand. It then hands
 * the operand to DoSeparation or DoDissolving, depending on the flag given at construction. Both
 * static methods check the same preconditions and build all parts before changing the document.
 * They then record two undo entries, one removing the original and one inserting the parts.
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
  public class SeparateTool :
    ToolChooseObject
  {
    #region Fields (2)

    /// <summary>
    /// Object picked for the current operation. Null means the tool is still waiting for a pick,
    /// which is what NeedsOperand tests.
    /// </summary>
    private BaseSolidConstruction _operand;
    /// <summary>
    /// Set once in the constructor: true routes the operand to DoDissolving, false to DoSeparation.
    /// </summary>
    private readonly bool _dissolve;

    #endregion Fields (2)

    #region Constructors (1)

    public SeparateTool(
      Document doc,
      BFoil foil,
      bool dissolve)
      : base(doc, foil, ResourceHelper.GetString("strEditObjectsSeparate"))
    {
      this.exclusivityMode = ExclusiveMode.None;
      this._dissolve = dissolve;
      // Detection only offers solid constructions, so the picked resultingObject is expected to
      // cast to BaseSolidConstruction.
      this.detectionArgs.IncludeTypes.Add(
        typeof (BaseSolidConstruction));
      this._operand = null;
    }

    #endregion Constructors (1)

    #region Methods (5)

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      Tool.Result result = base.TransferPoint(point);

      // Only a NewObject result from the base pick is taken as the operand; any other result
      // leaves the tool waiting.
      if (this.NeedsOperand)
      {
        if (result == Tool.Result.NewObject)
        {
          this._operand =
            this.resultingObject as BaseSolidConstruction;
        }
      }
      // Still null here means nothing usable was picked, including a pick that did not cast to
      // BaseSolidConstruction, so the point is rejected.
      if (this.NeedsOperand)
      {
        return Tool.Result.Error;
      }

      // The operand is cleared afterwards, so later points start a new pick.
      BaseSolidConstruction operand = this._operand;
      this._operand = null;
      this.CurrentObject = null;

      // Either method returns false without changing the document when its preconditions fail, and
      // that becomes Error here.
      if (this._dissolve
        ? DoDissolving(operand)
        : DoSeparation(operand))
      {
        return Tool.Result.Success;
      }
      return Tool.Result.Error;
    }

    public override void SetStatusbarText()
    {
      // The prompt is only set while the tool is waiting for a pick.
      if (this._operand == null)
      {
        Application.StatusbarText = string.Format(
          "{0}: {1}",
          this.undoText,
          ResourceHelper.GetString("strStatusTextSeparate"));
      }
    }

    private bool NeedsOperand
    {
      get { return this._operand == null; }
    }

    /// <summary>
    /// Returns false and leaves the document untouched when the subject has no document, foil,
    /// solid tree or root. It also does so when the root is a leaf, or when the root is neither an
    /// operation nor a plane node. Otherwise it returns true after replacing the subject.
    /// </summary>
    public static bool DoSeparation(BaseSolidConstruction subject)
    {
      if (subject == null
          || subject.Document == null
          || subject.Foil == null)
      {
        return false;
      }
      Document doc = subject.Document;
      BFoil foil = subject.Foil;
      SolidConstructionProperties solidProps = subject.SolidProps;
      if (solidProps == null || solidProps.SolidTree == null)
      {
        return false;
      }
      var root = solidProps.SolidTree.Root;
      if (root == null
          || root.IsLeaf
          || (!(root is CsgNodeOperation) && !(root is CsgNodePlane)))
      {
        return false;
      }
      // Views are paused while parts are built and the document is edited. The finally block
      // re-enables them even if an exception escapes, but only when the disable call returned
      // true.
      bool oldDocViewRenewMode =
        subject.Document.DisableAllViewMans(
          ViewManEnableToggleFlags.PureDispatcherDisable);
      try
      {
        BaseObjectCollList newElements =
          new BaseObjectCollList(root.Leaves.Count);
        // One part per entry of root.Leaves, built from the leaf index; a root with three leaves
        // yields three new elements.
        for (int i = 0; i < root.Leaves.Count; i++)
        {
          BaseSolidConstruction part =
            new BaseSolidConstruction(doc, subject, i);
          // The part's element transformation starts from its own tree root transform, and is then
          // combined with the subject root's transformation.
          part.Transformation.Matrix.CopyValuesFrom(
            part.SolidProps.SolidTree.Root.Transformation);
          part.Transform(root.Transformation, false);
          part.ConstructSolidGeometry();
          newElements.Add(part);
        }
        string stepText = ResourceHelper.GetString("strToolStep");
        string actionText = ResourceHelper.GetString("strEditObjectsSeparate");
        // Two separate undo entries: the subject is removed in the first, then its parts are
        // inserted on the same foil in the second.
        doc.DocUndoManager.OpenEntry(
          UndoManager.UndoType.Remove,
          string.Format("{0} ({1} 1//2)", actionText, stepText),
          null,
          false);
        doc.Remove(subject, Document.UndoMode.AppendToEntry);
        doc.DocUndoManager.CloseEntry();
        doc.DocUndoManager.OpenEntry(
          UndoManager.UndoType.Insert,
          string.Format("{0} ({1} 2//2)", actionText, stepText),
          null,
          false);
        doc.Insert(newElements, foil, Document.UndoMode.AppendToEntry);
        doc.DocUndoManager.CloseEntry();
      }
      finally
      {
        if (oldDocViewRenewMode)
        {
          subject.Document.EnableAllViewMans(true);
        }
      }
      return true;
    }

    /// <summary>
    /// Same preconditions, view pausing and two-step undo as DoSeparation. Here parts come from
    /// CollectLeafNodes, and each is placed with its leaf's final transformation instead of having
    /// the root transform applied to the part.
    /// </summary>
    public static bool DoDissolving(BaseSolidConstruction subject)
    {
      if (subject == null
          || subject.Document == null
          || subject.Foil == null)
      {
        return false;
      }
      Document doc = subject.Document;
      BFoil foil = subject.Foil;
      SolidConstructionProperties solidProps = subject.SolidProps;
      if (solidProps == null || solidProps.SolidTree == null)
      {
        return false;
      }
      var root = solidProps.SolidTree.Root;
      if (root == null
          || root.IsLeaf
          || (!(root is CsgNodeOperation) && !(root is CsgNodePlane)))
      {
        return false;
      }
      bool oldDocViewRenewMode =
        subject.Document.DisableAllViewMans(
          ViewManEnableToggleFlags.PureDispatcherDisable);
      try
      {
        // Transformations are gathered in a first pass in leaf order, so leafTransformations[i]
        // belongs to leaves[i] when the parts are built.
        List<CsgTreeNode> leaves = root.CollectLeafNodes();
        List<Matrix4> leafTransformations = new List<Matrix4>(leaves.Count);
        for (int i = 0; i < leaves.Count; i++)
        {
          leafTransformations.Add(leaves[i].GetFinalTransformation());
        }
        BaseObjectCollList newElements =
          new BaseObjectCollList(leaves.Count);
        for (int i = 0; i < leaves.Count; i++)
        {
          BaseSolidConstruction part =
            new BaseSolidConstruction(doc, subject, leaves[i]);
          // The leaf's final transformation becomes the part's tree root transform and is then
          // copied into the element transformation; no further transform is applied.
          part.SolidProps.SolidTree.Root.Transformation.CopyValuesFrom(
            leafTransformations[i]);
          part.Transformation.Matrix.CopyValuesFrom(
            part.SolidProps.SolidTree.Root.Transformation);
          part.ConstructSolidGeometry();
          newElements.Add(part);
        }
        string stepText = ResourceHelper.GetString("strToolStep");
        string actionText = ResourceHelper.GetString("strEditObjectsDissolve");
        doc.DocUndoManager.OpenEntry(
          UndoManager.UndoType.Remove,
          string.Format("{0} ({1} 1//2)", actionText, stepText),
          null,
          false);
        doc.Remove(subject, Document.UndoMode.AppendToEntry);
        doc.DocUndoManager.CloseEntry();
        doc.DocUndoManager.OpenEntry(
          UndoManager.UndoType.Insert,
          string.Format("{0} ({1} 2//2)", actionText, stepText),
          null,
          false);
        doc.Insert(newElements, foil, Document.UndoMode.AppendToEntry);
        doc.DocUndoManager.CloseEntry();
      }
      finally
      {
        if (oldDocViewRenewMode)
        {
          subject.Document.EnableAllViewMans(true);
        }
      }
      return true;
    }

    #endregion Methods (5)
  }
}
