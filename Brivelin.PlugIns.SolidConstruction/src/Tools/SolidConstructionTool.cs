/*
 * Places copies of a solid construction with single clicks. Initialize must run first. It prepares
 * the shared Solid properties list, optionally swaps in properties loaded from a file, and builds
 * a SolidCursor from them. Each point then clones the cursor's element, positions it at the point
 * and inserts the clone into the document.
 */
#region Using directives

using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CySolid.Csg;
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu.Public;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  public class SolidConstructionTool :
    ToolOnePoint,
    IFileBasedTool
  {
    public SolidConstructionTool(
      Document doc,
      BFoil foil)
      : base(
        doc,
        foil,
        ResourceHelper.GetString("strSolidConstruction"),
        null,
        ExclusiveMode.None)
    {
      this.restrictToWorkingPlane = false;
    }

    public void Initialize(string fileName)
    {
      // This is the application's shared properties list, so entries added or replaced here stay
      // changed for later uses.
      BasePropertiesCollList props =
        Application.BaseProps.FindBasePropertiesList(
          typeof (BaseSolidConstruction),
          (int) PrimitiveType.Solid);
      if (props.Count == 0)
      {
        props.Add(
          new SolidConstructionProperties(PrimitiveType.Solid));
      }
      SolidConstructionProperties newProps = null;
      // A file only takes effect when a solid-construction loader is registered for its extension;
      // otherwise the existing properties are used.
      if (!string.IsNullOrEmpty(fileName))
      {
        IORegister register =
          IOManager.IORegistry[AECManager.CustomSolidConstructionFileTypeID];
        if (register != null)
        {
          ISolidConstructionLoader loader =
            register.FindLoaderByExtension(fileName) as
            ISolidConstructionLoader;
          if (loader != null)
          {
            newProps = loader.Load(fileName);
          }
        }
      }
      SolidConstructionProperties currSolidProps =
        props.GetTypedObject(typeof (SolidConstructionProperties)) as
        SolidConstructionProperties;
      // Without SolidConstructionProperties in the list no cursor is built, and TransferPoint then
      // returns NotDefined.
      if (currSolidProps == null)
      {
        return;
      }
      if (newProps != null)
      {
        int index = props.IndexOf(currSolidProps);
        if (index >= 0)
        {
          // The loaded properties replace the current entry at the same index, so the cursor is
          // built from them.
          props[index] = newProps;
        }
      }

      SolidCursor sc = new SolidCursor(this, props);
      sc.Update();
      this.cursor = sc;
    }

    /// <summary>
    /// Null until Initialize has created a SolidCursor.
    /// </summary>
    public override BasePropertiesCollList Properties
    {
      get
      {
        SolidCursor sc = this.cursor as SolidCursor;
        if (sc != null)
        {
          return sc.SolidElement.Properties;
        }
        return null;
      }
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      base.TransferPoint(point);

      SolidCursor sc = this.cursor as SolidCursor;
      if (sc == null)
      {
        return Tool.Result.NotDefined;
      }

      bool oldDocViewRenewMode =
        this.document.DisableAllViewMans(
          ViewManEnableToggleFlags.PureDispatcherDisable);
      try
      {
        IBounds scBounds = sc.SolidElement.Solids.GetBounds();
        double currOffset = 0;
        // Outside section views the copy is lifted by half its bounding-box height; a box from z =
        // -1 to z = 3 gives an offset of 2.
        if (!(this.currentViewMap.ViewMan is ViewManSection))
        {
          currOffset = 0.5 * (scBounds.BoxMax.z - scBounds.BoxMin.z);
        }

        Vector3 newPos = point + this.ToggleOffset;
        newPos.z += currOffset;

        // A clone is inserted, so the cursor's own element stays available for the next point.
        BaseSolidConstruction newElem =
          (BaseSolidConstruction) sc.SolidElement.Clone();
        newElem.CreateVisuMaterials();
        newElem.Move(newPos, false);

        newElem.ConstructSolidGeometry();

        this.document.Insert(newElem, this.foil, this.undoText);
      }
      finally
      {
        if (oldDocViewRenewMode)
        {
          this.document.EnableAllViewMans(true);
        }
      }
      return Tool.Result.Error;
    }
  }
}
