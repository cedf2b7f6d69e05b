/*
 * Keeps an opening construction in sync with the 2D view objects that show its raster, frame,
 * elements, casements and parameters. Each object holds its own copy of a part (Raster, Frame,
 * Element, Casement, Parameter) plus a reference into the construction (RasterReference and so
 * on). InsertNeededObjects builds the objects from the construction. After deserialization,
 * UpdateConstruction rebuilds the construction from the objects, and OnDeserializationFinished
 * recomputes geometry and copies the results back. RebuildNeededObjects takes the objects out of
 * the view managers, recomputes, copies the new geometry into the object copies and puts them
 * back.
 */
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Brivelin.PlugIns.OpeningConstruction
{
    /*******************************************************************************/
    /*******************************************************************************/
		[Serializable]
		public class BViewConstruction : BView2D, ICustomTaskProvider
		{
			/// <summary>
			/// Mirrors construction.IsDoor so that a construction can be recreated while
			/// construction is null, as after deserialization. OnMnuEditConstruction keeps the two
			/// equal.
			/// </summary>
			private	bool		isDoor; 
			/// <summary>
			/// Shared by reference: the copy constructor, CloneUndo and Clone all pass the same
			/// instance on. It is null from deserialization until UpdateConstruction runs.
			/// </summary>
			private	Construction	construction;
			/// <summary>
			/// Kept only in memory. Neither the copy constructor nor GetObjectData carries it.
			/// </summary>
			private	string	path;
      /// <summary>
      /// True only while InsertNeededObjects runs. The finally block clears it even when an insert
      /// throws.
      /// </summary>
      private bool creatingConstructionObjects;

			/*******************************************************************************/
			public static readonly int rasterDrawingPriority   = 5;
			/// <summary>
			/// These priorities are not read in this class. They only fix the relative order raster
			/// 5 &lt; frame 7 &lt; casement 9.
			/// </summary>
			public static readonly int frameDrawingPriority    = 7;
			public static readonly int casementDrawingPriority = 9;

			/*******************************************************************************/
			public BViewConstruction(IView view, Document doc, string name, WorkingPlane workingPlane, Construction construction) : base(view, doc, name, workingPlane)
			{
				// isDoor is read from the construction here, so a null construction fails at this
				// point.
				this.construction = construction;
				isDoor = construction.IsDoor;
      }

			/*******************************************************************************/
			public BViewConstruction(BViewConstruction source) : base(source)
			{
				// Copies the reference and the door flag only. path and
				// creatingConstructionObjects keep their defaults in the copy.
				construction = source.construction;
				isDoor = source.isDoor;
			}

			/*******************************************************************************/
			/// <summary>
			/// Needed by the serialization engine. Gets called automatically by the	
			/// framework when an instance is deserialized. The serialization engine	
			/// deserializes the elements in the same order as in GetObjectData().		
			/// </summary>
			/// <param name="info">
			/// The serialized data
			/// </param>
			/// <param name="context">
			/// The source of the serialized data
			/// </param>
			protected BViewConstruction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
        // The construction is not serialized. OnReconstructReferences rebuilds it from the
        // deserialized objects with UpdateConstruction, using the isDoor read below.
        construction = null;
        isDoor = info.GetBoolean("isDoor");
      }

			/*******************************************************************************/
			public bool AddCustomTasks(CustomTaskList customTasks)
			{
				// Adds exactly one task, which opens the construction dialog, and always reports
				// true.
				if (customTasks == null) throw new BaseArgumentNullException("customTasks");
				customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuEditConstruction"), OnMnuEditConstruction, Shortcut.None));
				return true;
			}

			/*******************************************************************************/
      public Construction Construction { get { return construction; } }

			/*******************************************************************************/
			public string Path 
			{ 
				get { return path; } 
				set { path = value; } 
			}

      /*******************************************************************************/
      /// <summary>
      /// Gets the creating construction objects.
      /// </summary>
      public bool CreatingConstructionObjects { get { return creatingConstructionObjects; } }

			/*******************************************************************************/
			public override object CloneUndo()
			{
				// The undo copy keeps objectGuid. Clone below gives the copy a new one, so it
				// counts as a separate object.
				return new BViewConstruction(this);
			}

			/*******************************************************************************/
			public override object Clone()
			{
				BViewConstruction clone	= new BViewConstruction(this);
				clone.objectGuid	= Guid.NewGuid();
				return clone;
			}

			/*******************************************************************************/
			/// <summary>
			/// Needed by the serialization engine. Gets called automatically by the	
			/// framework when an instance is serialized.		
			/// </summary>
			/// <param name="info">
			/// The serialized data container
			/// </param>
			/// <param name="context">
			/// The destination of the serialized data
			/// </param>
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData(info, context);
        // Reads the flag from the construction rather than from isDoor, so construction must be
        // set when the view is serialized.
        info.AddValue("isDoor", construction.IsDoor);
			}

			/*******************************************************************************/
			public override void OnReconstructReferences() 
			{
				base.OnReconstructReferences();
        // This is the step that creates the construction again after deserialization, because the
        // serialization constructor left it null.
        UpdateConstruction();
      }

	    /*******************************************************************************/
	    public override void OnDeserializationFinished()
	    {
		    base.OnDeserializationFinished();
		    try
		    {
				  // The icon is set only when the view form is a real Form and the icon loaded.
				  Icon icon = ResourceHelper.LoadIcon("icoConstructionTools", 16, 16);
          if (view.ViewMap.ViewForm is Form && icon != null)
            ((Form)view.ViewMap.ViewForm).Icon = icon;
				  // If the construction has not been rebuilt yet, the geometry step is skipped.
				  if (construction != null)
          {
            // The overall size is taken from the raster before the geometry is computed, as in
            // RebuildNeededObjects.
            construction.Width = construction.Raster.Width;
            construction.Height = construction.Raster.Height;
					  construction.ComputeGeometry();
            // Passing true also makes each object's copy rebind its references to the rebuilt
            // construction before the geometry is copied over.
            SynchronizeConstruction(true);
          }
		    }
		    catch (Exception ex)
		    {
			    // Any failure is logged at debug level and swallowed, so deserialization still
			    // completes.
			    Logging.Log(this, "OnDeserializationFinished", ex, LoggingType.Debug);
		    }
	    }

      /*******************************************************************************/
			public override string GetTypeName(TypeNameCase nameCase)
			{
				if (nameCase == TypeNameCase.DefaultCase) return ResourceHelper.GetString("strConstruction"); 
				return base.GetTypeName (nameCase);
			}

			/*******************************************************************************/
			public override IList PreparePageDialog(CyDialogPageArgs args)
			{
				IList list = base.PreparePageDialog(args);
				if (list != null && args.PageDialog != null)
					args.PageDialog.Text = ResourceHelper.GetString("strPlugInName");
				return list;
			}

			/*******************************************************************************/
			public override System.Drawing.Image CreateTreeImage()
			{
				return ResourceHelper.LoadBitmap("btnConstructionTools");
			}

			/*******************************************************************************/
			protected override void OnAppliedData(AppliedDataEventArgs eventArgs) 
			{
				base.OnAppliedData (eventArgs);

				View2DProperties viewProps = ViewProps;
				// ViewProps can be null. In that case the construction keeps its name.
				if (viewProps != null)
					construction.Name = viewProps.ObjectName;
			}

      /*******************************************************************************/
      /// <summary>
      /// Inserts the objects the view needs.
      /// </summary>
      internal void InsertNeededObjects()
      {
        // Returns quietly when any prerequisite is missing, so nothing is inserted.
        if (objectDocument == null || view == null || view.ViewMap == null || construction == null)
          return;

        // The return value records whether this call actually turned the view managers off. Only
        // then are they turned back on, so a caller that already turned them off keeps that state.
        bool viewManIsTurnedOff = objectDocument.DisableAllViewMans(ViewManEnableToggleFlags.AllowInvalidateViews);
        creatingConstructionObjects = true;
        try
        {
          // Geometry is computed only if it is missing, so the inserted objects start from
          // computed shapes.
          if (!construction.IsComputed)
            construction.ComputeGeometry();

          RasterObject rasterObject = new RasterObject(objectDocument, construction.Raster);
          // SkipUndo makes these inserts part of setting up the view rather than undoable user
          // edits.
          objectDocument.InsertExclusively(rasterObject, view.ViewMap, Document.UndoMode.SkipUndo);

          FrameObject frameObject = new FrameObject(objectDocument, construction.Frame);
          objectDocument.InsertExclusively(frameObject, view.ViewMap, Document.UndoMode.SkipUndo);

          // Frame elements are inserted right after the frame. Each casement is followed by its
          // own elements, and parameters come last.
          foreach (ElementBase element in construction.Frame.Elements)
          {
            ElementObject elementObject = new ElementObject(objectDocument, element);
            objectDocument.InsertExclusively(elementObject, view.ViewMap, Document.UndoMode.SkipUndo);
          }
          
          foreach (Casement casement in construction.Casements)
          {
            CasementObject casementObject = new CasementObject(objectDocument, casement);
            objectDocument.InsertExclusively(casementObject, view.ViewMap, Document.UndoMode.SkipUndo);

            foreach (ElementBase element in casement.Elements)
            {
              ElementObject elementObject = new ElementObject(objectDocument, element);
              objectDocument.InsertExclusively(elementObject, view.ViewMap, Document.UndoMode.SkipUndo);
            }
          }

          foreach (Parameter parameter in construction.Parameters)
          {
            ParameterObject parameterObject = new ParameterObject(objectDocument, parameter);
            objectDocument.InsertExclusively(parameterObject, view.ViewMap, Document.UndoMode.SkipUndo);
          }
        }
        finally
        {
          creatingConstructionObjects = false;
          if (viewManIsTurnedOff)
            objectDocument.EnableAllViewMans(true);
        }
      }

      /*******************************************************************************/
		  /// <summary>
      /// Updates the construction.
      /// </summary>
      internal void UpdateConstruction()
      {
        // reconstruct construction
        if (construction == null)
          construction = new Construction(isDoor);
        else
        {
          // The existing instance is emptied and refilled rather than replaced, so the references
          // that other code holds to it stay valid.
          construction.Clear(isDoor);
          construction.Name = ViewProps.ObjectName;
        }

        // construction must be reconstructed from objects
        foreach (IBaseObject bo in baseObjectList)
        {
          // At most one of these casts succeeds, and the else-if chain handles that type alone.
          // Objects of any other type are ignored.
          CasementObject casementObject = bo as CasementObject;
          ElementObject elementObject = bo as ElementObject;
          FrameObject frameObject = bo as FrameObject;
          ParameterObject parameterObject = bo as ParameterObject;
          RasterObject rasterObject = bo as RasterObject;
          
          if (casementObject != null)
          {
            // The construction gets a clone of the object's casement, and the object's reference
            // points at that clone. Later recomputation then writes into the construction, not
            // into the view copy.
            Casement clone = (Casement)casementObject.Casement.Clone();
            casementObject.CasementReference = clone;
            construction.Casements.Add(clone);
          }
          else if (elementObject != null)
          {
            // Only mullions and transoms are added to the frame's element list. Other element
            // kinds are not added here.
            if (elementObject.Element is ElementFrameMullion || elementObject.Element is ElementFrameTransom)
            {
              ElementFrame frameClone = (ElementFrame)elementObject.Element.Clone();
              elementObject.ElementReference = frameClone;
              construction.Frame.Elements.Add(frameClone);
            }
          }
          else if (frameObject != null)
          {
            // construction.Frame must not be null
            // frame must be copied by base class clone method
            // frame in construction must be replaced by fresh constructed frame
            frameObject.Frame.Elements.Clear();
            // The frame is not cloned. The object is tied to the construction's own frame, and the
            // view copy's values are copied into it.
            frameObject.FrameReference = construction.Frame;

            // copy back changes from view frame to Construction.Frame
            construction.Frame.CopyValuesFrom(frameObject.Frame);
          }
          else if (parameterObject != null)
          {
            Parameter clone = (Parameter)parameterObject.Parameter.Clone();
            parameterObject.ParameterReference = clone;
            construction.Parameters.Add(clone);
          }
          else if (rasterObject != null)
          {
            // Same pattern as the frame: the reference becomes construction.Raster, which takes
            // the values of the view copy.
            rasterObject.RasterReference = construction.Raster;

            // copy back changes from ViewRaster to Construction.Raster
            construction.Raster.CopyValuesFrom(rasterObject.Raster);
          }
        }

        // validate construction
        construction.ReconstructReferences();
        // Runs only after every object has contributed its part, so all parts are present when
        // references and names are checked.
        construction.ValidateElementNames();

        // reconstruct frame in frameObject
        foreach (IBaseObject bo in baseObjectList)
        {
          FrameObject frameObject = bo as FrameObject;
          if (frameObject != null)
          {
            // Refills the view frame's element list, cleared above, with the same instances the
            // construction's frame now holds. Only the first FrameObject is handled.
            frameObject.Frame.Elements.AddRange(frameObject.FrameReference.Elements);
            break;
          }
        }
      }

      /*******************************************************************************/
      /// <summary>
      /// Removes the construction objects from the view managers, updates them
      /// from the construction and inserts them again.
      /// </summary>
      /// <param name="changedObject">
      /// The object that caused the update.
      /// </param>
      internal void RebuildNeededObjects(BaseObject changedObject)
      {
        // Same scheme as InsertNeededObjects: the view managers are turned back on only if this
        // call turned them off.
        bool viewManIsTurnedOff = objectDocument.DisableAllViewMans(ViewManEnableToggleFlags.AllowInvalidateViews);
        try
        {
          foreach (IBaseObject bo in baseObjectList)
          {
            // The five construction object types leave the view managers while their geometry
            // changes, and all of them are inserted again below.
            if (bo is CasementObject || bo is ElementObject || 
                bo is FrameObject || bo is ParameterObject || bo is RasterObject)
              objectDocument.ViewManRemove(bo as BaseObject, false);
          }

          // A changed raster refreshes parameter lengths, and a changed parameter reshapes the
          // rasters. Any other source, such as this view from the menu handler, only triggers the
          // recompute.
          if (changedObject is RasterObject)
            UpdateRasterParameters();
          else if (changedObject is ParameterObject)
            ApplyParametersToRasters();

          construction.Width = construction.Raster.Width;
          construction.Height = construction.Raster.Height;
          construction.ComputeGeometry();

          // Passing false means references are kept as they are. Only the freshly computed
          // geometry is copied into the object copies.
          SynchronizeConstruction(false);

          foreach (IBaseObject bo in baseObjectList)
          {
            if (bo is CasementObject || bo is ElementObject || 
                bo is FrameObject || bo is ParameterObject || bo is RasterObject)
              objectDocument.ViewManInsert(bo as BaseObject, false);
          }
        }
        finally
        {
          if (viewManIsTurnedOff)
            objectDocument.EnableAllViewMans(true);
        }
      }

		  /*******************************************************************************/
      /// <summary>
      /// Handles the MnuEditConstruction event.
      /// </summary>
      /// <param name="sender">
      /// The source of the event.
      /// </param>
      /// <param name="e">
      /// An EventArgs that contains the event data.
      /// </param>
      private void OnMnuEditConstruction(object sender, EventArgs e)
      {
        // The dialog works on the current construction. Cancel leaves everything unchanged.
        ConstructionProperties constructionProps = new ConstructionProperties(construction);
        if (constructionProps.ShowDialog(Brivelin.CyCore.Application.MDIWindow) == DialogResult.OK)
        {
          // make a copy of construction without changing references 
          // of base objects (e.g. CasementObject.Casement)
          bool insertViewMan = InitializeUpdate();
          // Selected values are copied into the existing construction so that the objects'
          // references into it stay valid.
          construction.IsDoor = constructionProps.Construction.IsDoor;
          construction.Name = constructionProps.Construction.Name;
          construction.Profiles.CopyValuesFrom(constructionProps.Construction.Profiles);
          construction.ReconstructReferences();

          // update construction's member
          isDoor = construction.IsDoor;
          View2DProperties viewProps = ViewProps;
          if (viewProps != null)
          {
            viewProps.ObjectName = construction.Name;
            // Passes null event data. The base handler runs, and the name just written is copied
            // back into the construction.
            OnAppliedData(null);
          }

          // Passing the view itself selects neither the raster branch nor the parameter branch, so
          // only geometry is recomputed and synchronized.
          RebuildNeededObjects(this);
          
          // Receives the flag returned by InitializeUpdate, pairing the two calls around the
          // rebuild.
          FinalizeUpdate(insertViewMan);
        }
      }

      /*******************************************************************************/
      /// <summary>
      /// Updates the lengths of the raster parameters and removes raster parameters
      /// whose raster nodes are no longer valid.
      /// </summary>
      private void UpdateRasterParameters()
      {
        // Created only when a first invalid parameter is found. Its capacity is 1, for the common
        // case of a single removal.
        BaseObjectCollList invalidParameters = null;
        foreach (IBaseObject bo in baseObjectList)
        {
          ParameterObject parameterObject = bo as ParameterObject;
          if (parameterObject != null && parameterObject.IsRasterParameter && parameterObject.ParameterReference != null)
          {
            // Parameters whose raster nodes are gone are only collected here. They are removed
            // after the loop, so baseObjectList is not changed while it is being enumerated.
            if (!parameterObject.ParameterReference.HasValidRasterNodes)
            {
              if (invalidParameters == null)
                invalidParameters = new BaseObjectCollList(1);
              invalidParameters.Add(parameterObject);
            }
            else
            {
              // The length is measured on the construction-side parameter and then copied into the
              // object's own copy. A base line of length 2.5, for example, sets Length to 2.5 in
              // both.
              Line2 baseLine = parameterObject.ParameterReference.CreateBaseLine();
              parameterObject.ParameterReference.Length = baseLine.Length;
              parameterObject.Parameter.CopyValuesFrom(parameterObject.ParameterReference);
            }
          }
        }

        if (invalidParameters != null)
        {
          foreach (IBaseObject bo in invalidParameters)
            objectDocument.Remove(bo as BaseObject, Document.UndoMode.CreateUndo);
        }
      }

      /*******************************************************************************/
      /// <summary>
      /// Applies the construction's parameters to the rasters of the view.
      /// </summary>
      private void ApplyParametersToRasters()
      {
        foreach (IBaseObject bo in baseObjectList)
        {
          RasterObject rasterObject = bo as RasterObject;
          if (rasterObject != null)
          {
            // The parameters are applied to the construction-side raster first. Its result is then
            // copied into the view raster.
            rasterObject.RasterReference.ApplyParameters(construction.Parameters);
            rasterObject.Raster.CopyValuesFrom(rasterObject.RasterReference);
          }
        }
      }

      /*******************************************************************************/
      /// <summary>
      /// Synchronizes the objects of the view with the corresponding parts of 
      /// the construction.
      /// </summary>
      private void SynchronizeConstruction(bool reconstructReferences)
      {
        // Each type copies results from its construction-side reference into its view copy.
        // Parameters are only rebound and get no values copied.
        foreach (IBaseObject bo in baseObjectList)
        {
          if (bo is CasementObject)
          {
            CasementObject casementObject = (CasementObject)bo;
            if (reconstructReferences)
              casementObject.Casement.ReconstructReferences(construction);
            // A casement without a name takes the name of its reference. An existing name is kept.
            if (string.IsNullOrEmpty(casementObject.Casement.Name))
              casementObject.Casement.Name = casementObject.CasementReference.Name;

            casementObject.Casement.Shape.CopyValuesFrom(casementObject.CasementReference.Shape);
            // Filling shape and bar results are copied only when both sides have a filling.
            // Otherwise the filling is left untouched.
            if (casementObject.Casement.Filling != null && casementObject.CasementReference.Filling != null)
            {
              casementObject.Casement.Filling.Shape.CopyValuesFrom(casementObject.CasementReference.Filling.Shape);
              casementObject.Casement.Filling.BarArrangement.CopyResultsFrom(casementObject.CasementReference.Filling.BarArrangement);
            }
          }
          else if (bo is ElementObject)
          {
            ElementObject elementObject = (ElementObject)bo;
            if (reconstructReferences)
              elementObject.Element.ReconstructReferences(construction.Frame);
            // Only the two edges are copied. Other element values are kept.
            elementObject.Element.Edge1.CopyValuesFrom(elementObject.ElementReference.Edge1);
            elementObject.Element.Edge2.CopyValuesFrom(elementObject.ElementReference.Edge2);
          }
          else if (bo is FrameObject)
          {
            if (reconstructReferences)
              ((FrameObject)bo).Frame.ReconstructReferences(construction);
            ((FrameObject)bo).Frame.Shape.CopyValuesFrom(((FrameObject)bo).FrameReference.Shape);
          }
          else if (bo is RasterObject)
          {
            // The raster copies all values, while frame and casement copy only their shapes.
            if (reconstructReferences)
              ((RasterObject)bo).Raster.ReconstructReferences(construction);
            ((RasterObject)bo).Raster.CopyValuesFrom(((RasterObject)bo).RasterReference);
          }
          else if (bo is ParameterObject)
          {
            ParameterObject parameterObject = (ParameterObject)bo;
            if (reconstructReferences)
              parameterObject.Parameter.ReconstructReferences(construction);
          }
        }
      }
		}
} 
