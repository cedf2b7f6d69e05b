/*
 * Draws the quantity results (lengths, areas and volumes) of the checked story objects into 2D
 * views and into the 3D scene. Insert2DRep and Insert3DRep follow the same path: read
 * VisualizerProps, take the checked story objects, and step through each visible
 * QuantitiesVisibility whose drawing flags fit the view. For each one, they walk the children of
 * every BFoil group whose type matches, and ask the provider interfaces (ILengthProvider,
 * IAreaProvider, IVolumeProvider) for results using the visibility's Params. The font is state
 * shared by all text output; OnUpdateProperties rebuilds it from the properties and is called by
 * the constructor, OnAppliedData and OnDeserialization, and Dispose releases it. Random fill
 * colours come from one static Random.
 */
using System;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.Quantities
{
  /// <summary>
  /// Serializable document object that owns no geometry of its own: everything it shows is rebuilt
  /// from the stored QuantitiesVisualizerProperties each time Insert2DRep or Insert3DRep runs.
  /// </summary>
  [Serializable()]
  public class BQuantitiesVisualizer : BaseObject
  {
    #region private data members

    // colors
    static readonly Color outputFillColor = Color.LightBlue;
    /// <summary>
    /// outputFillColor fills area hatches in 2D and the undissected area node in 3D;
    /// outputSolidColor colours an undissected volume solid.
    /// </summary>
    static readonly Color outputSolidColor = Color.LightGreen;

    // hatchfill and linestyle
    static readonly HatchFillProperties outputHatch = new HatchFillProperties
      (FillStyle.ColorFill, outputFillColor);

    // rnd
    static readonly Random rnd = new Random();

    //draw strategy constants
    static readonly int outputHatchPriority = 19;
    /// <summary>
    /// Area hatches are inserted with priority 19, one below the lines and text at 20; the
    /// undissected area contours in Insert2DRep pass the literal 20 instead.
    /// </summary>
    static readonly int outputTextOffsetPriority = 20;

    /// <summary>
    /// Line style for length results in 2D, both for two-point segments and for longer polylines.
    /// </summary>
    static readonly LineProperties outputLineStyle =
      new LineProperties(0.35f, Color.LightBlue);

    /// <summary>
    /// Zero-width black outline used around area fills, both dissected and undissected.
    /// </summary>
    static readonly LineProperties hatchLineStyle =
      new LineProperties(0.0f, Color.Black);

    /// <summary>
    /// Used both to measure label text and to draw it, so both steps use the same metrics; it stays
    /// null until OnUpdateProperties finds properties, and the copy constructor does not create
    /// one.
    /// </summary>
    System.Drawing.Font font;

    // this flag indicates termination
    private bool disposed = false;
    #endregion

    #region Con(De)structors

    /// <summary>
    /// The properties are cloned, so later changes made by the caller do not reach this object;
    /// VisualizerProps later finds the clone again by its type.
    /// </summary>
    public BQuantitiesVisualizer(Document doc, QuantitiesVisualizerProperties properties)
      : base(doc)
    {
      // store properties
      QuantitiesVisualizerProperties props = (QuantitiesVisualizerProperties)properties.Clone();
      // The Add must come before OnUpdateProperties, because that method reads VisualizerProps and
      // returns without creating a font when it is null.
      objectProps.Add(props);

      // onUpdatePropertiesHandler must be called ONE more time for a BQuantitiesVisualizer 
      // even if its call is already directly executed after
      // a) a constructor Call and 
      // b) OnAppliedData()
      OnUpdateProperties();

      // set drawing priority
      drawingPriority = 20;
    }

    // copy-Con
    public BQuantitiesVisualizer(BQuantitiesVisualizer source)
      : base(source)
    {
      // nothing else to do
    }

    // Constructor für die Serialisierung
    protected BQuantitiesVisualizer
      (System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) :
      base(info, context)
    {
      // nothing to do
    }

    #endregion

    #region BaseObject overrides

    // square IDisposable Dispose-pattern
    protected override void Dispose(bool disposing)
    {
      // Makes repeated Dispose calls no-ops, including the call to base.Dispose, which sits inside
      // the same guard.
      if (!disposed)
      {
        try
        {
          // Release managed resources only
          if (disposing && font != null)
          {
            // Only the managed font is released, and only on an explicit dispose, not from a
            // finalizer path.
            font.Dispose();
            // Cleared so that a later OnUpdateProperties does not dispose the same font a second
            // time.
            font = null;
          }
          // set flag to indicate cleanup
          disposed = true;
        }
        finally
        {
          // be sure to clean up base, too
          base.Dispose(disposing);
        }
      }
    }


    // BQuantitiesVisualizer is unmutable at any time
    public override bool IsMutableBy(Modifications modification)
    {
      return false;
    }

    // BQuantitiesVisualizer is never pale
    public override bool IsPale(IViewMap viewMap)
    {
      return false;
    }


    // BQuantitiesVisualizer has no data that needs to be kept upon modification
    public override void UpdateModified(BaseObjectEventArgs eventArgs)
    {
      // nothing to do.
    }


    /// <summary>
    /// After the base handling, this object's settings are pushed into the shared defaults and the
    /// dissection settings are applied; the font is then rebuilt, because the applied data may have
    /// changed the text settings.
    /// </summary>
    protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
    {
      // standard implementation
      base.OnAppliedData(eventArgs);

      // make copy of BQuantitiesVisualizerProperties and store
      // it as default QuantitiesVisualizerProperties
      QuantitiesVisualizerProperties p = VisualizerProps;
      if (p != null)
      {
        // Copies the values into Quantities.DefaultVisualizerProperties rather than sharing the
        // instance, so later edits of either object stay separate.
        p.CopyValuesTo(Quantities.DefaultVisualizerProperties);
        p.ApplyDissectionSettings();
      }

      // update font from properties
      OnUpdateProperties();
    }
    #endregion

    #region IBaseObject2D interface
    /// <summary>
    /// Builds the 2D output. Volumes are skipped here. For lengths, each polygon becomes a segment
    /// or polyline and gets a label at its centre. For areas, the code either fills each dissection
    /// part with a random colour and can add its formula, or hatches each contour set and labels it
    /// with its area.
    /// </summary>
    public override void Insert2DRep(CyCore.ViewMan2D viewMan)
    {
      // check for props
      QuantitiesVisualizerProperties props = VisualizerProps;
      if (props == null)
      {
        return;
      }

      // get list of BaseObjects to evaluate
      Brivelin.CyCore.Collections.BaseObjectCollList bol = props.GetCheckedStoryObjects();

      // step thru visibilities and select (flattened) distinct BaseObjects
      foreach (QuantitiesVisibility visibility in props.Visibilities)
      {
        // if visibility is invisible -> next
        if (!visibility.Visible)
          continue;

        // check viewman -> match drawing flags
        if (viewMan is ViewManTopView)
        {
          // Top views need DrawInTopViews and sections need DrawInSections; a view manager of any
          // other kind passes without a flag check.
          if (!FlagSet.AnyFlagsSet(visibility.DrawFlags, QuantitiesVisibility.DrawingFlags.DrawInTopViews))
            continue;
        }
        else if (viewMan is ViewManSection)
        {
          if (!FlagSet.AnyFlagsSet(visibility.DrawFlags, QuantitiesVisibility.DrawingFlags.DrawInSections))
            continue;
        }

        // Only BFoil groups in the checked list count; other entries are skipped, and the group's
        // children are tested, never the group itself.
        foreach (IBaseObject iBaseObject in bol)
        {
          // get groups first
          BFoil group = iBaseObject as BFoil;
          if (group == null)
            continue;

          foreach (IBaseObject childObj in group.BaseObjectList)
          {
            // match types (sub types do also count as match)
            Type childType = childObj.GetType();
            // A visibility set for a base type also covers every subclass, so one child can match
            // several visibilities and be drawn once per match.
            if (childType == visibility.BaseObjectType || childType.IsSubclassOf(visibility.BaseObjectType))
            {
              // evaluate sub type (one switch for each quantity type)
              switch (visibility.QuantitiesType)
              {
                // Volumes have no 2D output; they are only built in Insert3DRep.
                case QuantitiesType.Volume:
                  // done in 3D mode
                  break;
                case QuantitiesType.Length:
                  // evaluate
                  ILengthProvider iLengthProvider = childObj as ILengthProvider;
                  if (iLengthProvider != null)
                  {
                    // get evaluation result
                    LengthResult lengthResult = iLengthProvider.GetLengthResult(visibility.Params);

                    if (lengthResult != null)
                    {
                      // draw lengths
                      foreach (Poly3 poly3 in lengthResult.Polygons)
                      {
                        // A two-point result is drawn as a single segment; any other point count
                        // is drawn as a polyline with no fill.
                        if (poly3.PointCount == 2)
                        {
                          // insert line segment
                          viewMan.InsertLineSegment(this, poly3.Points[0], poly3.Points[1],
                            outputLineStyle, V2DObjectBehaviorFlags.None, outputTextOffsetPriority);
                        }
                        else
                        {
                          // polygons are drawn with lines blank
                          viewMan.InsertPoly3Ex(this, new Poly3Ex(poly3), outputLineStyle, HatchFillProperties.Empty,
                            V2DObjectBehaviorFlags.None, outputTextOffsetPriority);
                        }

                        // Both start at zero and stay zero if getMetricsOfText finds no form to
                        // measure with.
                        double textWidth = 0;
                        double textHeight = 0;

                        // draw text
                        string text;
                        // When the settings hold no unit at index 1, the length falls back to a
                        // fixed two-decimal metre text, for example 2.5 gives "2.50 m" and 0.5
                        // gives "0.50 m".
                        Unit unit = Brivelin.CyCore.Application.Settings.Unit.Units[1];
                        if (unit != null)
                        {
                          text = unit.FormatValue(poly3.Length, true);
                        }
                        else
                        {
                          text = String.Format("{0:##0.00} m", poly3.Length);
                        }

                        // get text measurings
                        this.getMetricsOfText(text, viewMan.View, props.AreaFormulaTextData, ref textWidth, ref textHeight);

                        // The label is placed at the polygon's centre with the size just measured
                        // and the formula text settings.
                        viewMan.InsertText(this, poly3.GetCenter(), text, this.font, textWidth, textHeight,
                          props.AreaFormulaTextData, V2DObjectBehaviorFlags.None, outputTextOffsetPriority);
                      }
                    }
                  }
                  break;
                // The same ShowDissectedAreas switch as in Insert3DRep chooses between drawing
                // each dissection part and drawing the whole contour set.
                case QuantitiesType.Area:
                  // evaluate
                  IAreaProvider iAreaProvider = childObj as IAreaProvider;
                  if (iAreaProvider != null)
                  {
                    // get evaluation result
                    AreaResult areaResult = iAreaProvider.GetAreaResult(visibility.Params);

                    if (areaResult != null)
                    {
                      // draw areas
                      if (props.ShowDissectedAreas)
                      {
                        // get dissected result and visualize them individually
                        Poly3List dissectionParts = areaResult.DissectionResult.CreatePolygons();
                        // CreatePolygons is called once, and the same list feeds both the fill
                        // pass and the formula pass, so formulas line up with the filled parts.
                        foreach (Poly3 poly3 in dissectionParts)
                        {
                          // custom hatch and random filling
                          HatchFillProperties hatch = new HatchFillProperties(outputHatch);
                          // Each part gets its own copy of the static hatch with a random colour,
                          // so the shared outputHatch is never changed.
                          hatch.FillColor = getRandomColor();
                          viewMan.InsertPoly3(this, poly3, hatchLineStyle, 
                            hatch, V2DObjectBehaviorFlags.None, outputHatchPriority);
                        }

                        // draw area formulas, if wished
                        if (props.ShowAreaFormula)
                        {
                          // Formulas are inserted only after all fills, in a second pass over the
                          // same parts.
                          foreach (Poly3 poly3 in dissectionParts)
                          {
                            // get area formula
                            AreaResultEntityInfo aInfo = poly3.Tag as AreaResultEntityInfo;
                            // Only parts whose Tag carries an AreaResultEntityInfo get a formula;
                            // untagged parts stay unlabelled.
                            if (aInfo != null)
                            {
                              // These labels are measured against the first view of the view
                              // manager taken as ViewMapCollList, while the other labels use
                              // viewMan.View.
                              double textWidth = 0;
                              double textHeight = 0;

                              // determine text placement
                              this.getMetricsOfText(aInfo.Formula, ((ViewMapCollList)viewMan)[0].View,
                                props.AreaFormulaTextData, ref textWidth, ref textHeight);

                              viewMan.InsertText(this, poly3.GetCenter(), aInfo.Formula,
                                this.font, textWidth, textHeight,
                                props.AreaFormulaTextData, V2DObjectBehaviorFlags.None, outputTextOffsetPriority);
                            }
                          }
                        }
                      }
                      else
                      {
                        // draw each contour with a single line
                        foreach (Poly3Ex poly3ex in areaResult.Polygons)
                        {
                          // All contours use the unmodified static hatch, so in this mode every
                          // area shares the light blue fill.
                          viewMan.InsertPoly3Ex(this, poly3ex, hatchLineStyle, outputHatch,
                            V2DObjectBehaviorFlags.None, 20);

                          double textWidth = 0;
                          double textHeight = 0;

                          // draw text
                          string text;
                          // Same fallback as for lengths, in square metres at index 10: for
                          // example an area of 4 gives "4.00 m²".
                          Unit unit = Brivelin.CyCore.Application.Settings.Unit.Units[10];
                          if (unit != null)
                          {
                            text = unit.FormatValue(poly3ex.Area, true);
                          }
                          else
                          {
                            text = String.Format("{0:##0.00} m²", poly3ex.Area);
                          }

                          // get text measurings
                          getMetricsOfText(text, viewMan.View, props.AreaFormulaTextData, ref textWidth, ref textHeight);

                          // The label sits at the centre of the first contour, which assumes every
                          // Poly3Ex has at least one contour.
                          viewMan.InsertText(this, poly3ex.Contours[0].GetCenter(), text, 
                            this.font, textWidth, textHeight,
                            props.AreaFormulaTextData, V2DObjectBehaviorFlags.None, outputTextOffsetPriority);
                        }
                      }
                    }
                  }
                  break;
              }
            }
          }
        }
      }
    }
    #endregion

    #region IBaseObject3D interface
    /// <summary>
    /// Builds one group node for this object, tagged with its GUID, and collects lines, area nodes
    /// and solids into it. The node is handed to the view manager only when something was added;
    /// otherwise it is disposed.
    /// </summary>
    public override void Insert3DRep(ViewMan3D viewMan)
    {
      // check for props
      QuantitiesVisualizerProperties props = VisualizerProps;
      if (props == null)
      {
        return;
      }

      // get list of BaseObjects to evaluate
      Brivelin.CyCore.Collections.BaseObjectCollList bol = props.GetCheckedStoryObjects();

      // build new scene node
      IGroupNode geometryNode = SceneManager.CreateGroupNode();
      // The GUID ties the scene node back to this document object.
      geometryNode.GUID = objectGuid;

      // step thru visibilities and select (flattened) distinct BaseObjects
      foreach (QuantitiesVisibility visibility in props.Visibilities)
      {
        // if visibility is invisible -> next
        if (!visibility.Visible)
          continue;

        // check viewman -> match drawing flags
        if (!FlagSet.AnyFlagsSet(visibility.DrawFlags, QuantitiesVisibility.DrawingFlags.DrawIn3DViews))
          continue;

        // Same group walk and type matching as in Insert2DRep; here only the DrawIn3DViews flag
        // decides.
        foreach (IBaseObject iBaseObject in bol)
        {
          // get groups first
          BFoil group = iBaseObject as BFoil;
          if (group == null)
            continue;

          foreach (IBaseObject childObj in group.BaseObjectList)
          {
            // match types (sub types do also count as match)
            Type childType = childObj.GetType();
            if (childType == visibility.BaseObjectType || childType.IsSubclassOf(visibility.BaseObjectType))
            {
              // evaluate sub type (one switch for each quantity type)
              switch (visibility.QuantitiesType)
              {
                case QuantitiesType.Length:
                  // evaluate
                  ILengthProvider iLengthProvider = childObj as ILengthProvider;
                  if (iLengthProvider != null)
                  {
                    // get evaluation result
                    LengthResult lengthResult = iLengthProvider.GetLengthResult(visibility.Params);

                    if (lengthResult != null)
                    {
                      // draw lengths
                      foreach (Poly3 poly3 in lengthResult.Polygons)
                      {
                        // One random colour per polygon, shared by all its edges, so every
                        // polyline reads as one unit.
                        Color4 lineColor = new Color4(getRandomColor());

                        // get the edges of polygon
                        foreach (Line3 line in poly3.GetEdges())
                        {
                          // add colored line with random color into geometry node
                          ColoredLine3 cl3 = new ColoredLine3();
                          cl3.Color = lineColor;
                          // Point values are copied into the line's own points instead of sharing
                          // the edge's point objects.
                          cl3.Line.p1.CopyValuesFrom(line.p1);
                          cl3.Line.p2.CopyValuesFrom(line.p2);
                          cl3.Endless = false;
                          // Lines are finite and not drawn on top, and they are attached to the
                          // group node that owns them.
                          cl3.ParentNode = geometryNode;
                          cl3.StayOnTop = false;
                          cl3.Selected = false;

                          // add colored line to scene
                          geometryNode.Lines3D.Add(cl3);
                        }
                      }
                    }
                  }
                  break;
                case QuantitiesType.Area:
                  // evaluate
                  IAreaProvider iAreaProvider = childObj as IAreaProvider;
                  if (iAreaProvider != null)
                  {
                    // get evaluation result
                    AreaResult areaResult = iAreaProvider.GetAreaResult(visibility.Params);

                    if (areaResult != null)
                    {
                      // draw areas
                      if (props.ShowDissectedAreas)
                      {
                        // get dissected result and visualize them individually
                        Poly3List dissectionParts = areaResult.DissectionResult.CreatePolygons();
                        foreach (Poly3 poly3 in dissectionParts)
                        {
                          // Each dissection part gets its own geometry node with a fresh two-sided
                          // material and a random bluish colour.
                          IGeometryNode gn = SceneManager.CreateGeometryNode();
                          gn.AddPolygon(poly3);
                          gn.Material = SceneManager.CreateBaseMaterial();
                          gn.Material.BaseColor.CopyValuesFrom(getRandomColor());
                          gn.Material.TwoSided = true;
                          geometryNode.AddChild(gn);
                        }
                      }
                      else
                      {
                        // draw all contours in a single node
                        IGeometryNode gn = SceneManager.CreateGeometryNode();
                        // All contours go into one node with the fixed light blue fill; two-sided
                        // so the faces show from both sides.
                        gn.AddPolygons(areaResult.Polygons);
                        gn.Material.BaseColor.CopyValuesFrom(outputFillColor);
                        gn.Material.TwoSided = true;
                        geometryNode.AddChild(gn);
                      }
                    }
                  }
                  break;
                case QuantitiesType.Volume:
                  // evaluate
                  IVolumeProvider iVolumeProvider = childObj as IVolumeProvider;
                  if (iVolumeProvider != null)
                  {
                    // get evaluation result
                    VolumeResult volumeResult = iVolumeProvider.GetVolumeResult(visibility.Params);

                    // Stays null when there is no result, no solid, or no visualization object;
                    // nothing is added then.
                    ISceneNode solidObj = null;
                    if (volumeResult != null && volumeResult.Solid != null)
                    {
                      // The dissected path needs both a Solid and a non-null Result; otherwise the
                      // whole solid is shown.
                      if (props.ShowDissectedVolumes && volumeResult.Result != null)
                      {
                        solidObj = SceneManager.CreateGroupNode();
                        IGroupNode gn = solidObj as IGroupNode;
                        // Null solids are skipped, as are solids below VolumeOutputThreshold: with
                        // a threshold of 0.01, a solid of 0.005 is left out.
                        foreach (Solid solid in volumeResult.Result)
                        {
                          // try this visualizer
                          if (solid == null)
                            continue;

                          // check if solid is small threshold sensible
                          if (solid.Volume() < props.VolumeOutputThreshold)
                            continue;

                          // get visualization object
                          ISceneNode s = solid.VisualizationObject(null);
                          // Each part that has a visualization gets a random reddish colour from
                          // getRandomColor2, so it stands apart from the bluish area colours.
                          if (s != null)
                          {
                            // set random color
                            s.Material.BaseColor.CopyValuesFrom(getRandomColor2());
                            gn.AddChild(s);
                          }
                        }
                      }
                      else
                      {
                        // try this visualizer
                        solidObj = volumeResult.Solid.VisualizationObject(null);
                        // The whole solid is shown in one light green colour.
                        if (solidObj != null)
                          solidObj.Material.BaseColor.CopyValuesFrom(outputSolidColor);
                      }

                    }

                    // add solid to geometryNode, if it is not null
                    if (solidObj != null)
                    {
                      geometryNode.AddChild(solidObj);
                    }
                  }
                  break;
              }
            }
          }
        }
      }

      // check if geometry node has valid children
      if (geometryNode.ChildCount > 0 || geometryNode.Lines3D.Count > 0)
      {
        // A node with child nodes or lines is handed over to the view manager.
        viewMan.InsertVisualizationObject(this, geometryNode);
      }
      else
      {
        // An empty node is released through the SceneManager instead of being inserted.
        SceneManager.DisposeSceneNode(geometryNode);
      }
    }
    #endregion

    #region ICloneable interface
    /// <summary>
    /// A clone is a new object, so it gets a new GUID; CloneUndo keeps the GUID so an undo restores
    /// the same identity.
    /// </summary>
    public override object Clone()
    {
      // use copy-Con, object identity is not cloned.
      BQuantitiesVisualizer instance = new BQuantitiesVisualizer(this);
      instance.objectGuid = System.Guid.NewGuid();
      return instance;
    }

    public override object CloneUndo()
    {
      return new BQuantitiesVisualizer(this);
    }
    #endregion

    #region Serialization support
    // must be public
    public override void OnDeserialization(Object sender)
    {
      // After the base restores the object, the font is rebuilt from the restored properties.
      base.OnDeserialization(sender);
      // update font from properties
      OnUpdateProperties();
    }
    #endregion

    #region Alteration
    /// <summary>
    /// Only the undo caption is taken from resources; every other case uses the base name.
    /// </summary>
    public override string GetTypeName(CyGUI.Base.TypeNameCase nameCase)
    {
      switch (nameCase)
      {
        case CyGUI.Base.TypeNameCase.Undo:
          return ResourceHelper.GetString("strVisualizerUndoText");
        default:
          return base.GetTypeName(nameCase);
      }
    }
    #endregion

    #region properties

    /// <summary>
    /// Searched by type in objectProps; returns null when no QuantitiesVisualizerProperties is
    /// stored, and every caller checks for that.
    /// </summary>
    public QuantitiesVisualizerProperties VisualizerProps
    {
      get
      {
        return objectProps.GetTypedObject(typeof(QuantitiesVisualizerProperties)) as QuantitiesVisualizerProperties;
      }
    }
    #endregion

    #region private functions
    
    // OnUpdateProperties creates the text font from actual properties
    private void OnUpdateProperties()
    {
      // store new font, if we got valid visualizer props
      QuantitiesVisualizerProperties props = VisualizerProps;
      // Without properties, the current font, which may be null, is kept.
      if (props == null)
      {
        return;
      }

      // get new font object
      if (font != null)
      {
        // The old font is disposed before it is replaced, because this runs several times in an
        // object's life.
        font.Dispose();
      }
      font = props.AreaFormulaTextData.CreateFont();
    }

    /// <summary>
    /// determines text width and height
    /// </summary>
    void getMetricsOfText(string text, IView view, TextData td, ref double textWidth, ref double textHeight)
    {
      // determine text placement
      System.Windows.Forms.Form f = view as System.Windows.Forms.Form;
      // Measuring needs a Graphics from a visible form: the view is used when it is a visible
      // Form, otherwise the application's MDI form; if neither exists, width and height keep the
      // values passed in.
      if (f == null || !f.Visible)
      {
        f = CyCore.Application.MDIForm;
      }
      if (null != f)
      {
        // The Graphics is disposed straight after the single measurement.
        Graphics g = f.CreateGraphics();
        // GetTextBoxDIN overwrites oaspect, which is then used as a width factor for scaled text.
        double oaspect = 1.0;
        V2DText.GetTextBoxDIN(g, this.font, V2DText.GetOutputText(text, view.Document, view),
            ref textWidth, ref textHeight, ref oaspect, OldTextMeasure);
        g.Dispose();

        // text should be scaled
        if (td.Scaled)
        {
          // calculate width in model space coordinates
          double aspect = textWidth / textHeight;
          // For scaled text, the measured size is converted to model units and its aspect is kept:
          // a 40×10 box (aspect 4) with oaspect 2 and WorldHeight 0.5 gives width 1.0 and height
          // 0.25.
          textWidth = oaspect * td.WorldHeight;
          textHeight = textWidth / aspect;
        }
      }
    }

    /// <summary>
    /// Red and green are drawn from 50 to 249, since the upper bound of Next is exclusive, and blue
    /// is always 255, giving light bluish colours.
    /// </summary>
    static Color getRandomColor()
    {
      return Color.FromArgb(rnd.Next(50, 250), rnd.Next(50, 250), 255);
    }
    static Color getRandomColor2()
    {
      // Red is always 255, and green and blue range from 50 to 249, giving reddish colours for
      // dissected solids.
      return Color.FromArgb(255, rnd.Next(50, 250), rnd.Next(50, 250));
    }
    #endregion
  }
}
