/*
 * Keeps a story's roof shapes as one group whose surfaces are merged into a continuous cladding,
 * and rebuilds that merged geometry when a roof changes or is replaced. RebuildTree and
 * ReplaceRoofInDocument drive the same pipeline: RebuildSurfaces asks every roof child to rebuild
 * its surfaces, then CalculateMergedSurfaces unions per-section base solids of all roofs into one
 * mask, cuts each crease's surface solid against that mask in UpdateRoofSolidTag and writes the
 * resulting polygons back into the crease. After that, ConstructSolidGeometryEx rebuilds each
 * child's solid and UpdateDormerWalls recalculates the walls in the tree. The fields
 * surfaceSolids, surfaceSolidsForDiff and progressDlg are scratch state shared by these helpers
 * within one pass. Extra layers requested through CreateLayer are cached in roofStyleDataCont
 * until the next RebuildSurfaces.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using CyGUI = Brivelin.CyGUI;
using CyGUIBase = Brivelin.CyGUI.Base;
using CyCore = Brivelin.CyCore;
using CyMath = Brivelin.CyMath;
using Brivelin.CyRoof;
using CyUtil = Brivelin.CyUtil;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using System.Runtime.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyGUI.SelectionManager;
using Brivelin.CyAEC.Database.Manager;
using Brivelin.CyAEC.User_Controls;
using Brivelin.CyAEC.Design_Template;
using Brivelin.CyGUI.LayoutManager;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using System.Linq;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.Elements.Roof

{
  /// <summary>
  /// A group node in the element tree; only roof shapes may be added through AddChildElement, and
  /// the fields marked NonSerialized are working data rebuilt during each merge pass.
  /// </summary>
  [Serializable]
  public class BaseRoofMergeGroup : AECElement, IAECTreeElement, ICloneable

  {
    private BStory parentStory;
    /// <summary>
    /// One entry per crease that yields surfaces, appended by CreateRoofBases or
    /// MergeRoofBoundaries; the entry at position i was built with material id i + 1, which
    /// UpdateRoofSolidTag relies on.
    /// </summary>
    [NonSerialized]
    private List<RoofSurfaceMergeGroupData> surfaceSolids;
    /// <summary>
    /// Surfaces that must have neighbouring surfaces subtracted, each with its list of difference
    /// solids; recreated on every DiffTestAlespateri run and filled by SafeDifferneceSolid.
    /// </summary>
    [NonSerialized]
    private List<RoofSurfaceMergeGroupData> surfaceSolidsForDiff;
    /// <summary>
    /// Cache for CreateLayer: each entry is a help element whose Tag holds the
    /// RoofLayerMergeGroupData computed for it; RebuildSurfaces replaces it with an empty list, so
    /// cached layers never outlive a rebuild.
    /// </summary>
    private List<RoofSolidHelpElement> roofStyleDataCont;
    /// <summary>
    /// Shared by the method that opens it (ConstructSolidGeometryEx or CreateDifferenceProgress)
    /// and the helpers that advance it (GetRoofStyles, CalculateMergedSurfaces); the opening caller
    /// closes it and sets it back to null in its finally block.
    /// </summary>
    [NonSerialized]
    private CyGUI.CyProgressDialog progressDlg;
    /// <summary>
    /// Beam areas, NC beams and tie pieces found in the tree during reconstruction, held until the
    /// document has finished loading so they can be inserted then.
    /// </summary>
    private Brivelin.CyCore.Collections.BaseObjectCollList myTemporarChildren;

    // constructor
    public BaseRoofMergeGroup(CyCore.Document doc, BStory story) : base(doc)
    {
      ParentStory = story;
    }
    /// <summary>
    /// Used by Clone and CloneWithChildren; children are added afterwards by CloneWithChildren, not
    /// here.
    /// </summary>
    public BaseRoofMergeGroup(BaseRoofMergeGroup source) : base(source)
    {
    }
    protected BaseRoofMergeGroup(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }
    public override object Clone()
    {
      // Adds no children; the copy gets a fresh objectGuid so it does not share identity with the
      // source.
      return new BaseRoofMergeGroup(this) {objectGuid = Guid.NewGuid()};
    }
    public override object CloneUndo()
    {
      // Clones the whole tree with no type filter and guidsBeOver set, then casts the result back
      // to this group type.
      return base.CloneWithChildren(null, true, null, true) as BaseRoofMergeGroup;
    }
    public override void Insert2DRep(CyCore.ViewMan2D viewMan)
    {
      // A group without solids adds nothing to the 2D view.
      if (solids.Count < 1)
        return;

      // calls base class add of elements to viewer
      base.Insert2DRep(viewMan);
    }
    public override void Insert3DRep(CyCore.ViewMan3D viewMan)
    {
      // A group without solids adds nothing to the 3D view.
      if (solids.Count < 1)
        return;

      // calls base class add of elements to viewer
      base.Insert3DRep(viewMan);
    }
    public override int AddChildElement(IAECElement childElement, bool undoRedo)
    {
      // Any child other than a BaseRoofShape is rejected with an exception.
      if (childElement is BaseRoofShape)
        return base.AddChildElement(childElement, undoRedo);
      else
        throw new Exception("wrong object - type");
    }
    public override void ConstructSolidGeometry()
    {
      // Builds the children's solids without a progress dialog.
      ConstructSolidGeometryEx(false);
    }
    public override void OnReconstructSolidGeometry()
    {
      // Child solids are rebuilt only when merging all layers succeeded; RebuildSurfaces returns
      // false only after it logged an exception.
      if (RebuildSurfaces(true,false))
        ConstructSolidGeometryEx(false);
      // Collects beam-related descendants at any depth so they can be inserted once loading
      // completes.
      myTemporarChildren = FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BaseBeamArea), true);
      myTemporarChildren.AddRange(FindChildren(typeof(BaseNcBeam), true));
      myTemporarChildren.AddRange(FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BeamTiePiece), true));
      // The handler is attached only when something was found, and it detaches itself on first
      // call, so it runs once per subscription.
      if (myTemporarChildren?.Count > 0)
        CyCore.Application.DocManager.DocumentLoaded += MyTemporaryDocumentLoaded;
    }

    void MyTemporaryDocumentLoaded(CyCore.DocumentEventArgs e)
    {
      // Detaches before doing any work so the handler cannot run again for a later load.
      CyCore.Application.DocManager.DocumentLoaded -= MyTemporaryDocumentLoaded;
      foreach (CyCore.IBaseObject myTemporarChild in myTemporarChildren)
      {
        // Only objects whose guid is not yet in the document are inserted, on this group's foil
        // and without undo records, so nothing is inserted twice.
        if (Document.FindBaseObjectByGuid(myTemporarChild.ObjectGuid) == null)
          Document.Insert((CyCore.BaseObject)myTemporarChild, Foil, CyCore.Document.UndoMode.UndoNothing);
      }
      // Emptying the list releases the collected objects; the foil is then cleaned of elements
      // that have no parent.
      myTemporarChildren.Clear();
      BaseRoofShape.RemoveParentlessElementsFromFoil(Document, Foil);
    }

    public override void OnReconstructReferences()
    {
      base.OnReconstructReferences();
    }
    public override AECElement CloneWithChildren(TypeList types, bool recursive
    , System.Type recursiveStop, bool guidsBeOver)
    {
      // Builds the copy with the copy constructor; without recursive it returns that copy with no
      // children.
      BaseRoofMergeGroup rrmg = new BaseRoofMergeGroup(this);
      if (recursive)
      {
        foreach (IAECElement child in Children)
        {
          AECElement baseroofele = child as AECElement;
          BaseRoofShape roof = child as BaseRoofShape;
          // Roof shapes keep the source roof's Document and ParentStory on their clone; all other
          // children keep only the Document.
          if (roof != null)
          {
            BaseRoofShape roof2 = roof.CloneWithChildren(types, recursive,
              recursiveStop, guidsBeOver) as BaseRoofShape;
            roof2.Document = roof.Document;
            roof2.ParentStory = roof.ParentStory;
            // Added with undoRedo false, so no undo information is recorded while cloning.
            rrmg.AddChildElement(roof2, false);
          }
          else
          {
            AECElement nextChild = baseroofele.CloneWithChildren(types, recursive,
              recursiveStop, guidsBeOver);
            nextChild.Document = baseroofele.Document;
            rrmg.AddChildElement(nextChild, false);
          }
        }
      }
      return rrmg;
    }
    public override string GetTypeName(TypeNameCase nameCase)
    {
      string retVal = "";
      // Every case, including the default that catches any other value, returns the same resource
      // string.
      switch (nameCase)
      {
        default:
        case TypeNameCase.SingularWithoutAddition:
          retVal = ResourceHelper.GetString("strRoofMergeGroup");
          break;
        case TypeNameCase.SingularWithAddition:
          retVal = ResourceHelper.GetString("strRoofMergeGroup");
          break;
        case TypeNameCase.PluralWithAddition:
          retVal = ResourceHelper.GetString("strRoofMergeGroup");
          break;
      }
      return retVal;
    }
    protected override void OnBaseObjectNotification(CyCore.BaseObjectEventArgs eventArgs)
    {
      base.OnBaseObjectNotification(eventArgs);

      // Only the removal of a BaseRoofShapeEx child is handled here; other senders and
      // descriptions do nothing beyond the base call.
      if (eventArgs.Sender is BaseRoofShapeEx)
      {
        switch (eventArgs.Description)
        {
          case CyCore.BaseObjectEventDescription.Removed:
            {
              // Wenn die Dachfläche sich selbst löscht, dann soll das Basen-
              // objekt wenigstens auch alleine weggehen
              if ((eventArgs.Reactive == false) && (Children.Count < 2))
              {
                int count = Children.Count;
                // Walks backwards because RemoveChildElement shrinks Children; each child's Parent
                // is cleared before it is removed.
                for (int i = count - 1; i >= 0; i--)
                {
                  IAECElement roofRef = Children[i];
                  roofRef.Parent = null;
                  RemoveChildElement(roofRef, false);
                }
                // The removal runs between InitializeUpdate and FinalizeUpdate, so the overridden
                // FinalizeUpdate also cleans parentless elements off the foil.
                bool initializeResult = InitializeUpdate();
                RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                FinalizeUpdate(initializeResult);
              }
            }
            break;
        }
      }
    } // eof OnBaseObjectNotification()
    public override void UpdateModified(CyCore.BaseObjectEventArgs eventArgs)
    {
      try
      {
        // A failure in the base update is logged with its stack trace and ends the method.
        base.UpdateModified(eventArgs);
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return;
      }

      try
      {
        if (eventArgs.Sender is BaseRoofShape)
          switch (eventArgs.Description)
          {
            case CyCore.BaseObjectEventDescription.GeometricModified:
            case CyCore.BaseObjectEventDescription.GeometricHoleModified:
            case CyCore.BaseObjectEventDescription.ContentModified:
            case CyCore.BaseObjectEventDescription.Removed:
            case CyCore.BaseObjectEventDescription.AttributeModified:
              {
                if (!eventArgs.Reactive)
                {
                }
              }
              break;
          }
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return;
      }
    } // eof UpdateModified()

    public override bool IsHandledByAECManagerIntersection()
    {
      return true;
    }

    public override void InitDelegates(TreeMutationReason reason)
    {
      base.InitDelegates(reason);
    }
    public override void UpdateTree(CyCore.Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
    {
      base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
    }

    public override void FinalizeUpdate(bool initializeResult)
    {
      // After base finalization, elements left without a parent are removed from the foil; any
      // exception from this cleanup is ignored so finalization still completes.
      base.FinalizeUpdate(initializeResult);
      try
      {
        BaseRoofShape.RemoveParentlessElementsFromFoil(Document, Foil);
      }
      catch { }
    }
    public virtual void RebuildTree(AECElement sender, object data)
    {
      // Clipping stays disabled during the whole rebuild and is re-enabled in finally only when
      // DisableClipping returned true.
      bool lastClipping = AECManager.DisableClipping();

      CyGUI.CyProgressDialog progress = null;

      DormerToolBase.ClearRoofSurfaceBuffer();
      try
      {
        // data selects the trigger: a beam area is rebuilt first; a roof shape that is a child of
        // this group has its pending replacement taken from ShapeProps.TheRoofBuffer.
        BaseBeamArea beamArea = data as BaseBeamArea;
        if (beamArea != null)
        {
          beamArea.RebuildTree(null, null);
        }

        BaseRoofShape newRoof = null;
        BaseRoofShape oldRoof = data as BaseRoofShape;
        if (oldRoof != null && Children.IndexOf(oldRoof) >= 0)
        {
          newRoof = oldRoof.ShapeProps.TheRoofBuffer;
        }
        // The buffered roof is applied to the old roof and the buffer cleared so a later rebuild
        // does not apply it again.
        if (newRoof != null)
        {
          oldRoof.ReplaceRoof(newRoof, false);
          oldRoof.ShapeProps.TheRoofBuffer = null;
        }
        
        progress = new CyGUI.CyProgressDialog();
        progress.Text = ResourceHelper.GetString("strRoofMergeProgressTitle");
        progress.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
        progress.ShowBothBars = false;
        progress.Show(CyCore.Application.MDIWindow);


        // Six increments follow, so the bar reaches its maximum of 6 right after
        // UpdateDormerWalls.
        progress.OverallMaximum = 6;

        // Merge solids
        progress.OverallText = ResourceHelper.GetString("strRoofMergeProgressMerging");
        progress.OverallValue++;
        // Its result is not checked; the child solids are constructed even if merging logged an
        // error.
        RebuildSurfaces(true,false);
        progress.OverallValue++;

        progress.OverallText = ResourceHelper.GetString("strRoofStructureProgressTitle");
        progress.OverallValue++;
        ConstructSolidGeometryEx(false);

        progress.OverallValue++;

        //dormers in merged roofs can have walls (not only for split elements), also when dormers have slope in the same direction as the parent roof
        //these dormer walls should receive the parent roof solid as boundary and subtract the image of the roof surface on it, 
        //so these lines recall the classes calculating such a thing.
        progress.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
        progress.OverallValue++;
        // Runs after the child solids are built, so the dormer walls see the finished roof.
        UpdateDormerWalls();
        progress.OverallValue++;
      }
      catch (Exception e)
      {
        // Any failure is logged and ends the rebuild; finally restores clipping and closes the
        // dialog in every case.
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return;
      }
      finally
      {
        if (lastClipping)
        {
          AECManager.EnableClipping();
        }
        if (progress != null)
        {
          progress.Close();
          progress = null;
        }
      }
    } // eof RebuildTree()

    //update walls that belong to dormers:
    //they were constructed when roof was in an intermediate state (we just rebuilt them)
    //and thus need to be recalculated.
    private bool UpdateDormerWalls()
    {
      // Clipping is re-enabled in finally only when this call's DisableClipping returned true.
      bool lastClipping = AECManager.DisableClipping();
      try
      {
        // Finds every BaseWall below this group at any depth and updates each one on its own.
        Brivelin.CyCore.Collections.BaseObjectCollList walls = FindChildren(typeof(Brivelin.CyAEC.Elements.BaseWall), true);
        if (walls.Count > 0)
        {
          foreach (Brivelin.CyAEC.Elements.BaseWall wall in walls)
          {
              Brivelin.CyAEC.AECManager.UpdateOneWall(wall, false);
          }
        }
        // Returns true only when at least one wall was found; false on an exception.
        return walls.Count > 0;
      }
      catch (System.Exception e)
      {
        Brivelin.CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return false;
      }
      finally
      {
        if (lastClipping)
        {
          Brivelin.CyAEC.AECManager.EnableClipping();
        }
      }
    }

    public bool ReplaceRoofInDocument(DocumentReplaceParameter para)
    {
      // A null parameter returns false before anything is touched.
      if (para == null)
        return false;

      CyGUI.CyProgressDialog progress = null;
      bool disableViewMan = false;
      bool treeRemoved = false;
      CyCore.BFoil foil = null;
      try
      {
        BaseRoofShape oldRoof = null;
        // The roof swap happens only when both old and new roof are given; an old roof that is not
        // a child throws, is caught below and returns false before the tree was removed.
        if (para.newRoof != null && para.oldRoof != null)
        {
          if (Children.IndexOf(para.oldRoof) < 0)
            throw new System.Exception("The Roof is'n a child BaseRoofMergeGroup");
          oldRoof = para.oldRoof;
        }

        progress = new CyGUI.CyProgressDialog();
        progress.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
        progress.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
        progress.ShowBothBars = false;
        progress.Show(CyCore.Application.MDIWindow);

        // When computeSurfaces is false, the increments below add up to exactly 9.
        int maxProgress = 9;
        progress.OverallMaximum = maxProgress;

        // Disable all Viewers to avoid updates during progress
        disableViewMan = BatiUtils.GetDisableAllViewMans(Document);
        // Update document
        progress.OverallValue++;
        // The foil is kept before the tree leaves the document so reinsertion, also in the catch
        // path, goes to the same foil.
        foil = Foil;

        RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
        // Tells the catch block that the tree is out of the document and must be put back.
        treeRemoved = true;

        progress.OverallValue++;
        if (oldRoof != null)
        {
          // removeOldRoof true drops the old roof from the group; otherwise the old roof object
          // takes over the new roof through ReplaceRoof.
          if (para.removeOldRoof == true)
          {
            RemoveChildElement(para.oldRoof, false);
          }
          else
          {
            oldRoof.ReplaceRoof(para.newRoof, false);
          }
        }

        // Merge solids
        if (para.computeSurfaces)
        {
          progress.OverallText = ResourceHelper.GetString("strProgressComputeRoofstyle");
          progress.OverallValue++;
          // Surfaces are merged again only when computeSurfaces is set; otherwise the current
          // surfaces are kept and only solids are rebuilt.
          RebuildSurfaces(true,false);
          progress.OverallValue++;
        }
        // Construct solids
        progress.OverallText = ResourceHelper.GetString("strRoofMergeProgressConstructSolidGeometry");
        progress.OverallValue++;
        ConstructSolidGeometryEx(false);
        progress.OverallValue++;
        progress.OverallText = ResourceHelper.GetString("strProgressRoofInsertComponents");
        progress.OverallValue++;
        // Reinserts the rebuilt tree on the saved foil; the flag is cleared so the catch block
        // does not insert it a second time.
        InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
        treeRemoved = false;
        progress.OverallValue++;

        progress.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
        progress.OverallValue++;
        UpdateDormerWalls();
        progress.OverallValue++;

        progress.OverallValue++;
        return true;
      }
      catch (System.Exception e)
      {
        // On failure the tree is reinserted if it had been removed, so the group does not vanish
        // from the document; errors during that reinsertion are only logged.
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        if (treeRemoved)
        {
          try
          {
            InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
          }
          catch (System.Exception e2)
          {
            CyUtil.Logging.Log(this, e2.StackTrace, CyUtil.LoggingType.Exception);
          }
        }
        return false;
      }
      finally
      {
        // The viewers are enabled again here, also when an exception happens.
        if (disableViewMan)
          Document.EnableAllViewMans(true);
        if (progress != null)
        {
          progress.Close();
          progress = null;
        }
      }

    }

    public void ConstructSolidGeometryEx(bool showProgress)
    {
      try
      {
        // Clears the shared dialog field so a stale dialog is not advanced; a new one is opened
        // only when showProgress is set.
        progressDlg = null;


        if (showProgress)
        {
          progressDlg = new CyGUI.CyProgressDialog();
          progressDlg.Text = ResourceHelper.GetString("strRoofMergeProgressTitle");
          progressDlg.OverallText = ResourceHelper.GetString("strRoofMergeProgressConstructSolidGeometry");
          progressDlg.ShowBothBars = false;
          progressDlg.Show(CyCore.Application.MDIWindow);
          // One step per child, advanced after each child's solid is built.
          progressDlg.OverallMaximum = Children.Count;
        }

        // Each child is cast to BaseRoof; a failing cast or construction is logged and the
        // remaining children are skipped.
        foreach (IAECElement child in Children)
        {
          ((BaseRoof)child).ConstructSolidGeometry();
          if (progressDlg != null)
            progressDlg.OverallValue++;
        }
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return;
      }
      finally
      {
        // Closes and clears the shared dialog whether construction finished or failed.
        if (progressDlg != null)
        {
          progressDlg.Close();
          progressDlg = null;
        }
      }
    }

    private void CreateDifferenceProgress(bool allStyles, bool showProgress)
    {
      // Leaves the shared field null when no progress is wanted, so the helpers that advance it do
      // nothing.
      progressDlg = null;

      if (showProgress)
      {
        progressDlg = new CyGUI.CyProgressDialog();
        progressDlg.Text = ResourceHelper.GetString("strRoofMergeProgressTitle");
        progressDlg.OverallText = ResourceHelper.GetString("strRoofMergeProgressTitleInitializing");
        progressDlg.ShowBothBars = false;
        progressDlg.Show(CyCore.Application.MDIWindow);
        // With n roofs and allLayers false, GetRoofStyles adds n steps and one merge adds one per
        // style plus one, matching 1 + 2n when every roof yields a style; for 3 roofs that is 7.
        progressDlg.OverallMaximum = 1 + Children.Count * 2; // cladding + tilecell

        if (allStyles)
        {
          progressDlg.OverallMaximum = 3 + Children.Count * 2; // cladding top + cladding bottom + tilecell
        }
      }
    }

    private void SetProgressText()
    {
      if (progressDlg != null)
        progressDlg.OverallText = ResourceHelper.GetString("strRoofMergeProgressMerging");
    }

    public bool RebuildSurfaces(bool allLayers,bool showProgress)
    {
      try
      {
        // Discards every layer cached by CreateLayer, since those layers were built from the
        // previous surfaces.
        roofStyleDataCont = new List<RoofSolidHelpElement>();

        CreateDifferenceProgress(allLayers, showProgress);

        // Each roof element rebuilds its own surfaces here before anything is merged.
        List<CyRoofStyle> cladding = GetRoofStyles(allLayers);

        SetProgressText();

        // Merge solids
        MergeSurfaces(cladding);

        // With allLayers the bottom claddings and then the top claddings are merged as two
        // further, separate groups, each starting with a fresh surfaceSolids list.
        if (allLayers)
        {
          List<AECRoofElement> childList = GetAECRoofList();

          List<CyRoofStyle> coladding = new List<CyRoofStyle>();
          foreach (AECRoofElement child in childList)
          {
            coladding.Add(child.RoofCladdingBottom);
          }
          MergeSurfaces(coladding);

          List<CyRoofStyle> tcladding = new List<CyRoofStyle>();
          foreach (AECRoofElement child in childList)
          {
            tcladding.Add(child.RoofCladdingTop);
          }
          MergeSurfaces(tcladding);
        }

        // Returns false only when an exception was logged; finally closes any dialog opened by
        // CreateDifferenceProgress.
        return true;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return false;
      }
      finally
      {
        if (progressDlg != null)
        {
          progressDlg.Close();
          progressDlg = null;
        }
      }
    }

    public CyRoofStyle CreateLayer(AECRoofElement baseRoofEle, RoofSolidHelpElement helpEle)
    {
      try
      {
        CyRoofStyle layerStyle = null;

        // The cache is null until RebuildSurfaces has run, so a first request triggers a full
        // rebuild with progress.
        if (roofStyleDataCont == null)
          RebuildSurfaces(true,true);
        if (roofStyleDataCont == null)
          return null;


        // The position among the AECRoofElement children matches the position in the layer list
        // CalcLayer builds, so the second roof element gets index 1 and surfaceCladdings[1].
        int index = GetAECRoofList().IndexOf(baseRoofEle);

        if (index < 0) return null;

        RoofSolidHelpElement helpData = null;

        // A cached entry is reused when RoofSolidHelpElement.TestCreate(helpEle, data) returns
        // false; the first such entry wins.
        foreach (RoofSolidHelpElement data in roofStyleDataCont)
        {
          if (!RoofSolidHelpElement.TestCreate(helpEle, data))
          {
            helpData = data;
            break;
          }
        }
        if (helpData != null)
        {
          RoofLayerMergeGroupData data = helpData.Tag as RoofLayerMergeGroupData;
          // Diese Abfrage ist neu und für Überhöhungen ohne Überstand nötig
         if (data.surfaceCladdings != null)
            if (data.surfaceCladdings != null)
              layerStyle = data.surfaceCladdings[index];
        }
        else
        {
          // Otherwise layers for all roofs are computed at once and helpEle is cached with them in
          // its Tag, so later requests from the other roofs with a matching help element reuse
          // them.
          RoofLayerMergeGroupData data = new RoofLayerMergeGroupData(
            CalcLayer(helpEle));
          if (data != null)
          {
            if (data.surfaceCladdings != null)
            {
              helpEle.Tag = data;
              roofStyleDataCont.Add(helpEle);
              layerStyle = data.surfaceCladdings[index];
            }
          }
        }
        // Null when no layer could be taken; exceptions are logged and also give null.
        return layerStyle;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    // Constructs a cladding
    private List<CyRoofStyle> CalcLayer(RoofSolidHelpElement helpData)
    {
      try
      {
        // Builds one layer per roof element, in GetAECRoofList order, at helpData.distance with
        // helpData.layerProps.
        List<CyRoofStyle> tmpCladding = new List<CyRoofStyle>();
        List<AECRoofElement> childList = GetAECRoofList();
        foreach (AECRoofElement roofEle in childList)
        {
          CyRoofStyle layer = CyRoofStyle.CreateLayer(roofEle.Roof, helpData.distance, helpData.layerProps);
          // The back reference lets CreateRoofBases read the owning roof shape's merge flags while
          // merging.
          layer.BaseObjectReference = roofEle;
          tmpCladding.Add(layer);
        }
        // The layers of all roofs are merged with each other just like the main cladding.
        MergeSurfaces(tmpCladding);

        return tmpCladding;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    public CyRoofStyle ComputeLayer(AECRoofElement baseRoofEle, RoofSolidHelpElement helpEle)
    {
      try
      {
        // Unlike CreateLayer this uses no cache: every call computes the layers of all roofs and
        // returns just one.
        int index = GetAECRoofList().IndexOf(baseRoofEle);
        if (index < 0) return null;
        // If CalcLayer returned null, the indexing throws, which is logged and gives null.
        return CalcLayer(helpEle)[index];
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    public BStory ParentStory
    {
      get
      {
        return parentStory;
      }
      set
      {
        parentStory = value;
      }
    }

    private List<AECRoofElement> GetAECRoofList()
    {
      // Keeps the order of Children and skips non-roof children; CreateLayer, CalcLayer and
      // ComputeLayer depend on this order for their indexes.
      List<AECRoofElement> elemList = new List<AECRoofElement>();
      foreach (IAECElement child in Children)
      {
        AECRoofElement roofEle = (AECElement)child as AECRoofElement;
        if (roofEle != null)
        {
          elemList.Add(roofEle);
        }
      }
      return elemList;
    }
    private List<CyRoofStyle> GetRoofStyles(bool allLayers)
    {
      List<CyRoofStyle> cladding = new List<CyRoofStyle>();
      foreach (AECRoofElement roofEle in GetAECRoofList())
      {
        // A roof whose RebuildSurfaces returns false is left out but still advances progress, so
        // indexes here need not match GetAECRoofList.
        if (roofEle.RebuildSurfaces(allLayers))
          cladding.Add(roofEle.Roof);
        if (progressDlg != null)
          progressDlg.OverallValue++;
      }
      return cladding;
    }
    public CyMath.Collections.Poly3List GetRoofPolygons0(CyRoofCreaseBase crease)
    {
      // Collects the crease's surfaces that belong to a RoofCrease, skipping those from dormers;
      // the result is empty when the crease has no ParentSection or no surfaces.
      CyMath.Collections.Poly3List cladding = new CyMath.Collections.Poly3List();
      for (int i = 0; i < crease.GetSurfaceCount(); i++)
      {
        CyRoofSurface surface = crease.GetSurface(i);

        if ((surface.Crease.CreaseDataReference is RoofCrease) &&
          (crease.ParentSection != null) && !surface.IsFromDormer)
          cladding.Add(surface);


      }
      return cladding;
    }
    private Solid GetOverhangCutSolid(CyRoofStyle layerInfo, CyRoofSection section)
    {
      try
      {
        // Uses the first crease of the section for eaves height and overhang.
        CyRoofCreaseBase crease = section.GetCrease(0);
        double eavesHeight = crease.EavesHeight;
        // The box bottom is 21 below the layer minimum but at least 1 below the eaves: Min.z 100
        // with eaves 250 gives 79 and height 171, while Min.z 300 gives 279, clamped to 249 with
        // height 1.
        double zapzap = layerInfo.Min.z - 20.0 - 1.0;
        if (zapzap > eavesHeight) zapzap = eavesHeight - 1;
        double addZ = 20;

        double oH = crease.Overhang + 20;
        double heitab = eavesHeight - zapzap;
        Line3 axis = new Line3(section.BaseLine);
        Vector3 width = axis.p2 - axis.p1;
        // The box is 40 longer than the base line, reaching 20 past each end, and overhang + 20
        // deep.
        Vector3 box = new Vector3(addZ * 2 + width.Length, oH, heitab);
        Solid cut = new Solid();
        cut.Box(box);
        // The translation sets the box offsets (-20, -oH, zapzap), and FromTwoPoints places them
        // in the frame of the section's base line.
        Matrix34 mat = Matrix34.Translation(-addZ, -oH, zapzap) * Matrix34.FromTwoPoints(axis.p1, axis.p2);
        cut.Transform(new Matrix4(mat));
        return cut;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }

    }

    // Merges all Roofs to a unique cladding
    private Solid MergeRoofBoundaries(CyRoofStyle layerInfo)
    {
      try
      {
        // Appends to surfaceSolids, so the list must exist before this runs; sections whose first
        // crease is a verge contribute nothing.
        Solid retSolid = new Solid();

        for (int sectionIndex = 0; sectionIndex < layerInfo.GetSectionCount(); sectionIndex++)
        {
          CyRoofSection section = layerInfo.GetSection(sectionIndex);
          if (section.GetCrease(0).IsVerge)
          {
            continue;
          }
          Solid creaseSolid = new Solid();
          for (int creaseIndex = 0; creaseIndex < section.GetCreaseCount(); creaseIndex++)
          {
            Solid surfaceSolid = new Solid();

            CyRoofCreaseBase memberCrease = section.GetCrease(creaseIndex);

            CyMath.Collections.Poly3List memberPolys = GetRoofPolygons0(memberCrease);
            if (memberPolys.Count > 0)
            {
              RoofSurfaceMergeGroupData data = new RoofSurfaceMergeGroupData(section, memberCrease, null);
              surfaceSolids.Add(data);
              // Count after the add, so the first entry gets material id 1, matching index + 1 in
              // UpdateRoofSolidTag.
              int dataIndex = surfaceSolids.Count;

              foreach (Poly3 poly in memberPolys)
              {
                CyRoofSurface surface = (CyRoofSurface)poly;
                Solid cdwSolid = AECRoofElement.CreateRoofsurfaceInvertSolid(false, layerInfo, surface, dataIndex, 0);
                if (cdwSolid != null)
                  surfaceSolid = Solid.Union(surfaceSolid, cdwSolid);
              }
              creaseSolid = Solid.Union(creaseSolid, surfaceSolid);
            }
          }
          // The overhang part below the eaves is cut from the section solid before it is added to
          // the result.
          Solid sovhSolid = GetOverhangCutSolid(layerInfo, section);
          if (sovhSolid != null)
          {
            creaseSolid.Difference(sovhSolid);

          }
          retSolid.Union(creaseSolid);
        }
        return retSolid;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    private void SetRoofBoundaryToPoly(CyRoofSurface surface, CyMath.Geo3D.Poly3Ex poly, bool clear)
    {
      // With clear set, existing holes are dropped even when the polygon brings no new ones;
      // DiffTestAlespateri passes false to keep them.
      if (clear && surface.Holes != null)
      {
        surface.Holes.Clear();
      }
      // Contour 0 is the outline, already set by the caller; every further contour becomes a hole.
      if (poly.Contours.Count > 1)
      {
        // se mira la normal del slope
        Plane mainPlane = ((Poly3)surface).GetPolygonPlane();
        for (int i = 1; i < poly.Contours.Count; i++)
        {
          // se mira la normal del contorno
          Plane holPlane = poly[i].GetPolygonPlane();
          // si son contrarios, se invierte el contorno
          if (Vector3.DotProduct(mainPlane.Normal, holPlane.Normal) < -0.9)
          {
            poly[i].Revert();
          }
          // se añade como contorno interior (agujero)
          CyRoofSurface hole = new CyRoofSurface();
          hole.SetCoordinates(poly[i]);
          surface.AddHole(hole);
        }
      }

    }

    private void MergeSurfaces(List<CyRoofStyle> surfaceList)
    {
      CalculateMergedSurfaces(surfaceList);
    }

    private Solid CreateBaseBox(CyRoofStyle layerInfo, CyRoofSection section)
    {
      // Uses the first crease, so no shift from a preceding rafter line is applied.
      return CreateBaseBox(layerInfo, section, 0);
    }

    private Solid CreateBaseBox(CyRoofStyle layerInfo, CyRoofSection section, int crease)
    {
      try
      {
        CyRoofCreaseBase curCrease = section.GetCrease(crease);
        // Spans from 1 above the layer maximum down to 21 below its minimum: Max.z 500 and Min.z
        // 100 give 501 and 79, height 422.
        double highestHeight = layerInfo.Max.z + 1.0;
        double lowestHeight = layerInfo.Min.z - 20.0 - 1; // AddZ
        // Keeps the height at least 1 if the layer range is inverted.
        if (lowestHeight > highestHeight) lowestHeight = highestHeight - 1;
        double addZ = 20;
        double oH = curCrease.Overhang + 20;
        double heitab = highestHeight - lowestHeight;
        Line3 axis = new Line3(section.BaseLine);
        Vector3 width = axis.p2 - axis.p1;
        Vector3 box = new Vector3(addZ * 2 + width.Length, oH, heitab);
        Solid cut = new Solid();
        cut.Box(box);
        double addOh = 0;
        // For a later crease, the box is shifted by the x of the intersection of the previous and
        // current rafter lines; without an intersection the shift stays 0.
        if (crease > 0)
        {
          Line2 lastRafterLine = section.GetCrease(crease - 1).GetRafterLine();
          Line2 rafterLine = curCrease.GetRafterLine();
          IntersectionResult intr = lastRafterLine.Intersection(rafterLine);
          if (intr.IsIntersecting && intr.Intersection2 != null)
          {
            addOh = intr.Intersection2.x;
          }
        }
        Matrix34 mat = Matrix34.Translation(-addZ, -oH + addOh, lowestHeight) * Matrix34.FromTwoPoints(axis.p1, axis.p2);
        cut.Transform(new Matrix4(mat));
        return cut;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    // return an empty solid or null of an error
    private Solid CreateRoofBoundaryEps(int sectionIndex, CyRoofStyle layerInfo)
    {
      try
      {
        CyRoofSection section = layerInfo.GetSection(sectionIndex);
        CyRoofCreaseBase memberCrease = section.GetCrease(0);
        if (!memberCrease.IsVerge)
        {
          return null;
        }
        if (memberCrease.Overhang < 0.001)
        {
          // nothing to do ... no overhang ... no crop
          return null;
        }
        // first verify if we have a neighbouring crease and if yes, if there is more that one
        int thatCrease = sectionIndex;
        // Neighbours wrap around: with 4 sections, index 0 has last 3 and next 1, and index 3 has
        // next 0.
        int nextCrease = thatCrease + 1;
        int lastCrease = thatCrease - 1;
        int cCount = layerInfo.GetSectionCount();
        if (nextCrease >= cCount)
          nextCrease = 0;
        if (lastCrease < 0)
          lastCrease = cCount - 1;
        CyRoofSection rafterLastSection = layerInfo.GetSection(lastCrease);
        CyRoofSection rafterNextSection = layerInfo.GetSection(nextCrease);

        double w1 = section.BaseLine.GetDistanceTo(rafterLastSection.BaseLine.p1);
        double w2 = section.BaseLine.GetDistanceTo(rafterNextSection.BaseLine.p2);
        // If either neighbour's base line endpoint is within 0.01 of this base line, no box is
        // made.
        if (w1 < 0.01 || w2 < 0.01)
        {
          return null;
        }
        return CreateBaseBox(layerInfo, section, 0);
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    private Solid CreateRoofBases(CyRoofStyle layerInfo)
    {
      try
      {
        // Outline of the roof built from the start points of the base lines of all non-dormer
        // sections.
        Poly3 boundScreen = new Poly3();

        Solid solid = new Solid();

        for (int sectionIndex = 0; sectionIndex < layerInfo.GetSectionCount(); sectionIndex++)
        {
          CyRoofSection section = layerInfo.GetSection(sectionIndex);
          if (!section.IsDormer)
          {
            // Collected before the verge check, so verge sections still shape the outline although
            // they add no solid.
            boundScreen.Points.Add(new Vector3(section.BaseLine.p1));
          }
          if (section.GetCrease(0).IsVerge)
          {
            continue;
          }
          Solid creaseSolid = new Solid();
          for (int creaseIndex = 0; creaseIndex < section.GetCreaseCount(); creaseIndex++)
          {
            Solid surfaceSolid = new Solid();

            CyRoofCreaseBase memberCrease = section.GetCrease(creaseIndex);

            CyMath.Collections.Poly3List memberPolys = GetRoofPolygons0(memberCrease);
            if (memberPolys.Count > 0)
            {
              // Holes of each surface are recorded here so UpdateRoofSolidTag can re-attach them
              // to the cut surfaces.
              RoofSurfaceMergeGroupData data = new RoofSurfaceMergeGroupData(section, memberCrease, null);
              data.holes = new CyMath.Collections.Poly3List();
              surfaceSolids.Add(data);
              // Count after the add, so entry i carries material id i + 1, the id
              // UpdateRoofSolidTag reads back.
              int dataIndex = surfaceSolids.Count;

              foreach (Poly3 poly in memberPolys)
              {
                CyRoofSurface surface = (CyRoofSurface)poly;
                if (surface.Holes != null && surface.Holes.Count > 0)
                {
                  foreach (Poly3 hpoly in surface.Holes)
                  {
                    CyRoofSurface hsurface = (CyRoofSurface)hpoly;
                    data.holes.Add(hsurface);
                  }
                }
                Solid cdwSolid = AECRoofElement.CreateRoofsurfaceInvertSolid(false, layerInfo, surface, dataIndex, 0);
                if (cdwSolid != null)
                  surfaceSolid = Solid.Union(surfaceSolid, cdwSolid);
              }
              // Later creases that have an overhang are trimmed by their own base box, which is
              // shifted to the crease's rafter line.
              if (creaseIndex > 0 && memberCrease.Overhang > 0.0001)
              {
                Solid cutSolid = CreateBaseBox(layerInfo, section, creaseIndex);
                if (cutSolid != null)
                  surfaceSolid.Difference(cutSolid);
              }
              creaseSolid = Solid.Union(creaseSolid, surfaceSolid);
            }
          }
          solid.Union(creaseSolid);
        }

        bool cropOutline = true;
        BaseRoofShape roofShape = layerInfo.BaseObjectReference as BaseRoofShape;
        // When flag 4 is set in the owning roof shape's IsMergeGroupElement, the outline crop is
        // skipped.
        if (roofShape != null && CyUtil.FlagSet.AnyFlagsSet(roofShape.ShapeProps.IsMergeGroupElement, 4))
        {
          cropOutline = false;
        }
        if (cropOutline)
        {
          // Crop everything outside of the roof outline
          BBox3 bbox = boundScreen.GetBBox();
          Solid frame = new Solid();
          // The frame extends 20 beyond the outline's bounding box on every side in plan and is 40
          // high, starting 1 below Min.z.
          Vector3 frameSize = new Vector3(40 + bbox.Width, 40 + bbox.Depth, 40);
          frame.Box(frameSize);
          frame.Translate(new Vector3(-bbox.min.x - 20, -bbox.min.y - 20, layerInfo.Min.z - 1));
          Vector3 sweepDir = new Vector3(0, 0, 42);
          Solid outline = new Solid();
          outline.Sweep(boundScreen, sweepDir, -1, -1, -1);
          outline.Translate(new Vector3(0, 0, layerInfo.Min.z - 2));
          // Removing the swept outline leaves a ring around the roof plan; lowered by 21 it spans
          // Min.z - 22 to Min.z + 18, and subtracting it removes what lies outside the outline in
          // that band.
          frame.Difference(outline);
          frame.Translate(new Vector3(0, 0, -21));
          solid.Difference(frame);
        }
        return solid;

      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    // Creation of geometric structure for the future
    private void UpdateRoofSolidTag(int index, Solid roofBox)
    {
      try
      {
        // Reads the crease recorded at this index by CreateRoofBases; the mask roofBox is shared
        // by all creases.
        RoofSurfaceMergeGroupData surfaceData = surfaceSolids[index];
        CyRoofCreaseBase memberCrease = surfaceData.crease;
        Poly3ExList unifSolid = new Poly3ExList();

        // Surfaces (Tile- and Sheetfaces)
        foreach (CyRoofSurface surface in memberCrease.Surfaces)
        {
          CyRoofStyle layerInfo = memberCrease.ParentSection.ParentRoof;
          // Material id index + 1 is the id this crease was given in CreateRoofBases, so only its
          // faces are read back below.
          Solid memberSolid = AECRoofElement.CreateRoofsurfaceInvertSolid(true, layerInfo, surface, index + 1, -1);
          if (memberSolid != null)
          {
            // *** Diff with roofBox ***
            memberSolid.Difference(roofBox.Clone() as Solid);

            Poly3ExList tilePolys = memberSolid.GetFacesPolysMaterialSpecific(index + 1, true);
            if (tilePolys != null && tilePolys.Count > 0)
            {
              unifSolid.AddRange(tilePolys);
            }
          }
        }
        if (unifSolid.Count > 0)
        {
          // Existing surface objects are reused for the first polygons, extra polygons become new
          // surfaces, and surplus surfaces are removed: 3 surfaces and 2 polygons update 2 and
          // remove the third; 3 surfaces and 4 polygons update 3 and add one.
          int surfaceCount = Util.Min(unifSolid.Count, memberCrease.Surfaces.Count);
          for (int i = 0; i < unifSolid.Count; i++)
          {
            Poly3Ex poly = unifSolid[i];
            Plane pltm = poly.GetPolygonPlane();
            // Polygons facing downward are reversed so all surfaces face up.
            if (pltm != null && pltm.Normal.z < -1E-5)
            {
              poly.Revert();
            }
            foreach (Poly3 contour in poly.Contours)
            {
              PolyTools.RemoveUnnecessaryPoints(contour, 1e-5 , 1e-5);
            }
          }

          for (int i = 0; i < surfaceCount; i++)
          {
            // Existing polys for already existing surfaces
            Poly3Ex poly = unifSolid[i];
            if (poly.ContourCount > 0)
            {
              CyRoofSurface surface = memberCrease.GetSurface(i);
              surface.SetCoordinates(poly[0]);
              SetRoofBoundaryToPoly(surface, poly, true);
            }
          }
          for (int i = surfaceCount; i < unifSolid.Count; i++)
          {
            // New polys
            Poly3Ex poly = unifSolid[i];
            if (poly.ContourCount > 0)
            {
              CyRoofSurface surface = new CyRoofSurface();
              surface.SetCoordinates(poly[0]);
              SetRoofBoundaryToPoly(surface, poly, true);
              memberCrease.AddSurface(surface);
            }
          }
          // Removes from the end while more surfaces than polygons remain.
          for (int i = memberCrease.Surfaces.Count; i > unifSolid.Count; i--)
          {
            memberCrease.RemoveSurface(memberCrease.GetSurface(i - 1));
          }
          // A recorded hole is added back to a surface only when subtracting that surface from it
          // leaves nothing, i.e. the hole lies inside the surface.
          if (surfaceData.holes != null && surfaceData.holes.Count > 0)
          {
            foreach (CyRoofSurface parSurf in memberCrease.Surfaces)
            {
              foreach (Poly3 debChilPoly in surfaceData.holes)
              {
                CyRoofSurface debChilSurf = (CyRoofSurface)debChilPoly;
                Poly3List ch = new Poly3List();
                ch.Add(parSurf);
                Poly3List result = Poly3W.Difference(debChilSurf, ch);
                if (result == null || result.Count < 1)
                { //no intersections after difference.
                  parSurf.AddHole(debChilSurf);
                }

              }

            }

          }
        }
        else
        {
          // When the cut leaves no faces at all, the crease ends up with no surfaces.
          memberCrease.Surfaces.Clear();
        }
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
      }
    } // eof updateRoofSolidTag()

    // Sets everything in merge groups for new construction
    private void CalculateMergedSurfaces(List<CyRoofStyle> surfaceList)
    {
      // Fresh list per merge; CreateRoofBases fills it and the indexes of UpdateRoofSolidTag refer
      // to it.
      surfaceSolids = new List<RoofSurfaceMergeGroupData>();
      double smallestHeight = 1e99;
      foreach (CyRoofStyle layerInfo in surfaceList)
      {
        smallestHeight = Util.Min(smallestHeight, layerInfo.Min.z);
        // Removes the space that is seen between the different Roofs ...
        AECRoofElement.RemoveSpacesBetweenEdges(layerInfo);
      }
      foreach (CyRoofStyle layerInfo in surfaceList)
      {
        // All layers get the lowest minimum, so their base boxes share one bottom: minima 120 and
        // 80 both become 80.
        layerInfo.Min.z = smallestHeight;
      }

      // Create Difference Mask
      Solid roofBox = new Solid();
      // The mask must be complete before any crease is cut, since each crease is cut against the
      // union of every roof in the list.
      foreach (CyRoofStyle layerInfo in surfaceList)
      {
        Solid l1 = CreateRoofBases(layerInfo);
        if (l1 != null)
        {
          roofBox.Union(l1);
        }
        if (progressDlg != null)
          progressDlg.OverallValue++; // cladding + tilecell
      }

      // Set Normal and Hole SolidSurfaces
      for (int i = 0; i < surfaceSolids.Count; i++)
      {
        UpdateRoofSolidTag(i, roofBox);
      }

      // Set new Boundaries to the GData Nodes
      IxreTia.CalcRoofEdgeInfo tmpData = new IxreTia.CalcRoofEdgeInfo(surfaceList);
      tmpData.Calc();
      if (DiffTestAlespateri())
      {
        tmpData.Calc();
      }
      if (progressDlg != null)
        progressDlg.OverallValue++; // roofsolidtag
    }

    private bool DiffTestAlespateri()
    {
      try
      {
        surfaceSolidsForDiff = new List<RoofSurfaceMergeGroupData>();
        List<DiffTestData> edgeList = new List<DiffTestData>();
        CyRoofEdge curEdge, neigEdge;
        // Each surface point is read as a CyRoofEdge, and only edges with Info.TypeID 8 or 9 whose
        // ends differ in height are listed: an edge from z 300 to 100 is taken, one from 300 to
        // 300 is not.
        for (int i = 0; i < surfaceSolids.Count; i++)
        {
          CyRoofCreaseBase memberCrease = surfaceSolids[i].crease;
          // We test the edgepoints.
          CyRoofEdgeInfo crinfo = null;
          foreach (Poly3 polygon in memberCrease.Surfaces)
          {
            foreach (Vector3 ivtx in polygon.Points)
            {
              CyRoofEdge edgleg = (CyRoofEdge)ivtx;
              crinfo = edgleg.Info;
              if (crinfo != null)
              {
                switch (crinfo.TypeID)
                {
                  case 8:
                  case 9:
                      if (Util.Abs(((Vector3)edgleg).z - edgleg.P2.z) > 1E-5)
                    {
                      edgeList.Add(new DiffTestData(edgleg));
                    }
                    break;
                }
              }
            }
          }
        }

        // We look for neighbouring RoofEdges
        foreach (DiffTestData edgleg in edgeList)
        {
          // A pair is handled once: after a successful test both the edge and its neighbour edge
          // are marked as tested.
          if (!edgleg.isTested)
          {
            if (DiffTestAlespateri(edgleg, out curEdge, out neigEdge))
            {
              edgleg.isTested = true;
              CyRoofEdge intedgleg = edgleg.edge.Info.NeighbourEdge;
              if (intedgleg != null)
              {
                foreach (DiffTestData tdata in edgeList)
                {
                  if (tdata.edge.Equals(intedgleg))
                  {
                    tdata.isTested = true;
                  }
                }
              }
            }
          }
        }
        foreach (RoofSurfaceMergeGroupData sdata in surfaceSolidsForDiff)
        {
          try
          {
            // Each listed surface is rebuilt with material 1, every collected neighbour solid is
            // subtracted, and the result is applied only when exactly one face remains.
            if (sdata.diffSolids != null && sdata.diffSolids.Count > 0)
            {
              CyRoofStyle layerInfo = sdata.surface.Crease.ParentSection.ParentRoof;
              Solid diffEffect = AECRoofElement.CreateRoofsurfaceInvertSolid(true, layerInfo, sdata.surface, 1, -1);
              foreach (Solid diffSolid in sdata.diffSolids)
              {
                diffEffect.Difference(diffSolid);
              }
              Poly3ExList subDiffPolys = diffEffect.GetFacesPolysMaterialSpecific(1, true);
              if (subDiffPolys != null && subDiffPolys.Count == 1)
              {
                Poly3Ex polE;
                //Check resulting surface
                polE = subDiffPolys[0];
                if (polE.ContourCount > 0)
                {
                  foreach (Poly3 poly in polE.Contours)
                  {
                    PolyTools.RemoveUnnecessaryPoints(poly, 1e-5, 1e-5);
                  }
                  // The face is reversed before it is applied, and existing holes are kept because
                  // clear is false.
                  polE.Revert();
                  //Apply to surface
                  sdata.surface.SetCoordinates(polE[0]);
                  SetRoofBoundaryToPoly(sdata.surface, polE, false);
                }
              }
            }
          }
          catch (Exception e)
          {
            CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
          }
        }

        // True when any surface was listed for difference, even if none ended with exactly one
        // face.
        return surfaceSolidsForDiff.Count > 0;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return false;
      }
    }

    private void SafeDifferneceSolid(CyRoofSurface surface, CyRoofSurface difSurface)
    {
      try
      {
        // Finds the entry for surface by Equals or creates one without section or crease, then
        // adds difSurface's solid, built with material 2, to its difference list.
        CyRoofStyle layerInfo = difSurface.Crease.ParentSection.ParentRoof;
        RoofSurfaceMergeGroupData data = null;
        foreach (RoofSurfaceMergeGroupData dataX in surfaceSolidsForDiff)
        {
          if (dataX.surface.Equals(surface))
          {
            data = dataX;
            break;
          }
        }
        if (data == null)
        {
          data = new RoofSurfaceMergeGroupData(null, null, surface);
          data.diffSolids = new Brivelin.CySolid.Collections.SolidCollList();
          surfaceSolidsForDiff.Add(data);
        }
        Solid diffSolid = AECRoofElement.CreateRoofsurfaceInvertSolid(false, layerInfo, difSurface, 2, -1);
        data.diffSolids.Add(diffSolid);
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
      }
    }
    private bool DiffTestAlespateri(DiffTestData edgeQuad, out CyRoofEdge quadEdge, out CyRoofEdge oppEdge)
    {
      quadEdge = null;
      oppEdge = null;
      try
      {
        CyRoofEdge tmpOppEdge, tmpQuadEdge;
        // Finds the related edges for both the edge and its neighbour; if either is missing
        // nothing is recorded and false is returned.
        quadEdge = DiffTestAlespateri2(edgeQuad.edge, out tmpQuadEdge);
        oppEdge = DiffTestAlespateri2(edgeQuad.edge.Info.NeighbourEdge, out tmpOppEdge);
        if (quadEdge == null || oppEdge == null)
        {
          return false;
        }
        CyRoofSurface surfaceQuad = quadEdge.Info.ParentSurface;
        CyRoofSurface surfaceOpp = oppEdge.Info.ParentSurface;
        // Heights within 2e-3 count as equal and each surface gets the other subtracted, e.g.
        // 250.001 and 250.0005.
        if (Util.NearEqual(quadEdge.z, oppEdge.z, 2e-3))
        {
          SafeDifferneceSolid(surfaceQuad, surfaceOpp);
          SafeDifferneceSolid(surfaceOpp, surfaceQuad);
        }
        else if (quadEdge.z > oppEdge.z && tmpQuadEdge != null)
        {
          // The higher side is trimmed only when it lies below the top of its found edge: quad at
          // 260, opp at 250 and tmpQuadEdge ends at 240 and 270 give a maximum of 270, so the quad
          // surface gets the opp surface subtracted.
          double zQuadCurEdge = Util.Max(tmpQuadEdge.z, tmpQuadEdge.P2.z);
          if (quadEdge.z < zQuadCurEdge)
          {
            SafeDifferneceSolid(surfaceQuad, surfaceOpp);
          }
        }
        else if (oppEdge.z > quadEdge.z && tmpOppEdge != null)
        {
          double zOppCurEdge = Util.Max(tmpOppEdge.z, tmpOppEdge.P2.z);
          if (oppEdge.z < zOppCurEdge)
          {
            SafeDifferneceSolid(surfaceOpp, surfaceQuad);
          }
        }
        // True whenever both edges were found, even if no difference was recorded.
        return true;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return false;
      }
    }
    private CyRoofEdge DiffTestAlespateri2(CyRoofEdge qEdge, out CyRoofEdge xEdge)
    {
      xEdge = null;
      try
      {
        if (qEdge == null)
        {
          return null;
        }
        CyRoofEdge curEdge = null;

        if (qEdge != null)
        {
          Vector3 qP2Line = qEdge.P2;
          CyRoofSurface surface = qEdge.Info.ParentSurface;

          // Starts at the lower end of qEdge: with its start at z 300 and P2 at z 100 the search
          // begins at P2.
          if (qP2Line.z < ((Vector3)qEdge).z)
          {
            // Tries FindEdge with mode 4 first and returns that edge through xEdge; the result
            // comes from mode 1, searched from xEdge when found and from qEdge otherwise, with
            // tolerance 0.0001.
            xEdge = surface.FindEdge(qEdge, 4, qP2Line, 0.0001);
            if (xEdge != null)
            {
              curEdge = surface.FindEdge(xEdge, 1, xEdge.P2, 0.0001);
            }
            else
            {
              curEdge = surface.FindEdge(qEdge, 1, qP2Line, 0.0001);
            }
          }
          else
          {
            xEdge = surface.FindEdge(qEdge, 4, (Vector3)qEdge, 0.0001);
            if (xEdge != null)
            {
              curEdge = surface.FindEdge(xEdge, 1, (Vector3)xEdge, 0.0001);
            }
            else
            {
              curEdge = surface.FindEdge(qEdge, 1, (Vector3)qEdge, 0.0001);
            }
          }
        }
        return curEdge;
      }
      catch (Exception e)
      {
        CyUtil.Logging.Log(this, e.StackTrace, CyUtil.LoggingType.Exception);
        return null;
      }
    }

    /// <summary>
    /// Options for ReplaceRoofInDocument: oldRoof and newRoof must both be set for a swap,
    /// computeSurfaces adds a surface merge, and removeOldRoof chooses removal over ReplaceRoof.
    /// </summary>
    public class DocumentReplaceParameter
    {
      public BaseRoofShape oldRoof;
      public BaseRoofShape newRoof;
      public bool computeSurfaces;
      public bool removeOldRoof;
      public DocumentReplaceParameter() { }
      public DocumentReplaceParameter(DocumentReplaceParameter src)
      {
        oldRoof = src.oldRoof;
        newRoof = src.newRoof;
        computeSurfaces = src.computeSurfaces;
      }
 
      /// <summary>
      /// Leaves removeOldRoof false, so the old roof takes over the new one through ReplaceRoof.
      /// </summary>
      public DocumentReplaceParameter(BaseRoofShape oldRoof, BaseRoofShape newRoof, bool computeSurfaces)
      {
        this.oldRoof = oldRoof;
        this.newRoof = newRoof;
        this.computeSurfaces = computeSurfaces;
      }
    }
    /// <summary>
    /// Wraps a candidate edge for DiffTestAlespateri with a flag that keeps an edge and its
    /// neighbour from being tested twice.
    /// </summary>
    private class DiffTestData
    {
      public CyRoofEdge edge;
      public bool isTested;
      public DiffTestData(CyRoofEdge e)
      {
        edge = e;
      }
    }
  }
}
