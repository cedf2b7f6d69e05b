/*
 * Draws DivideRoomWall elements from two clicked points on the story of the given foil. The
 * constructor finds or creates the wall and layout property sets registered for DivideRoomWall,
 * filling missing ones from the new-object configuration defaults. It caches the story level and
 * height for the tool's public properties. TransferPoint inserts a wall each time a point pair
 * completes, then restarts or chains the point count according to the cursor type.
 */
#region Imports

using System;
using System.Collections.Generic;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

#endregion


namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
  public class DivideRoomWallTool : ToolTwoPoints
  {
    protected WallTool.CursorType cursorType;
    protected BaseWallProperties wallProps;
    protected BaseLayoutProperties layoutProps;

    protected double storyLevel;
    protected double storyHeight;

    #region Constructor/destructor

    public DivideRoomWallTool(Document doc, BFoil foil, string undoText, Cursor cursor,
                              ExclusiveMode exclusiveMode, WallTool.CursorType cursorType)
      : base(doc, foil, undoText, cursor, exclusiveMode)
    {    
      // When nothing is registered, both property sets are added to the list, so the
      // GetTypedObject lookups below find them.
      var propsList = Application.BaseProps.FindBasePropertiesList(typeof(DivideRoomWall), 5);

      // Initial default Foil Object Properties
      if (propsList.Count == 0)
      {
        propsList.Add(new BaseWallProperties(typeof(DivideRoomWall), 5, false));
        propsList.Add(new BaseLayoutProperties(typeof(DivideRoomWall), 5, false));
      }

      // Get components of propsList
      wallProps = propsList.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
      layoutProps = propsList.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;

      // Set default wall and layout properties
      if (wallProps == null)
      {
        // Reached only when the list holds other entries but no wall properties; this set takes
        // its values from the new-object configuration category and is not added to propsList.
        wallProps = new BaseWallProperties(typeof(DivideRoomWall), 5, true);
        var args = new CyDialogDefaultsEventArgs();
        args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.NewObject, wallProps)];
        wallProps.ReadDefaults(args);
      }

      // Gives the wall at least one material before its visualization materials are instantiated.
      if (wallProps.Materials.Count == 0)
      {
        wallProps.CreateDefaultMaterials();
      }

      wallProps.Materials.InstantiateVisuMaterials(true);

      if (layoutProps == null)
      {
        layoutProps = new BaseLayoutProperties(typeof(DivideRoomWall), 5, true);
        var args = new CyDialogDefaultsEventArgs();
        args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.NewObject, layoutProps)];
        layoutProps.ReadDefaults(args);
      }

      layoutProps.Materials.InstantiateVisuMaterials(true);

      this.Properties.AddRange(propsList);

      var story = AECManager.GetStoryFromFoil(document, foil);
      // Captured once here; TransferPoint fetches the story again for every wall it inserts.
      this.storyLevel = story.Level;
      this.storyHeight = story.Height;
      this.cursorType = cursorType;
      this.cursor = new DivideRoomWallCursor(this);

    }

    #endregion Constructor/destructor

    #region Public methods

    protected override Result TransferPoint(Vector3 point)
    {
      // The base class counts the clicks; Result.End marks the second point of a pair.
      var mouseLClickReturnValue = base.TransferPoint(point);

      if (mouseLClickReturnValue == Result.End)  // Second Point
      {
        var story = AECManager.GetStoryFromFoil(this.document, this.foil);

        if (story == null)
        {
          throw new BaseNullReferenceException("No current story available!");
        }

        // With AutoHeight on, the shared wallProps take the current story height before each
        // insertion.
        if (this.wallProps.AutoHeight)
        {
          this.wallProps.Height = story.Height;
        }

        var propList = new BasePropertiesCollList();
        propList.Add(this.wallProps);
        propList.Add(this.layoutProps);

        
        // StartPoint is the first point of the pair and point is the second; both property sets go
        // to the wall in one list.
        var wall = new DivideRoomWall(this.document, story, StartPoint, point, 0, 0, propList);

        document.Insert(wall, this.foil, this.undoText);

        // Copies the end point's values into StartPoint, so a chained wall begins where this one
        // ended.
        StartPoint.CopyValuesFrom(point);
      }

      // TwoPoints resets the count to 0, so each wall needs two fresh clicks. TwoPointsSequenced
      // keeps the count at 1 with the last point as start, so clicks A, B, C give walls A-B and
      // B-C.
      if (this.Count == 2)
      {
        if (this.cursorType == WallTool.CursorType.TwoPoints)
        {
          this.Count = 0;
        }

        if (this.cursorType == WallTool.CursorType.TwoPointsSequenced)
        {
          this.Count = 1;
          this.StartPoint = point;
        }
      }

      // Returned for every point, whether or not a wall was inserted.
      return Result.Handled;
    }

    #endregion Public methods

    #region Public member  properties

    public override CyCore.Collections.BasePropertiesCollList Properties
    {
      get
      {
        // Builds a new two-item list from the current fields on each call.
        return new BasePropertiesCollList() { this.wallProps, this.layoutProps };
      }
    }

    public BaseWallProperties WallProps
    {
      get
      {
        return wallProps;
      }
    }

    public BaseLayoutProperties LayoutProps
    {
      get
      {
        return this.layoutProps;
      }
    }

    public double StoryLevel
    {
      get
      {
        return this.storyLevel;
      }
    }

    public double StoryHeight
    {
      get
      {
        return this.storyHeight;
      }
    }

    #endregion Public member properties
  }
}
