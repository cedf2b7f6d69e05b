using System;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyGUI.Base;

using Brivelin.PlugIns.ConstructionalParts.Wall;
using Brivelin.PlugIns.ConstructionalParts.Wall.FacadeGrid;

using Brivelin.CyMath;
using Brivelin.CyUtil.History;
using Brivelin.CyVisu.Core;
using Brivelin.CyVisu.Shader;

using Brivelin.CyVisu.Converter;
using Brivelin.CyVisu.Configuration;
using Brivelin.CyGUI.Base.Menu;
using Brivelin.CyCore;
using Brivelin.CyPlugIn;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Ceiling;

namespace Brivelin.PlugIns.ConstructionalParts {
  /// <summary>
  /// Plug-in entry class. The host constructs it, calls Initialize once, and reads the four
  /// descriptive properties for its plug-in dialog. All image indices and the image list are
  /// static, so every instance shares one registry of button images.
  /// </summary>
  public class ConstructionalParts : IPlugIn
  {
    // ************************************************
    // ************************************************
    #region Constructor and destructor
    /// <summary>
    /// The constructor loads the tool images of the plug in
    /// </summary>
    public ConstructionalParts()
    {
      // A missing bitmap resource throws, and the catch only shows the message. Every index
      // assigned after the failing Add then keeps its default 0, so the later buttons show the
      // first image instead of their own.
      try
      {
        // The transparent colour must be set before any Add, because each Add passes this same
        // colour as the mask colour for its bitmap.
        toolImageList.TransparentColor = Color.Magenta;
        // The colour depth is set before any image is added, so every image is stored at 32 bits.
        toolImageList.ColorDepth = ColorDepth.Depth32Bit;

        // Load the bitmap images
        toolImageList.Images.Clear();

        // Temporary Images
        // Be carefull: Images are placed in "CyCore.CategoryAndToolsImageList" so that
        // a gap between the images is required.
        // As long as we work with the image list of the core we have to check images in the
        // application images list before adding the plugins image list
        btnBearerCategoryImgIndex = toolImageList.Images.Add((Image) ResourceHelper.LoadBitmap("ConstructionalParts.bmp"),
          toolImageList.TransparentColor);

        // Register an image for each wall type
        btnWallOuterImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallOuter"), toolImageList.TransparentColor);
        // Each index is the position Add returned, so it only stays valid while images are
        // appended in this order and nothing is removed afterwards. Inserting or removing an Add
        // call here shifts only that image's own index, because every index is taken from its own
        // call.
        btnWallCarryingInnerImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallCarryingInner"), toolImageList.TransparentColor);
        btnWallNotCarryingInnerImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallNotCarryingInner"), toolImageList.TransparentColor);
        btnWallLightWeightInnerImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallLightWeight"), toolImageList.TransparentColor);
        btnWallMoveableInnerImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallMoveable"), toolImageList.TransparentColor);
        btnWallDivideRoomImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallDivideRoom"), toolImageList.TransparentColor);
        btnWallFacadeImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWallFacade"), toolImageList.TransparentColor);

        // Register images for the different placement methods
        btnWallHow1ImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("WallHow1.bmp"), toolImageList.TransparentColor);
        // The four placement images WallHow1 to WallHow4 belong to the how-tools registered in
        // Initialize. WallHow2 is also reused for the single strip foundation tool.
        btnWallHow2ImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("WallHow2.bmp"), toolImageList.TransparentColor);
        btnWallHow3ImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("WallHow3.bmp"), toolImageList.TransparentColor);
        btnWallHow4ImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("WallHow4.bmp"), toolImageList.TransparentColor);

        // Register an icon for Support Tools..
        btnSupportEllipticalImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnSupportElliptical"), toolImageList.TransparentColor);
        btnSupportRectImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnSupportRect"), toolImageList.TransparentColor);

        // Temporary Images
        btnCeilingImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnCeiling"), toolImageList.TransparentColor);

        // btnWindowImgIndex is the image of the window category button.
        // btnWindowConstructionImgIndex is the image of its one toggled sub tool.
        btnWindowImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWindow"), toolImageList.TransparentColor);
        btnWindowConstructionImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnWindowConstruction"), toolImageList.TransparentColor);
        // The "DefaultHow" images are shared between element families. The free image serves
        // supports, chimneys, doors, holes, cut-outs and window constructions. The rectangle image
        // serves ceilings, holes and foundations.
        btnDefaultHowFreeImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnDefaultHowFree"), toolImageList.TransparentColor);

        // The same index can be assigned to many ToolsData objects. The host is given
        // toolImageList together with each tool, so the index is always resolved against this
        // list.
        btnDefaultHowRectImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnDefaultHowRect"), toolImageList.TransparentColor);
        btnDefaultHowCircleImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnDefaultHowCircle"), toolImageList.TransparentColor);
        btnDefaultHowPolygonImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnDefaultHowPolygon"), toolImageList.TransparentColor);
        // btnDefaultHowRelativeImgIndex is loaded here but is not assigned to any tool in
        // Initialize.
        btnDefaultHowRelativeImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnDefaultHowRelative"), toolImageList.TransparentColor);

        // Doors, wall holes, ceiling holes and cut-outs each get their own category or tool image.
        // The placement images are shared.
        btnDoorImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnDoor"), toolImageList.TransparentColor);
        btnHoleWallImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnHoleWall"), toolImageList.TransparentColor);
        btnHoleCeilingImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnHoleCeiling"), toolImageList.TransparentColor);
        btnCutOutImgIndex = toolImageList.Images.Add(
          (Image) ResourceHelper.LoadBitmap("btnCutOut"), toolImageList.TransparentColor);

        // Beam -tools icons
        btnChimneyImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnChimney"), toolImageList.TransparentColor);

        // The under-beam image is both the bearer category image and the image of its first sub
        // tool.
        btnBearerUnderImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnBearerUnderBeam"), toolImageList.TransparentColor);
        btnBearerUpstandImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnBearerUpstandBeam"), toolImageList.TransparentColor);

        // Temporary Images
        // Be carefull: Images are placed in "CyCore.CategoryAndToolsImageList" so that
        // a gap between the images is required.
        // As long as we work with the image list of the core we have to check images in the
        // application images list before adding the plugins image list
        btnBearerHow1ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("BearerHow1"), toolImageList.TransparentColor);
        // BearerHow1 and BearerHow2 mirror WallHow1 and WallHow2: sequenced points versus a single
        // pair of points.
        btnBearerHow2ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("BearerHow2"), toolImageList.TransparentColor);

        // Register an eyecatcher for the new menu group entry editing
        btnEditWallImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditWall"), toolImageList.TransparentColor
          );
        // EditWallHow1 to EditWallHow5 are extend, trim, reverse direction, split and intersect,
        // in the order they are registered in Initialize.
        btnEditWallHow1ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditWallHow1"), toolImageList.TransparentColor
          );
        btnEditWallHow2ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditWallHow2"), toolImageList.TransparentColor
          );
        btnEditWallHow3ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditWallHow3"), toolImageList.TransparentColor
          );
        btnEditWallHow4ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditWallHow4"), toolImageList.TransparentColor
          );
        btnEditWallHow5ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditWallHow5"), toolImageList.TransparentColor
          );

        // btnEditBuildingImgIndex is the group image passed with every building modification tool.
        // The How1 to How8 images are the individual buttons.
        btnEditBuildingImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuilding"), toolImageList.TransparentColor
          );
        // The building edit images are in the same order as the handlers in Initialize: expand
        // story, expand building, expand all, rotate all, rotate current, mirror, move, copy.
        btnEditBuildingHow1ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow1"), toolImageList.TransparentColor
          );
        btnEditBuildingHow2ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow2"), toolImageList.TransparentColor
          );
        btnEditBuildingHow3ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow3"), toolImageList.TransparentColor
          );
        btnEditBuildingHow4ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow4"), toolImageList.TransparentColor
          );
        btnEditBuildingHow5ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow5"), toolImageList.TransparentColor
          );
        btnEditBuildingHow6ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow6"), toolImageList.TransparentColor
          );
        btnEditBuildingHow7ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow7"), toolImageList.TransparentColor
          );
        btnEditBuildingHow8ImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnEditBuildingHow8"), toolImageList.TransparentColor
          );
        // Image of the action button that toggles ceiling visibility in the modify toolbar.
        btnCeilingOnOffImgIndex = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("btnCeilingOnOff"), toolImageList.TransparentColor
          );

        // The foundation images use "img" names instead of "btn". The strip foundation image
        // serves both the foundation category and the strip sub tool.
        imgSingleFoundationCategory = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("imgFoundation16"), toolImageList.TransparentColor
          );
        imgStripFoundationCategory = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("imgStripFoundation16"), toolImageList.TransparentColor
          );
        imgBasePlate16 = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("imgBasePlate16"), toolImageList.TransparentColor
          );
        // The three circle images correspond to the radius, diameter and three-point circle tools
        // of the single foundation.
        imgCircleCenterRadius = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("imgCircleCenterRadius"), toolImageList.TransparentColor
          );
        imgCircleTwoPointsDiameter = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("imgCircleTwoPoints"), toolImageList.TransparentColor
          );
        imgCircleThreePoints = toolImageList.Images.Add(
          (Image)ResourceHelper.LoadBitmap("imgCircleThreePoints"), toolImageList.TransparentColor
          );
        
      }
      catch (Exception exp)
      {
        // Construction continues after the message. The plug-in still registers its tools, and
        // images that failed to load fall back to index 0.
        MessageBox.Show(exp.Message);
      }
    }

    #endregion
    //
    #region Plugin Interface
    public void Initialize(IPlugInHost plugInHost)
    {
      // Add a handler to close all plug ins if the application closes.
      // Some plug ins wanne care for closing propriety data sets or release memory.
      plugInHost.ApplicationClosing += new ApplicationClosingEventHandler(PrePlugInOnApplicationClosing);

      // Register our base plug in from above
      CyCore.PlugIn.CategoryToolsData structuralCategory = new CyCore.PlugIn.CategoryToolsData(ResourceHelper.GetGuid("ConstructionalParts"));

      // The category is handed to the host only at the end of Initialize (CategoryAddTools).
      // Everything added to CategoryTools before that call becomes part of the ribbon category.
      structuralCategory.CategoryPlugIn = this;
      // The host resolves every ToolImageIndex of this category against this list, so the category
      // must be given the same list the constructor filled.
      structuralCategory.CategoryAndToolsImageList = toolImageList;
      structuralCategory.CategoryImageIndex = btnBearerCategoryImgIndex;
      structuralCategory.CategoryName = ResourceHelper.GetString("CategoryName");
      // The tool tip reuses the localized category name instead of a separate text.
      structuralCategory.CategoryToolTipText = structuralCategory.CategoryName;
      // The list must exist before the tool groups below call Add on it.
      structuralCategory.CategoryTools = new CyCore.PlugIn.ToolsDataList();

      // Add each tool button to category
      // ************************************************
      // WALLS
      // ************************************************
      //
      // The general wall button
      CyCore.PlugIn.ToolsData wall = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallTool"));
      // The group button is a CategoryTool. It holds the six wall type tools as SubOrHowTools, and
      // each of those in turn holds its placement tools.
      wall.ToolName = ResourceHelper.GetString("WallTool");
      // A CategoryTool only groups sub tools and has no click handler of its own. The handlers sit
      // on the how-tools further down.
      wall.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // The outer wall image doubles as the group image of the wall category.
      wall.ToolImageIndex = btnWallOuterImgIndex;
      wall.ToolTipText = wall.ToolName;
      // The list is created here because the wall type tools are added to it directly below.
      wall.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
      // The group is added to the category before its sub tools are filled in. This works because
      // only the reference is stored, and the tree is read later when the category is registered.
      structuralCategory.CategoryTools.Add(wall);


      // Add each type as a sub menue...
      CyCore.PlugIn.ToolsData wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallOuter"));
      // ToggledTool lets the button stay pressed while the tool it starts is active.
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strWallOuter");
      wallSub.ToolTipText  = wallSub.ToolName;
      // Each wall type tool carries its own image. Its ID is used later by the how-handlers to
      // decide which wall type to create.
      wallSub.ToolImageIndex = btnWallOuterImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.WallOuter);
      // Adding order decides the order of the sub tools in the menu: outer, carrying inner, not
      // carrying inner, light weight, moveable, divide room.
      wall.SubOrHowTools.Add(wallSub);

      // The same local is reused for each sub tool. This is fine because the previous object is
      // already stored in wall.SubOrHowTools.
      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallCarryingInner"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strWallCarryingInner");
      wallSub.ToolTipText  = wallSub.ToolName;
      // The image index must match the wall type, since the shared placement tools below carry no
      // type-specific image.
      wallSub.ToolImageIndex = btnWallCarryingInnerImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.WallInnerCarrying);
      wall.SubOrHowTools.Add(wallSub);

      // Each type is attached with (BaseWall, WallType value). The host can then tell the wall
      // types apart by the integer sub type of one object class.
      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallNotCarryingInner"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strWallNotCarryingInner");
      wallSub.ToolTipText  = wallSub.ToolName;
      wallSub.ToolImageIndex = btnWallNotCarryingInnerImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.WallInnerNotCarrying);
      wall.SubOrHowTools.Add(wallSub);

      // The light weight tool uses the resource key "WallLightWeight". The how-handlers compare
      // against the GUID of exactly this key.
      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallLightWeight"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strWallLightWeight");
      wallSub.ToolTipText  = wallSub.ToolName;
      wallSub.ToolImageIndex = btnWallLightWeightInnerImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.WallInnerLightWeight);
      wall.SubOrHowTools.Add(wallSub);

      // The GUID keys of the wall type tools must match the keys tested in WallHow1_ToolClick to
      // WallHow4_ToolClick. A renamed key here makes that handler fall into AbortAllTools.
      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallMoveable"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strWallMoveable");
      wallSub.ToolTipText  = wallSub.ToolName;
      wallSub.ToolImageIndex = btnWallMoveableInnerImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseWall), (int)WallType.WallInnerMoveable);
      wall.SubOrHowTools.Add(wallSub);

      // The divide room wall is attached to its own class DivideRoomWall, not to BaseWall. Its
      // how-handlers create a DivideRoomWallTool.
      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallDivideRoom"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strWallDivideRoom");
      wallSub.ToolTipText  = wallSub.ToolName;
      // The divide room image is registered for this tool only.
      wallSub.ToolImageIndex = btnWallDivideRoomImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(DivideRoomWall), (int)WallType.DivideRoomWall);
      // This is the last wall type added. The loops below that skip "WallDivideRoom" rely on its
      // ID to exclude it.
      wall.SubOrHowTools.Add(wallSub);

      // Register a \\guid.
      // ...and add it to all sub menues.
      CyCore.PlugIn.ToolsData wallHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallHow1"));
      // One ToolsData instance is shared by all wall type tools. The handler therefore receives
      // the ID of the type tool, not of the placement tool, to know which wall to create.
      wallHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // The label comes from the strongly typed Resources class instead of ResourceHelper, because
      // the text is shared with the bearer and strip foundation tools.
      wallHow1.ToolName = Resources.Strings.strMultiTwoPoints;
      wallHow1.ToolTipText = wallHow1.ToolName;
      wallHow1.ToolImageIndex = btnWallHow1ImgIndex;
      // WallHow1_ToolClick uses TwoPointsSequenced, so consecutive walls chain from the previous
      // end point.
      wallHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(WallHow1_ToolClick);

      // Every wall type gets the same placement tool. No type has its own list yet, so the null
      // check creates one on first use.
      foreach (CyCore.PlugIn.ToolsData sub in wall.SubOrHowTools)
      {
        // The wall type tools above never set SubOrHowTools, so this branch runs for each of them
        // on the first pass.
        if (sub.SubOrHowTools == null)
        {
          sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
        }
        // The same object is added to every sub list. A property change on wallHow1 is therefore
        // visible under every wall type.
        sub.SubOrHowTools.Add(wallHow1);
      }

      // The two-point placement tool (single wall per pair of points) is also shared by all wall
      // types.
      CyCore.PlugIn.ToolsData wallHow2 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallHow2"));
      wallHow2.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallHow2.ToolName = Resources.Strings.strTwoPoints;
      wallHow2.ToolTipText = wallHow2.ToolName;
      wallHow2.ToolImageIndex = btnWallHow2ImgIndex;
      // WallHow2_ToolClick creates the same tools as WallHow1 but with CursorType.TwoPoints.
      wallHow2.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(WallHow2_ToolClick);

      // By now every list exists, so the null check only guards against a change in order.
      foreach (CyCore.PlugIn.ToolsData sub in wall.SubOrHowTools)
      {
        if (sub.SubOrHowTools == null)
        {
          sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
        }
        // Adding order fixes the placement button order: sequenced points first, then two points.
        sub.SubOrHowTools.Add(wallHow2);
      }

      // With counter wall
      CyCore.PlugIn.ToolsData wallHow3 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallHow3"));
      // "With counter wall": the handler passes true as the first of the two trailing WallTool
      // flags.
      wallHow3.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallHow3.ToolName = ResourceHelper.GetString("strWallHow3");
      wallHow3.ToolTipText = wallHow3.ToolName;
      wallHow3.ToolImageIndex = btnWallHow3ImgIndex;
      // WallHow3_ToolClick only covers the BaseWall types and the facade ID. There is no
      // DivideRoom branch, which is why that type is skipped below.
      wallHow3.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(WallHow3_ToolClick);

      // ..for all but not for room wall...
      foreach (CyCore.PlugIn.ToolsData sub in wall.SubOrHowTools)
      {
        // ResourceHelper.GetGuid is called on every pass. Since the ID is compared by value, each
        // call must return the same GUID for the same key.
        if (sub.ToolID != ResourceHelper.GetGuid("WallDivideRoom"))
        {
          if (sub.SubOrHowTools == null)
          {
            sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
          }
          // Divide room walls end up with only the two plain placement tools, all other walls with
          // four.
          sub.SubOrHowTools.Add(wallHow3);
        }
      }

      // On counter wall
      CyCore.PlugIn.ToolsData wallHow4 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WallHow4"));
      // "On counter wall": the handler passes true as the second trailing WallTool flag and uses
      // CursorType.TwoPoints.
      wallHow4.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallHow4.ToolName = ResourceHelper.GetString("strWallHow4");
      wallHow4.ToolTipText = wallHow4.ToolName;
      wallHow4.ToolImageIndex = btnWallHow4ImgIndex;
      // WallHow4_ToolClick has no DivideRoom branch either, so the same exclusion as for WallHow3
      // must hold here.
      wallHow4.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(WallHow4_ToolClick);

      // ..for all walls but not for room wall...
      foreach (CyCore.PlugIn.ToolsData sub in wall.SubOrHowTools)
      {
        // Keeps the divide room wall out of this placement tool for the same reason as above.
        if (sub.ToolID != ResourceHelper.GetGuid("WallDivideRoom"))
        {
          if (sub.SubOrHowTools == null)
          {
            sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
          }
          // Final order for a normal wall type: sequenced, two points, with counter wall, on
          // counter wall.
          sub.SubOrHowTools.Add(wallHow4);
        }
      }




      // Register the property pages objects for wall. Be carefull, not all wall types share the same properties page.
      // Add all property pages available for base wall
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.WallOuter, false));
      // One BaseWallProperties object is registered per (type, sub type) pair. The host can only
      // offer a properties page for a pair registered here.
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.WallInnerCarrying, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.WallInnerNotCarrying, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.WallInnerLightWeight, false));
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseWall), (int)WallType.WallInnerMoveable, false));
      // The divide room entry uses the class DivideRoomWall. Its pages are chosen in
      // BaseLayoutProperties_AddingDialogPages by WallType.
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(DivideRoomWall), (int)WallType.DivideRoomWall, false));


      // Add all property pages for base wall layout...
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.WallOuter, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.WallInnerCarrying, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.WallInnerNotCarrying, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.WallInnerLightWeight, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.WallInnerMoveable, false));
      // The layout page handler compares BaseObjectType with DivideRoomWall, so this registration
      // produces no layout page.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(DivideRoomWall), (int)WallType.DivideRoomWall, false));


      // ************************************************
      // ************************************************



      // ************************************************
      // ************************************************
      // BEARER BASE ELEMENTS
      // ************************************************
      //
      // The general bearer button
      CyCore.PlugIn.ToolsData bearer = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("BearerTool"));
      // The bearer group is built like the wall group but uses BaseBearer and the two bearer
      // WallType values.
      bearer.ToolName = ResourceHelper.GetString("strBearerTool");
      bearer.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // The under-beam image also serves as the group image.
      bearer.ToolImageIndex = btnBearerUnderImgIndex;
      bearer.ToolTipText = bearer.ToolName;
      bearer.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // The bearer group comes second in the category, after the walls.
      structuralCategory.CategoryTools.Add(bearer);

      // Add each type as a sub menue...
      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("BearerUnderBeam"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strBearerUnderBeam");
      wallSub.ToolTipText = wallSub.ToolName;
      wallSub.ToolImageIndex = btnBearerUnderImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseBearer), (int)WallType.BearerUnderBeam);
      bearer.SubOrHowTools.Add(wallSub);

      wallSub = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("BearerUpstandBeam"));
      wallSub.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      wallSub.ToolName = ResourceHelper.GetString("strBearerUpstandBeam");
      wallSub.ToolTipText = wallSub.ToolName;
      wallSub.ToolImageIndex = btnBearerUpstandImgIndex;
      // Standard tool
      wallSub.AttachToBaseObjectType(typeof(BaseBearer), (int)WallType.BearerUpstandBeam);
      // The IDs "BearerUnderBeam" and "BearerUpstandBeam" are tested in BearerHow1_ToolClick and
      // BearerHow2_ToolClick.
      bearer.SubOrHowTools.Add(wallSub);

      // Register a \\guid.
      // ...and add it to all sub menues.
      CyCore.PlugIn.ToolsData bearerHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("BearerHow1"));
      // A single shared placement tool for both bearer types, same pattern as the walls.
      bearerHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      bearerHow1.ToolName = Resources.Strings.strMultiTwoPoints;
      bearerHow1.ToolTipText = bearerHow1.ToolName;
      bearerHow1.ToolImageIndex = btnBearerHow1ImgIndex;
      // BearerHow1_ToolClick uses TwoPointsSequenced, so beams chain from point to point.
      bearerHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(BearerHow1_ToolClick);

      // The bearer type tools have no list yet, so the first loop creates it.
      foreach (CyCore.PlugIn.ToolsData sub in bearer.SubOrHowTools)
      {
        if (sub.SubOrHowTools == null)
        {
          sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
        }
        sub.SubOrHowTools.Add(bearerHow1);
      }

      // Second shared bearer placement tool, for single beams between two points.
      CyCore.PlugIn.ToolsData bearerHow2 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("BearerHow2"));
      bearerHow2.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      bearerHow2.ToolName = Resources.Strings.strTwoPoints;
      bearerHow2.ToolTipText = bearerHow2.ToolName;
      bearerHow2.ToolImageIndex = btnBearerHow2ImgIndex;
      // BearerHow2_ToolClick differs from BearerHow1 only in CursorType.TwoPoints.
      bearerHow2.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(BearerHow2_ToolClick);

      // Both bearer types receive both placement tools. Nothing is excluded here.
      foreach (CyCore.PlugIn.ToolsData sub in bearer.SubOrHowTools)
      {
        if (sub.SubOrHowTools == null)
        {
          sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
        }
        sub.SubOrHowTools.Add(bearerHow2);
      }


      // Register the property pages objects for wall. Be carefull, not all wall types share the same properties page.
      // Add all property pages available for base wall
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseBearer), (int)WallType.BearerUnderBeam, false));
      // Bearers use the wall properties object. Their own page is chosen by the Parent type
      // (BaseBearer) in the dialog handler.
      plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseBearer), (int)WallType.BearerUpstandBeam, false));

      // The layout properties registration for bearers gives them the base layout page, because
      // only DivideRoomWall and FacadeWall are excluded there.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseBearer), (int)WallType.BearerUnderBeam, false));
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseBearer), (int)WallType.BearerUpstandBeam, false));

      // ************************************************
      // ************************************************


      // ************************************************
      // ************************************************
      // CEILING TOOL REGISTRATION
      // ************************************************
      //
      CyCore.PlugIn.ToolsData ceiling = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CeilingMultiTool"));
      // Group and sub tool share one name and one image because there is only one ceiling type.
      ceiling.ToolName = ResourceHelper.GetString("strCeilingToolName");
      ceiling.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // The ceiling image appears on the group, on the sub tool, and nowhere else.
      ceiling.ToolImageIndex = btnCeilingImgIndex;
      ceiling.ToolTipText = ceiling.ToolName;
      // Holds the single ceiling tool below.
      ceiling.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Third group in the category, after walls and bearers.
      structuralCategory.CategoryTools.Add(ceiling);

      // The toggled ceiling tool carries the placement tools. The ID "CeilingTool" is not tested
      // by the ceiling handlers, which ignore the ID.
      CyCore.PlugIn.ToolsData ceilingCurrent = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CeilingTool"));
      ceilingCurrent.ToolName = ResourceHelper.GetString("strCeilingToolName");
      ceilingCurrent.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      ceilingCurrent.ToolImageIndex = btnCeilingImgIndex;
      ceilingCurrent.ToolTipText = ceilingCurrent.ToolName;
      // Ceilings are attached with sub type 0, matching the layout properties registration below.
      ceilingCurrent.AttachToBaseObjectType(typeof(BaseCeiling), 0);
      // The list must exist before the rectangle and polygon tools are added below.
      ceilingCurrent.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Only one ceiling type is added, so the group shows a single sub tool.
      ceiling.SubOrHowTools.Add(ceilingCurrent);


      // Here we register the button how to calculate the rectangle
      // Members
      CyCore.PlugIn.ToolsData ceilingHow = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CeilingHowRect"));
      // The rectangle and polygon placement tools are used only for ceilings, so they are added
      // directly instead of in a loop.
      ceilingHow.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      ceilingHow.ToolName = Resources.Strings.strHowRect;
      ceilingHow.ToolTipText = ceilingHow.ToolName;
      ceilingHow.ToolImageIndex = btnDefaultHowRectImgIndex;
      // Standard tool
      ceilingHow.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(CeilingHowRect_ToolClick);

      // Rectangle comes first in the ceiling placement list.
      ceilingCurrent.SubOrHowTools.Add(ceilingHow);

      // Here we register the button how to calculate the polygon
      // Create and add a sub button

      // Members
      ceilingHow = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CeilingHowPolygon"));
      // The same local is reused for the second placement tool. The rectangle tool is already
      // stored in the list.
      ceilingHow.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      ceilingHow.ToolName = Resources.Strings.strHowPolygon;
      ceilingHow.ToolTipText = ceilingHow.ToolName;
      ceilingHow.ToolImageIndex = btnDefaultHowPolygonImgIndex;
      // Standard tool
      ceilingHow.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(CeilingHowPolygon_ToolClick);

      // Polygon is added second.
      ceilingCurrent.SubOrHowTools.Add(ceilingHow);

      // The ceiling properties object takes no sub type, unlike the layout object in the next
      // registration.
      plugInHost.RegisterBasePropertiesObject(new BaseCeilingProperties(typeof(BaseCeiling), false));

      // Register the proeprties page object for ceilings
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseCeiling), ID.Common, false));

      // If the Plugin supports toolbars we add them now
      // ************************************************
      // TOOLBARS
      // ************************************************

      CyCore.PlugIn.ToolbarToolsData ceilingEdit = new CyCore.PlugIn.ToolbarToolsData(CyCore.ApplicationToolbars.ModifyGroup);
      // ParentPlugIn and the image list must be set so the host can resolve the button image
      // against toolImageList.
      ceilingEdit.ParentPlugIn = this;
      ceilingEdit.ToolbarToolsImageList = toolImageList;
      // The list of buttons as a sub menu
      ceilingEdit.ToolbarTools = new CyCore.PlugIn.ToolsDataList((int)CyCore.ApplicationToolbars.ModifyGroup);
      CyCore.PlugIn.ToolsData ceilingDisplay = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CeilingOnOff"));
      ceilingDisplay.ToolName = ResourceHelper.GetString("strCeilingOnOff");
      // ActionTool fires once per click instead of staying pressed. The handler flips a visibility
      // state on each click.
      ceilingDisplay.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ActionTool;
      ceilingDisplay.ToolImageIndex = btnCeilingOnOffImgIndex;
      // An empty tool tip, since the button already shows its text (ImageAndText).
      ceilingDisplay.ToolTipText = "";
      ceilingDisplay.DisplayStyle = CyCore.PlugIn.ToolsData.ToolStyle.ImageAndText;
      // CeilingOnOff_ToolClick dereferences view without a null test, so the host must pass a view
      // for this toolbar button.
      ceilingDisplay.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(CeilingOnOff_ToolClick);
      ceilingEdit.ToolbarTools.Add(ceilingDisplay);
      // Registers the toolbar. The next call refers to the tool by ID, so the tool must be
      // registered before that call.
      plugInHost.ToolbarAddTools(ceilingEdit);
      // Adds the existing button to the quick access toolbar by ID, so the same handler serves
      // both places.
      plugInHost.QuickAccessToolBarAddExistingTools(ceilingDisplay.ToolID);

      // ************************************************



      // ************************************************
      // ************************************************
      // SUPPORT TOOL REGISTRATION
      // ************************************************
      //
      CyCore.PlugIn.ToolsData supportTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("SupportTools"));
      // The support group holds the elliptical and rectangular types. Both share one free
      // placement tool.
      supportTool.ToolName = ResourceHelper.GetString("strSupportToolName");
      supportTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // The elliptical image doubles as the group image.
      supportTool.ToolImageIndex = btnSupportEllipticalImgIndex;
      supportTool.ToolTipText = supportTool.ToolName;
      // Filled with the two support types directly below.
      supportTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Fourth group in the category.
      structuralCategory.CategoryTools.Add(supportTool);

      // An elliptic support
      CyCore.PlugIn.ToolsData supportCurrent = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("SupportEllipticalTool"));
      // The sub type is the integer value of SupportType. The properties objects below are created
      // with the same two SupportType values.
      supportCurrent.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      supportCurrent.ToolName = ResourceHelper.GetString("strSupportEllipticalToolName");
      supportCurrent.ToolTipText = supportCurrent.ToolName;
      supportCurrent.ToolImageIndex = btnSupportEllipticalImgIndex;
      // SupportHowFree_ToolClick checks for the ID "SupportEllipticalTool" to create the
      // elliptical tool.
      supportCurrent.AttachToBaseObjectType(typeof(BaseSupport), (int)CyAEC.Elements.Support.SupportType.Circular);

      // Elliptical comes first.
      supportTool.SubOrHowTools.Add(supportCurrent);

      // A rect support
      supportCurrent = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("SupportRectTool"));
      // The same local is reused. The elliptical tool is already stored.
      supportCurrent.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      supportCurrent.ToolName = ResourceHelper.GetString("strSupportRectToolName");
      supportCurrent.ToolTipText = supportCurrent.ToolName;
      supportCurrent.ToolImageIndex = btnSupportRectImgIndex;
      // The matching ID "SupportRectTool" selects the rectangular one-point tool in the handler.
      supportCurrent.AttachToBaseObjectType(typeof(BaseSupport), (int)CyAEC.Elements.Support.SupportType.Rectangular);

      // Rectangular comes second.
      supportTool.SubOrHowTools.Add(supportCurrent);

      // The plugin provides a dialog page containing the data of the placed support
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Support.BaseSupportProperties(CyAEC.Elements.Support.SupportType.Circular));
      // A rectangular support gets the rect images; every other type gets the ellipse images.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Support.BaseSupportProperties(CyAEC.Elements.Support.SupportType.Rectangular));

      // Register the method "how to place" the support
      CyCore.PlugIn.ToolsData supportHow = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("SupportHowFree"));
      // One free placement tool shared by both support types.
      supportHow.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      supportHow.ToolName = ResourceHelper.GetString("strSupportHowFree");
      supportHow.ToolTipText = supportHow.ToolName;
      // Uses the shared free placement image.
      supportHow.ToolImageIndex = btnDefaultHowFreeImgIndex;

      // Standard tool
      supportHow.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(SupportHowFree_ToolClick);

      // Add the tool to each support tool
      foreach (CyCore.PlugIn.ToolsData sub in supportTool.SubOrHowTools)
      {
        // The support type tools have no list yet, so one is created here.
        if (sub.SubOrHowTools == null)
        {
          sub.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
        }
        // Both support types get the same placement tool object.
        sub.SubOrHowTools.Add(supportHow);
      }

      // The chimney is added directly to the category as a toggled tool, not as a CategoryTool
      // group with types.
      CyCore.PlugIn.ToolsData supportAndHoleTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("ChimneyTool"));
      // The same resource key is used for the GUID and for the display name.
      supportAndHoleTool.ToolName = ResourceHelper.GetString("ChimneyTool");
      // ToggledTool instead of CategoryTool, since there is only one chimney type.
      supportAndHoleTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      supportAndHoleTool.ToolImageIndex = btnChimneyImgIndex;
      supportAndHoleTool.ToolTipText = supportAndHoleTool.ToolName;
      // Chimneys are attached with sub type 0.
      supportAndHoleTool.AttachToBaseObjectType(typeof(BaseChimney), 0);
      // Holds the single free placement tool.
      supportAndHoleTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Fifth entry in the category.
      structuralCategory.CategoryTools.Add(supportAndHoleTool);

      // Chimney
      CyCore.PlugIn.ToolsData supportAndHoleCurrent = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("Chimney1"));
      // Free placement of a chimney. The handler expects the ID "ChimneyTool" of the parent tool.
      supportAndHoleCurrent.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Reuses the shared free placement label.
      supportAndHoleCurrent.ToolName = ResourceHelper.GetString("strHowPlaceFree");
      supportAndHoleCurrent.ToolTipText = supportAndHoleCurrent.ToolName;
      // Uses the shared free placement image.
      supportAndHoleCurrent.ToolImageIndex = btnDefaultHowFreeImgIndex;
      // Standard tool
      supportAndHoleCurrent.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(ChimneyHowRect_ToolClick);

      // The only placement tool for chimneys.
      supportAndHoleTool.SubOrHowTools.Add(supportAndHoleCurrent);

      // The chimney properties object takes only a flag, since there is no sub type.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Chimney.BaseChimneyProperties(false));

      // ************************************************
      // ************************************************
      // WINDOW TOOL REGISTRATION
      // ************************************************
      //
      CyCore.PlugIn.ToolsData windowTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WindowTool"));
      // The window group is sized for 2 entries, but only the window construction tool is added to
      // it.
      windowTool.ToolName = ResourceHelper.GetString("strWindowToolName");
      // Grouping button for window tools.
      windowTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // Category image of the window group.
      windowTool.ToolImageIndex = btnWindowImgIndex;
      windowTool.ToolTipText = windowTool.ToolName;
      // The number passed is only an initial capacity, since Add below places one entry.
      windowTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList(2);
      // Register the window tool
      structuralCategory.CategoryTools.Add(windowTool);

      // The window construction is attached to BaseWindowConstruction with sub type 0. Its
      // properties pages are registered below for the same pair.
      CyCore.PlugIn.ToolsData windowToolConstruction = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WindowToolConstruction"));
      windowToolConstruction.ToolName = ResourceHelper.GetString("strWindowConstructionToolName");
      windowToolConstruction.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      windowToolConstruction.ToolTipText = windowToolConstruction.ToolName;
      // Window construction button image.
      windowToolConstruction.ToolImageIndex = btnWindowConstructionImgIndex;
      // The type attachment ties the tool to BaseWindowConstruction with sub type 0.
      windowToolConstruction.AttachToBaseObjectType(typeof(BaseWindowConstruction), 0);
      // One entry expected: the free placement tool.
      windowToolConstruction.SubOrHowTools = new CyCore.PlugIn.ToolsDataList(1);
      // Only sub tool of the window group.
      windowTool.SubOrHowTools.Add(windowToolConstruction);

      // Free placement for the window construction. The handler creates the tool only for the ID
      // "WindowToolConstruction".
      CyCore.PlugIn.ToolsData windowCurrent = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("WindowHowConstructionFree"));
      windowCurrent.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      windowCurrent.ToolName = ResourceHelper.GetString("strWindowHowFree");
      windowCurrent.ToolTipText = windowCurrent.ToolName;
      // Uses the shared free placement image.
      windowCurrent.ToolImageIndex = btnDefaultHowFreeImgIndex;
      // The handler is attached with += instead of = as elsewhere. On a freshly created object
      // this gives the same single handler.
      windowCurrent.ToolClickHandler += new CyCore.PlugIn.ToolClickEventHandler(WindowConstructionHowFree_ToolClick);

      // Only placement tool for window constructions.
      windowToolConstruction.SubOrHowTools.Add(windowCurrent);

      // The plugin provides a dialog page containing general window data
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.OpeningConstruction.WindowConstructionProperties());
      // Window constructions receive the general opening page through BaseOpeningProperties with
      // sub type 0.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseOpeningProperties(typeof(BaseWindowConstruction), 0));

      // The property page for the window representation (2D)
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.WindowRepresentationProperties(typeof(CyAEC.Elements.BaseWindowConstruction), 0));

      // The plugin provides a dialog page containing the sill text data of the placed window
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.SillProperties(typeof(CyAEC.Elements.BaseWindowConstruction), 0));


      // The plugin provides a dialog page containing general window data
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseWindowProperties());
      // Plain windows (BaseWindow) get the same set of opening, representation and sill pages as
      // window constructions, but have no tool button here. They are placed through paste or the
      // file-based placement tool.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseOpeningProperties(typeof(CyAEC.Elements.BaseWindow), 0));

      // The property page for the window representation (2D)
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.WindowRepresentationProperties(typeof(CyAEC.Elements.BaseWindow), 0));

      // The plugin provides a dialog page containing the sill text data of the placed window
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.SillProperties(typeof(CyAEC.Elements.BaseWindow), 0));
      // ************************************************
      // DOOR TOOL REGISTRATION
      // ************************************************
      //
      CyCore.PlugIn.ToolsData doorTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("DoorTool"));
      // The door group contains one default door tool.
      doorTool.ToolName = ResourceHelper.GetString("strDoorToolName");
      doorTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // Door image on the group.
      doorTool.ToolImageIndex = btnDoorImgIndex;
      doorTool.ToolTipText = doorTool.ToolName;
      // Holds the default door tool.
      doorTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
      // Register the default tool
      structuralCategory.CategoryTools.Add(doorTool);

      // The standard door has to be directly addable, not part of a tool list
      CyCore.PlugIn.ToolsData doorToolDefault = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("DoorToolDefault"));
      // The group and the default tool share name and image.
      doorToolDefault.ToolName = ResourceHelper.GetString("strDoorToolName");
      doorToolDefault.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Door image on the default tool.
      doorToolDefault.ToolImageIndex = btnDoorImgIndex;
      doorToolDefault.ToolTipText = doorToolDefault.ToolName;
      // Doors are attached to BaseDoor with sub type 0, matching
      // BaseOpeningProperties(typeof(BaseDoor), 0).
      doorToolDefault.AttachToBaseObjectType(typeof(BaseDoor), 0);
      // Holds the free placement tool.
      doorToolDefault.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Only sub tool of the door group.
      doorTool.SubOrHowTools.Add(doorToolDefault);

      // DefaultDoor_ToolClick acts only for the ID "DoorToolDefault", which is the ID of the
      // parent tool.
      CyCore.PlugIn.ToolsData doorPlace = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("DoorHowFree"));
      doorPlace.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      doorPlace.ToolName = ResourceHelper.GetString("strHowPlaceFree");
      doorPlace.ToolTipText = doorPlace.ToolName;
      // Uses the shared free placement image.
      doorPlace.ToolImageIndex = btnDefaultHowFreeImgIndex;
      // Starts the door tool with no predefined door file.
      doorPlace.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(DefaultDoor_ToolClick);

      // Only placement tool for doors.
      doorToolDefault.SubOrHowTools.Add(doorPlace);

      // The plugin provides a dialog page containing general door data
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseDoorProperties());
      // The general opening page for doors. The door page itself comes from BaseDoorProperties.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseOpeningProperties(typeof(BaseDoor), 0));

      // The property page for the door representation (2D)
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.DoorRepresentationProperties());

      // ************************************************
      // HOLE TOOL REGISTRATION
      // ************************************************
      //
      CyCore.PlugIn.ToolsData holeTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleTools"));
      // The hole group holds a wall hole, a ceiling hole and the cut-out tool.
      holeTool.ToolName = ResourceHelper.GetString("strHoleToolName");
      holeTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // The wall hole image doubles as the group image.
      holeTool.ToolImageIndex = btnHoleWallImgIndex;
      holeTool.ToolTipText = holeTool.ToolName;
      // Filled below with wall hole, ceiling hole and cut-out.
      holeTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
      // Register the default tool
      structuralCategory.CategoryTools.Add(holeTool);

      // The standard hole into a wall
      CyCore.PlugIn.ToolsData holeToolDefault = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleWallTool"));
      // The hole wall tool has no list yet. It receives the four placement tools in the loop
      // below.
      holeToolDefault.ToolName = ResourceHelper.GetString("strHoleWallToolName");
      holeToolDefault.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Wall hole image.
      holeToolDefault.ToolImageIndex = btnHoleWallImgIndex;
      holeToolDefault.ToolTipText = holeToolDefault.ToolName;
      // Wall holes use sub type 0. The properties registrations below pair sub type 0 with
      // HoleType.HoleWall.
      holeToolDefault.AttachToBaseObjectType(typeof(BaseHole), 0);

      // First hole type.
      holeTool.SubOrHowTools.Add(holeToolDefault);

      // The standard hole into a ceiling
      CyCore.PlugIn.ToolsData holeToolCeiling = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleCeilingTool"));
      // The hole ceiling tool also gets its list in the loop below.
      holeToolCeiling.ToolName = ResourceHelper.GetString("strHoleCeilingToolName");
      holeToolCeiling.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Ceiling hole image.
      holeToolCeiling.ToolImageIndex = btnHoleCeilingImgIndex;
      holeToolCeiling.ToolTipText = holeToolCeiling.ToolName;
      // Ceiling holes use sub type 1, which the properties registrations pair with
      // HoleType.HoleCeiling.
      holeToolCeiling.AttachToBaseObjectType(typeof(BaseHole), 1);

      // Second hole type.
      holeTool.SubOrHowTools.Add(holeToolCeiling);


      // Holes can be placed free or as rectangle, circle and polygon
      CyCore.PlugIn.ToolsData holeHowFree = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleHowFree"));
      // The four hole placement tools are created first and only added in the loop. The cut-out is
      // added to the group after the loop, so it does not receive them.
      holeHowFree.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      holeHowFree.ToolName = ResourceHelper.GetString("strHoleHowFree");
      holeHowFree.ToolTipText = holeHowFree.ToolName;
      // Uses the shared free placement image.
      holeHowFree.ToolImageIndex = btnDefaultHowFreeImgIndex;
      // Each hole handler creates the wall variant for the ID "HoleWallTool" or Guid.Empty, and
      // the ceiling variant for "HoleCeilingTool".
      holeHowFree.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(HoleHowFree_ToolClick);

      CyCore.PlugIn.ToolsData holeHowRect = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleHowRect"));
      // Rectangle placement for holes.
      holeHowRect.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      holeHowRect.ToolName = ResourceHelper.GetString("strHoleHowRect");
      holeHowRect.ToolTipText = holeHowRect.ToolName;
      // Uses the shared rectangle image.
      holeHowRect.ToolImageIndex = btnDefaultHowRectImgIndex;
      // HoleHowRect passes HoleType to the same rectangle tool class for both hole kinds.
      holeHowRect.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(HoleHowRect_ToolClick);

      CyCore.PlugIn.ToolsData holeHowCircle = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleHowCircle"));
      // Circle placement for holes.
      holeHowCircle.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      holeHowCircle.ToolName = ResourceHelper.GetString("strHoleHowCircle");
      holeHowCircle.ToolTipText = holeHowCircle.ToolName;
      // Uses the shared circle image.
      holeHowCircle.ToolImageIndex = btnDefaultHowCircleImgIndex;
      // HoleHowCircle uses one circle tool class for both hole kinds, with HoleType as argument.
      holeHowCircle.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(HoleHowCircle_ToolClick);

      CyCore.PlugIn.ToolsData holeHowPolygon = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("HoleHowPolygon"));
      // Polygon placement for holes.
      holeHowPolygon.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      holeHowPolygon.ToolName = ResourceHelper.GetString("strHoleHowPolygon");
      holeHowPolygon.ToolTipText = holeHowPolygon.ToolName;
      // Uses the shared polygon image.
      holeHowPolygon.ToolImageIndex = btnDefaultHowPolygonImgIndex;
      // HoleHowPolygon uses one polygon tool class for both hole kinds, with HoleType as argument.
      holeHowPolygon.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(HoleHowPolygon_ToolClick);

      // The cut-out is created with its own single placement list, so the hole loop below must not
      // include it.
      CyCore.PlugIn.ToolsData cutOutToolDefault = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CutOutTool"));
      cutOutToolDefault.ToolName = ResourceHelper.GetString("strCutOutToolName");
      cutOutToolDefault.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Cut-out image.
      cutOutToolDefault.ToolImageIndex = btnCutOutImgIndex;
      cutOutToolDefault.ToolTipText = cutOutToolDefault.ToolName;
      // Cut-outs are attached to BaseCutOut with sub type 0.
      cutOutToolDefault.AttachToBaseObjectType(typeof(BaseCutOut), 0);
      // Holds the single free placement tool.
      cutOutToolDefault.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // CutOutHowFree_ToolClick accepts only the ID "CutOutTool".
      CyCore.PlugIn.ToolsData cutOutPlace = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("CutOutHowFree"));
      cutOutPlace.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      cutOutPlace.ToolName = ResourceHelper.GetString("strHowPlaceFree");
      cutOutPlace.ToolTipText = cutOutPlace.ToolName;
      // Uses the shared free placement image.
      cutOutPlace.ToolImageIndex = btnDefaultHowFreeImgIndex;
      // Starts the cut-out tool.
      cutOutPlace.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(CutOutHowFree_ToolClick);
      // Only placement tool for cut-outs.
      cutOutToolDefault.SubOrHowTools.Add(cutOutPlace);

      // Add the placement tools to each hole tool...
      foreach (CyCore.PlugIn.ToolsData holeTypeTool in holeTool.SubOrHowTools)
      {
        // Both hole type tools have no list yet at this point.
        if (holeTypeTool.SubOrHowTools == null)
        {
          holeTypeTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
        }
        // The order of these Add calls is the order of the placement buttons: free, rectangle,
        // circle, polygon.
        holeTypeTool.SubOrHowTools.Add(holeHowFree);
        holeTypeTool.SubOrHowTools.Add(holeHowRect);
        holeTypeTool.SubOrHowTools.Add(holeHowCircle);
        holeTypeTool.SubOrHowTools.Add(holeHowPolygon);
      }
      // Added after the loop on purpose. Adding it before would give the cut-out the four hole
      // placement tools too, since it would be part of holeTool.SubOrHowTools.
      holeTool.SubOrHowTools.Add(cutOutToolDefault);

      // Three properties objects per hole kind: hole data, general opening, and representation.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseHoleProperties(CyAEC.Elements.Openings.HoleType.HoleWall));
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseOpeningProperties(typeof(BaseHole), 0));
      // Representation page for wall holes.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.HoleRepresentationProperties(CyAEC.Elements.Openings.HoleType.HoleWall));

      // The ceiling hole registrations repeat the set with HoleCeiling and sub type 1.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseHoleProperties(CyAEC.Elements.Openings.HoleType.HoleCeiling));
      // Sub type 1 matches the ceiling hole tool attachment.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseOpeningProperties(typeof(BaseHole), 1));
      // Representation page for ceiling holes.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.HoleRepresentationProperties(CyAEC.Elements.Openings.HoleType.HoleCeiling));

      // Cut-outs have their own data and representation objects without a sub type.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.BaseCutOutProperties());
      // Representation page for cut-outs.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Openings.CutOutRepresentationProperties());

      // ************************************************
      // FOUNDATION and FLOOR TOOL REGISTRATION
      // ************************************************
      //
      CyCore.PlugIn.ToolsData floorAndFoundationTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationMultiTool"));
      // The foundation group holds three toggled types (single, base plate, strip). Each type has
      // its own placement list.
      floorAndFoundationTool.ToolName = Resources.Strings.strFoundationToolName;
      floorAndFoundationTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.CategoryTool;
      // The strip foundation image doubles as the group image.
      floorAndFoundationTool.ToolImageIndex = imgStripFoundationCategory;
      floorAndFoundationTool.ToolTipText = floorAndFoundationTool.ToolName;
      // Filled below with the three foundation types.
      floorAndFoundationTool.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();
      // Register the default tool
      structuralCategory.CategoryTools.Add(floorAndFoundationTool);

      // Sigle spread foundation
      CyCore.PlugIn.ToolsData floorAndFoundation = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolData"));
      // The single foundation has no AttachToBaseObjectType call. Its handlers choose
      // FoundationType.Flat themselves.
      floorAndFoundation.ToolName = Resources.Strings.strSingeFoundation;
      floorAndFoundation.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Single foundation image.
      floorAndFoundation.ToolImageIndex = imgSingleFoundationCategory;
      floorAndFoundation.ToolTipText = floorAndFoundation.ToolName;
      // Holds the five placement tools below.
      floorAndFoundation.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // First foundation type.
      floorAndFoundationTool.SubOrHowTools.Add(floorAndFoundation);

      // Rectangular
      CyCore.PlugIn.ToolsData foundationCurrentRect = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolRect"));
      // Rectangle placement for a flat single foundation.
      foundationCurrentRect.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentRect.ToolName = Resources.Strings.strHowRect;
      foundationCurrentRect.ToolTipText = foundationCurrentRect.ToolName;
      // Uses the shared rectangle image.
      foundationCurrentRect.ToolImageIndex = btnDefaultHowRectImgIndex;
      // The handler is assigned through a method group conversion instead of an explicit delegate
      // constructor; the effect is the same.
      foundationCurrentRect.ToolClickHandler = FoundationHowRect_ToolClick;

      // Rectangle is the first placement tool of the single foundation.
      floorAndFoundation.SubOrHowTools.Add(foundationCurrentRect);

      // Polygonal
      CyCore.PlugIn.ToolsData foundationCurrentPoly = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolPoly"));
      // Polygon placement for a flat single foundation.
      foundationCurrentPoly.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentPoly.ToolName = Resources.Strings.strHowPolygon;
      foundationCurrentPoly.ToolTipText = foundationCurrentPoly.ToolName;
      // Uses the shared polygon image.
      foundationCurrentPoly.ToolImageIndex = btnDefaultHowPolygonImgIndex;
      // Creates a FoundationToolPolygon with FoundationType.Flat.
      foundationCurrentPoly.ToolClickHandler = FoundationHowPolygon_ToolClick;

      // Second placement tool.
      floorAndFoundation.SubOrHowTools.Add(foundationCurrentPoly);

      // Circle two points radius
      CyCore.PlugIn.ToolsData foundationCurrentConus = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationCircleTwoPointsRadius"));
      // Circle from centre and radius: 2 points, TwoPointsRadius, not multi cycle.
      foundationCurrentConus.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentConus.ToolName = Resources.Strings.CircleTwoPointsRadius;
      foundationCurrentConus.ToolTipText = foundationCurrentConus.ToolName;
      // Centre-radius circle image.
      foundationCurrentConus.ToolImageIndex = imgCircleCenterRadius;
      // The handler for this button is FoundationHowCircleRadius_ToolClick.
      foundationCurrentConus.ToolClickHandler = FoundationHowCircleRadius_ToolClick;

      // Third placement tool.
      floorAndFoundation.SubOrHowTools.Add(foundationCurrentConus);

      // Circle two points diameter
      foundationCurrentConus = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationCircleTwoPointsDiameter"));
      // Circle from two points on its diameter.
      foundationCurrentConus.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentConus.ToolName = Resources.Strings.CircleTwoPointsDiameter;
      foundationCurrentConus.ToolTipText = foundationCurrentConus.ToolName;
      // Two-point diameter circle image.
      foundationCurrentConus.ToolImageIndex = imgCircleTwoPointsDiameter;
      // FoundationHowConusD_ToolClick uses CircleType.TwoPoints with 2 points.
      foundationCurrentConus.ToolClickHandler = FoundationHowConusD_ToolClick;

      // Fourth placement tool.
      floorAndFoundation.SubOrHowTools.Add(foundationCurrentConus);

      // Circle three points
      foundationCurrentConus = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationCircleThreePoints"));
      // Circle through three points.
      foundationCurrentConus.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentConus.ToolName = Resources.Strings.CircleThreePoints;
      foundationCurrentConus.ToolTipText = foundationCurrentConus.ToolName;
      // Three-point circle image.
      foundationCurrentConus.ToolImageIndex = imgCircleThreePoints;
      // FoundationHowConusC_ToolClick is the only foundation handler that also refuses a section
      // view itself, returning early when ViewMan is ViewManSection.
      foundationCurrentConus.ToolClickHandler = FoundationHowConusC_ToolClick;

      // Fifth and last placement tool of the single foundation.
      floorAndFoundation.SubOrHowTools.Add(foundationCurrentConus);

      // Base plates in both directions and simple rectangles.
      CyCore.PlugIn.ToolsData basePlate = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolDataPlate"));
      // Base plates reuse the rectangle and polygon foundation tools with FoundationType.Plate
      // instead of Flat.
      basePlate.ToolName = Resources.Strings.strBasePlate;
      basePlate.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Base plate image.
      basePlate.ToolImageIndex = imgBasePlate16;
      basePlate.ToolTipText = basePlate.ToolName;
      // Holds the rectangle and polygon tools below.
      basePlate.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Second foundation type.
      floorAndFoundationTool.SubOrHowTools.Add(basePlate);

      // The locals from the single foundation are reused. Those tools are already stored in their
      // list.
      foundationCurrentRect = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolPlateRect"));
      // Rectangle placement for a base plate.
      foundationCurrentRect.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentRect.ToolName = Resources.Strings.strHowRect;
      foundationCurrentRect.ToolTipText = foundationCurrentRect.ToolName;
      // Uses the shared rectangle image.
      foundationCurrentRect.ToolImageIndex = btnDefaultHowRectImgIndex;
      // FoundationPlateRect_ToolClick passes FoundationType.Plate.
      foundationCurrentRect.ToolClickHandler = FoundationPlateRect_ToolClick;

      // First placement tool of the base plate.
      basePlate.SubOrHowTools.Add(foundationCurrentRect);

      // Polygonal
      foundationCurrentPoly = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolPlatePoly"));
      // Polygon placement for a base plate.
      foundationCurrentPoly.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      foundationCurrentPoly.ToolName = Resources.Strings.strHowPolygon;
      foundationCurrentPoly.ToolTipText = foundationCurrentPoly.ToolName;
      // Uses the shared polygon image.
      foundationCurrentPoly.ToolImageIndex = btnDefaultHowPolygonImgIndex;
      // FoundationPlatePoly_ToolClick passes FoundationType.Plate.
      foundationCurrentPoly.ToolClickHandler = FoundationPlatePoly_ToolClick;

      // Second placement tool of the base plate.
      basePlate.SubOrHowTools.Add(foundationCurrentPoly);

      // Strip foundations
      CyCore.PlugIn.ToolsData stripFoundation = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolDataStrip"));
      // Strip foundations are drawn like walls, with the wall cursor types.
      stripFoundation.ToolName = Resources.Strings.strStripFoundations;
      stripFoundation.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Same image as the group.
      stripFoundation.ToolImageIndex = imgStripFoundationCategory;
      stripFoundation.ToolTipText = stripFoundation.ToolName;
      // Holds the two strip placement tools.
      stripFoundation.SubOrHowTools = new CyCore.PlugIn.ToolsDataList();

      // Third foundation type.
      floorAndFoundationTool.SubOrHowTools.Add(stripFoundation);

      // Single stripes
      CyCore.PlugIn.ToolsData oneLineTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolSingleStrip"));
      // A single strip between two points.
      oneLineTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      oneLineTool.ToolName = Resources.Strings.strTwoPoints;
      oneLineTool.ToolTipText = oneLineTool.ToolName;
      // Reuses the wall two-point image.
      oneLineTool.ToolImageIndex = btnWallHow2ImgIndex;
      // Standard tool
      oneLineTool.ToolClickHandler = StripFoundationTwoPoint_ToolClick;

      // First strip placement tool.
      stripFoundation.SubOrHowTools.Add(oneLineTool);

      CyCore.PlugIn.ToolsData polylineTool = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("FoundationToolStripPoly"));
      // Strips chained point to point.
      polylineTool.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      polylineTool.ToolName = Resources.Strings.strMultiTwoPoints;
      polylineTool.ToolTipText = polylineTool.ToolName;
      // The polyline strip tool shows the polygon image.
      polylineTool.ToolImageIndex = btnDefaultHowPolygonImgIndex;
      // Standard tool
      polylineTool.ToolClickHandler = StripFoundationPoly_ToolClick;

      // Second strip placement tool.
      stripFoundation.SubOrHowTools.Add(polylineTool);

      // The plugin provides a dialog page containing general edge data
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Foundation.BaseFoundationProperties(CyAEC.Elements.Foundation.FoundationType.Flat, false));
      // Flat and plate foundations each get their own properties object. The page text is taken
      // from GetTypeName of the object.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Foundation.BaseFoundationProperties(CyAEC.Elements.Foundation.FoundationType.Plate, false));
      // Foundation layout is registered for sub type 0 only.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseFoundation), ID.Common, false));

      // The plugin provides a dialog page containing general edge data
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Foundation.BaseStripFoundationProperties(typeof(BaseStripFoundation), 10, false));
      // Layout page for strip foundations, with the same sub type 10.
      plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseStripFoundation), 10, false));

      // ************************************************
      // MODIFICATION BUTOTNS
      // To modify the drawing, it is convinient to find it dependent on target objects.
      // This group hast to be permanent. It is placed in the application group tab
      // ************************************************
      CyCore.PlugIn.ToolsData EditWallHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditWallHow1"));
      // The modification tools are not part of the category. Each one is added to the Home ribbon
      // tab through ModificationToolbarAddTool.
      EditWallHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // The localized text is a format string whose {0} receives the shortcut label, so "<v>" must
      // match the key registered below.
      EditWallHow1.ToolName = string.Format(ResourceHelper.GetString("strEditWallHowExtend"), @"<v>");
      // Tool tip repeats the name with the shortcut label.
      EditWallHow1.ToolTipText = EditWallHow1.ToolName;
      // Extend wall image.
      EditWallHow1.ToolImageIndex = btnEditWallHow1ImgIndex;
      // ExtendWall_ToolClick is the only wall edit handler that passes an extra flag (true) to its
      // tool.
      EditWallHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(ExtendWall_ToolClick);

      // Add drop key to menu
      ViewMapGeo.RegisteredShortcuts.Add(Keys.V, EditWallHow1);

      // All five wall edit tools use the same group name and the outer wall image, so the host
      // shows them together in the Modify group.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        btnWallOuterImgIndex, toolImageList, EditWallHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Modify.ToString());

      // Trim
      CyCore.PlugIn.ToolsData EditWallHow2 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditWallHow2"));
      // Trim tool.
      EditWallHow2.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      // Here the label placeholder receives "<b>", matching Keys.B below.
      EditWallHow2.ToolName = string.Format(ResourceHelper.GetString("strEditWallHowTrim"), @"<b>");
      // Tool tip repeats the name with the shortcut label.
      EditWallHow2.ToolTipText = EditWallHow2.ToolName;
      // Trim wall image.
      EditWallHow2.ToolImageIndex = btnEditWallHow2ImgIndex;
      // Starts the trim wall tool.
      EditWallHow2.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(TrimWall_ToolClick);

      // Add drop key to menu
      ViewMapGeo.RegisteredShortcuts.Add(Keys.B, EditWallHow2);

      // Second entry in the wall edit group.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        btnWallOuterImgIndex, toolImageList, EditWallHow2,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Modify.ToString());

      // Reverse direction
      CyCore.PlugIn.ToolsData EditWallHow3 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditWallHow3"));
      // Reverse direction has no keyboard shortcut.
      EditWallHow3.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditWallHow3.ToolName = ResourceHelper.GetString("strEditWallHowDirection");
      // Tool tip repeats the name.
      EditWallHow3.ToolTipText = EditWallHow3.ToolName;
      // Reverse direction image.
      EditWallHow3.ToolImageIndex = btnEditWallHow3ImgIndex;
      // Starts the direction wall tool.
      EditWallHow3.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(DirectionWall_ToolClick);

      // Third entry in the wall edit group.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        btnWallOuterImgIndex, toolImageList, EditWallHow3,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Modify.ToString());

      // Split
      CyCore.PlugIn.ToolsData EditWallHow4 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditWallHow4"));
      // Split has no keyboard shortcut.
      EditWallHow4.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditWallHow4.ToolName = ResourceHelper.GetString("strEditWallHowSplit");
      // Tool tip repeats the name.
      EditWallHow4.ToolTipText = EditWallHow4.ToolName;
      // Split image.
      EditWallHow4.ToolImageIndex = btnEditWallHow4ImgIndex;
      // Starts the split wall tool.
      EditWallHow4.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(SplitWall_ToolClick);

      // Fourth entry in the wall edit group.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        btnWallOuterImgIndex, toolImageList, EditWallHow4,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Modify.ToString());

      // Intersect
      CyCore.PlugIn.ToolsData EditWallHow5 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditWallHow5"));
      // Intersect has no keyboard shortcut.
      EditWallHow5.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditWallHow5.ToolName = ResourceHelper.GetString("strEditWallHowIntersect");
      // Tool tip repeats the name.
      EditWallHow5.ToolTipText = EditWallHow5.ToolName;
      // Intersect image.
      EditWallHow5.ToolImageIndex = btnEditWallHow5ImgIndex;
      // Starts the intersect wall tool.
      EditWallHow5.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(IntersectWall_ToolClick);

      // Last entry in the wall edit group.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditWallToolName"),
        btnWallOuterImgIndex, toolImageList, EditWallHow5,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Modify.ToString());

      // ************
      // MODIFYING BUILDINGs
      CyCore.PlugIn.ToolsData EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow1"));
      // Building edit tools go to EditRibbonGroups.Off instead of Modify.
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow1");
      // Tool tip repeats the name.
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the first building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow1ImgIndex;
      // Expand_ToolClick expands to the current story (ChooseType.CurrentStory).
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(Expand_ToolClick);

      // Every building edit tool shares this group name and group image.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..expand current building..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow2"));
      // Second building edit tool, expanding the current building.
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow2");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the second building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow2ImgIndex;
      // ChooseType.CurrentBuilding.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(ExpandAll_ToolClick);

      // Handed to the host before the local is overwritten again.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..expand all buildings..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow3"));
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow3");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the third building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow3ImgIndex;
      // ChooseType.AllBuildings.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(ExpandAllBuildings_ToolClick);

      // Registered before the next reuse of the local.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..rotate all..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow4"));
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow4");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the fourth building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow4ImgIndex;
      // Rotate_ToolClick passes false as the last flag; RotateCurrent passes true.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(Rotate_ToolClick);

      // Registered before the next reuse of the local.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..rotate current building..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow5"));
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow5");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the fifth building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow5ImgIndex;
      // The same tool class as Rotate with the last flag set to true.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(RotateCurrent_ToolClick);

      // Registered before the next reuse of the local.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..mirror all..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow6"));
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow6");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the sixth building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow6ImgIndex;
      // MirrorAll passes false as the last flag.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(MirrorAll_ToolClick);

      // Registered before the next reuse of the local.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..Move current..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow7"));
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow7");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the seventh building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow7ImgIndex;
      // MoveBuildings passes true as the last flag.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(MoveBuildings_ToolClick);

      // Registered before the next reuse of the local.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());

      // ..copy..
      EditBuildingHow1 = new CyCore.PlugIn.ToolsData(ResourceHelper.GetGuid("EditBuildingHow8"));
      EditBuildingHow1.ToolType = CyCore.PlugIn.ToolsData.TypeOfTool.ToggledTool;
      EditBuildingHow1.ToolName = ResourceHelper.GetString("strEditBuildingHow8");
      EditBuildingHow1.ToolTipText = EditBuildingHow1.ToolName;
      // Image for the eighth building edit tool.
      EditBuildingHow1.ToolImageIndex = btnEditBuildingHow8ImgIndex;
      // CopyBuildings passes false as the last flag.
      EditBuildingHow1.ToolClickHandler = new CyCore.PlugIn.ToolClickEventHandler(CopyBuildings_ToolClick);

      // Last building edit tool.
      plugInHost.ModificationToolbarAddTool(
        ResourceHelper.GetString("strEditBuildingToolName"),
        btnEditBuildingImgIndex, toolImageList, EditBuildingHow1,
        Brivelin.CyCore.ApplicationRibbonTabs.Home,
        Brivelin.CyCore.EditRibbonGroups.Off.ToString());


      // ************************************************
      // ************************************************
      // OFFERING THE PROPERTY CONTROLS
      // Add all property pages available for base floors
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Floor.BaseFloorProperties());
      // Floors get a floor page and a layout page, with no tool button in this plug-in.
      plugInHost.RegisterBasePropertiesObject(new CyAEC.Elements.Layer.BaseLayoutProperties(typeof(BaseFloor), 0, false));

      // ************************************************
      // ************************************************
      // Register the structural category to be an eyecatcher for a "category ribbon tab"
      // if to be loaded and the building relevant group.
      plugInHost.CategoryAddTools(structuralCategory, ApplicationRibbonTabs.Building,
        BuildingRibbonGroups.BaseBuildingElements.ToString());

      // ************************************************
      // ************************************************
      // ************************************************
      // ************************************************
      // ************************************************
      // For all available property pages, we register the tab pages we are providing
      BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(BaseLayoutProperties_AddingDialogPages);

      // ************************************************
      // ************************************************
      // ************************************************
      // ************************************************
      // Tool placement behaviour specification
      // If a tool object is to be placed by the tool "CyCore.Tools.ToolPlaceObject"
      // the tool loads the passed open file dialog and want to save at it with SaveFile.
      // Without any specification the tool will open the layout files for all tools.
      // Wtih the following specification, the specialized tool types are associated with
      // the file types handled by the core.
      CyUtil.IO.IFileTypeCategory category;
      // Windows
      category = CyUtil.IO.IOManager.IOCategories[AECCategoryType.WindowGeometry];
      // IOCategories may not contain the category. Without the null check, null would be used as
      // the key for SpecializedToolTypes.
      if (category != null)
        CyCore.Tools.ToolPlaceObject.SpecializedToolTypes[category] = typeof(Openings.WindowTool);

      // Doors map to the door tool in the same way.
      category = CyUtil.IO.IOManager.IOCategories[AECCategoryType.DoorGeometry];
      // The same null guard as for windows.
      if (category != null)
        CyCore.Tools.ToolPlaceObject.SpecializedToolTypes[category] = typeof(Openings.DoorTool);

      // Window constructions map to their own tool class.
      category = CyUtil.IO.IOManager.IOCategories[AECCategoryType.WindowConstructionGeometry];
      // The same null guard as for windows.
      if (category != null)
        CyCore.Tools.ToolPlaceObject.SpecializedToolTypes[category] = typeof(OpeningConstruction.WindowConstructionTool);

      // ************************************************
      // ************************************************
      // ************************************************
      // ************************************************
      // To provide option site preview pages for the ribbon plugins, we register the several controls now
      CyCore.Application.RegisterOptionsControlTool(typeof(Wall.WallTool), ResourceHelper.GetString("strWallToolDescription"));
      // The ceiling and hole option pages are registered with the polygon tool types only.
      CyCore.Application.RegisterOptionsControlTool(typeof(Ceiling.CeilingToolPolygon), ResourceHelper.GetString("strCeilingToolDescription"));
      // The hole option page uses HoleToolPolygon as its representative type.
      CyCore.Application.RegisterOptionsControlTool(typeof(Openings.HoleToolPolygon), ResourceHelper.GetString("strHoleToolPolygonDescription"));

      // Pasted windows, doors and window constructions are placed by their tools
      Document.PasteCopiedObject += new Document.DocumentDifferentPasteEventHandler(Application_PasteCopiedObject);
    }

    /// <summary>
    /// If a document is to be cloned the object structure of the document is copied into a clipboard object
    /// and passed the main applicaton. In case of a clone routine the originally created new document of the application
    /// has to called within this plugin to apply the clipboard content.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void Application_PasteCopiedObject(Document sender, PasteObjectEventArgs e)
    {
      // The view is read from the event arguments, not from the sender document.
      IView activeView = e.ActiveView;

      // Test if a tool could be needed
      if (activeView == null || !activeView.IsGraphicView || activeView.Document == null)
        return;

      // A magic tool...
      if (e.Sender[0] is CyAEC.Elements.BaseWindowConstruction)
      {
        // Window constructions are tested first. The door and window branches are only reached
        // when the first pasted object is not a window construction.
        OpeningConstruction.WindowConstructionTool tool = new OpeningConstruction.WindowConstructionTool(activeView.Document,
          activeView.ActiveFoil);

        // A second pasted object is passed as the sill text only if it is a BSillText. The as cast
        // gives null otherwise, and also when only one object was pasted.
        tool.SetFromElement((CyAEC.Elements.BaseWindowConstruction)e.Sender[0],
          (e.Sender.Count > 1 ? e.Sender[1] : null) as CyAEC.Elements.Openings.BSillText);
        // Pushing the tool lets the user place the pasted element interactively. The return keeps
        // a second tool from being pushed for the same paste.
        activeView.Document.ToolStack.Push(tool, true);
        return;
      }

      // The first pasted object decides which tool starts. Further objects are used only as the
      // optional sill text.
      CyAEC.Elements.BaseDoor door = e.Sender[0] as CyAEC.Elements.BaseDoor;
      // Doors take no sill text.
      if (door != null)
      {
        // Door placement tool for the pasted door.
        Openings.DoorTool tool = new Openings.DoorTool(activeView.Document,
          activeView.ActiveFoil);

        // Initialized with the pasted door object.
        tool.Initialize(door);
        // Pushed onto the document tool stack for interactive placement.
        activeView.Document.ToolStack.Push(tool, true);
        // Stops after one tool has been pushed.
        return;
      }

      // Checked after doors and window constructions.
      CyAEC.Elements.BaseWindow window = e.Sender[0] as CyAEC.Elements.BaseWindow;
      // Any other first object pushes no tool.
      if (window != null)
      {
        // Window placement tool for the pasted window.
        Openings.WindowTool tool = new Openings.WindowTool(activeView.Document, activeView.ActiveFoil);

        // Like window constructions, an optional BSillText may follow as the second object.
        tool.Initialize(window, (e.Sender.Count > 1 ? e.Sender[1] : null) as CyAEC.Elements.Openings.BSillText);
          
        // Pushed onto the document tool stack for interactive placement.
        activeView.Document.ToolStack.Push(tool, true);
        // Stops after one tool has been pushed.
        return;
      }
    }

    /// <summary>
    /// The method is not to be implemented in driver plug ins and remains empty. Plug ins may want to implement it.
    /// </summary>
    public void Dispose()
    { }
    #endregion
    // ************************************************
    // ************************************************
    #region Inherited Members
    // ************************************************
    /// <summary>
    /// Gets the name of the module.
    /// The name is displayed in the plugin dialog.
    /// </summary>
    /// <value>The name.</value>
    public string Description
    {
      // The values are read from resources when the instance is created. The version is the
      // executing assembly version.
      get
      {
        // Returns the localized description read at construction time.
        return PlugInDescription;
      }
    }

    /// <summary>
    /// Gets the author of the module.
    /// The author is displayed in the plugin dialog.
    /// </summary>
    /// <value>The author.</value>
    public string Author
    {
      // Returns the localized author read at construction time.
      get { return PlugInAuthor; }
    }

    /// <summary>
    /// Gets the name of the module.
    /// The name is displayed in the plugin dialog.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      // Read once from resources.
      get
      {
        // Returns the localized plug-in name read at construction time.
        return PlugInName;
      }
    }

    /// <summary>
    /// Gets the version of the module.
    /// The name is displayed in the plugin dialog.
    /// </summary>
    /// <value>The name.</value>
    public string Version
    {
      // Taken from the assembly metadata, so it changes with each assembly version.
      get { return PlugInVersion; }
    }
    #endregion
    // ************************************************
    // ************************************************

    // ************************************************
    // Tool click handlers
    private static void WallHow1_ToolClick(IView view, Guid toolID)
    {
      // When the button is pushed down we switch the document toolstack.
      // we do not extend style because the wall creation tool will not twist into rooms
      if (!DocumentIsAppropriateForElements(view, true) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // A view that fails either test starts no tool.
        ShowRefViewInfoDialog();
        // Nothing is pushed when the view or foil is refused.
        return;
      }

      // The ID is the wall type tool that owns the shared placement button. The GUID decides the
      // WallType passed to the tool.
      if (toolID == ResourceHelper.GetGuid("WallOuter"))
      {
        // The last two flags select counter wall placement (How3 and How4). Both are false for
        // plain placement.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallOuter,//the Walltype
          false,
          false);
        // true is passed for every tool push in this plug-in.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        // The carrying inner wall uses the same constructor with a different WallType.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerCarrying,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        // The not carrying inner wall uses the same constructor with a different WallType.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerNotCarrying,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallLightWeight"))
      {
        // The light weight wall uses the same constructor with a different WallType.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerLightWeight,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallMoveable"))
      {
        // The moveable wall uses the same constructor with a different WallType.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerMoveable,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallDivideRoom"))
      {
        // The divide room tool has its own class and takes no WallType or counter wall flags.
        Tool wallTool = new DivideRoomWallTool(view.Document,//Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strDivideRoomWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced//the Cursor
          );
        // Pushes the divide room tool.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallFacade"))
      {
        // The facade branch builds a FacadeWallTool with WallType.WallOuter.
        Tool wallTool = new FacadeWallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWallFacade"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallOuter,//the Walltype
          false,
          false);
        // Pushes the facade tool.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else
        view.Document.ToolStack.AbortAllTools();
    }

    /// <summary>
    /// Same dispatch as WallHow1 but with single two-point walls.
    /// </summary>
    private static void WallHow2_ToolClick(IView view, Guid toolID)
    {
      // When the button is pushed down we switch the document toolstack.
      // we do not extend style because the wall creation tool will not twist into rooms
      if (!DocumentIsAppropriateForElements(view, true) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // A refused view or foil starts no tool.
        ShowRefViewInfoDialog();
        // Nothing is pushed.
        return;
      }

      // The wall type comes from the ID of the owning type tool.
      if (toolID == ResourceHelper.GetGuid("WallOuter"))
      {
        // TwoPoints instead of TwoPointsSequenced is the only difference from WallHow1 for this
        // type.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallOuter,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        // Carrying inner wall with two-point placement.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerCarrying,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        // Not carrying inner wall with two-point placement.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerNotCarrying,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallLightWeight"))
      {
        // Light weight wall with two-point placement.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerLightWeight,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallMoveable"))
      {
        // Moveable wall with two-point placement.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerMoveable,//the Walltype
          false,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallDivideRoom"))
      {
        // Divide room wall with two-point placement.
        Tool wallTool = new DivideRoomWallTool(view.Document,//Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strDivideRoomWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints//the Cursor
          );
        // Pushes the divide room tool.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallFacade"))
      {
        // The facade branch keeps TwoPointsSequenced here as well.
        Tool wallTool = new FacadeWallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWallFacade"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallOuter,//the Walltype
          false,
          false);
        // Pushes the facade tool.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else
        view.Document.ToolStack.AbortAllTools();
    }

    /// <summary>
    /// Places walls with a counter wall. The first trailing flag is true.
    /// </summary>
    private static void WallHow3_ToolClick(IView view, Guid toolID)
    {
      // When the button is pushed down we switch the document toolstack.
      // we do not extend style because the wall creation tool will not twist into rooms
      if (!DocumentIsAppropriateForElements(view, true) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // A refused view or foil starts no tool.
        ShowRefViewInfoDialog();
        // Nothing is pushed.
        return;
      }

      // Same type dispatch as WallHow1, without a divide room branch.
      if (toolID == ResourceHelper.GetGuid("WallOuter"))
      {
        // The counter wall flag (the first trailing bool) is set, with sequenced points.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallOuter,//the Walltype
          true,//counter side wall
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        // Carrying inner wall with a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerCarrying,//the Walltype
          true,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        // Not carrying inner wall with a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerNotCarrying,//the Walltype
          true,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallLightWeight"))
      {
        // Light weight wall with a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerLightWeight,//the Walltype
          true,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallMoveable"))
      {
        // Moveable wall with a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallInnerMoveable,//the Walltype
          true,
          false);
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallFacade"))
      {
        // The facade branch also passes the counter wall flag.
        Tool wallTool = new FacadeWallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWallFacade"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallOuter,//the Walltype
          true,
          false);
        // Pushes the facade tool.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else
        view.Document.ToolStack.AbortAllTools();
    }

    /// <summary>
    /// Places walls on a counter wall. The second trailing flag is true, with two-point placement.
    /// </summary>
    private static void WallHow4_ToolClick(IView view, Guid toolID)
    {
      // When the button is pushed down we switch the document toolstack.
      // we do not extend style because the wall creation tool will not twist into rooms
      if (!DocumentIsAppropriateForElements(view, true) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // A refused view or foil starts no tool.
        ShowRefViewInfoDialog();
        // Nothing is pushed.
        return;
      }

      // No divide room branch, matching the registration that skips that type.
      if (toolID == ResourceHelper.GetGuid("WallOuter"))
      {
        // Outer wall placed on a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallOuter,//the Walltype
          false,
          true);//< The counter side wall version
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallCarryingInner"))
      {
        // Carrying inner wall placed on a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerCarrying,//the Walltype
          false,
          true);//< The counter side wall version
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallNotCarryingInner"))
      {
        // Not carrying inner wall placed on a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerNotCarrying,//the Walltype
          false,
          true);//< The counter side wall version
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallLightWeight"))
      {
        // Light weight wall placed on a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerLightWeight,//the Walltype
          false,
          true);//< The counter side wall version
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }

      else if (toolID == ResourceHelper.GetGuid("WallMoveable"))
      {
        // Moveable wall placed on a counter wall.
        Tool wallTool = new WallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,//active documentFoil to be drawn in
          ResourceHelper.GetString("strWall"),
          null,//CursorPixel
          Tool.ExclusiveMode.None,//exclusive mode
            //WallTool Specific
          WallTool.CursorType.TwoPoints,//the Cursor
          WallType.WallInnerMoveable,//the Walltype
          false,
          true);//< The counter side wall version
        // Pushes the tool for this wall type.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else if (toolID == ResourceHelper.GetGuid("WallFacade"))
      {
        // Facade variant with the second flag set and sequenced points.
        Tool wallTool = new FacadeWallTool(view.Document, //Base Tool Constructor
          view.ActiveFoil,
          ResourceHelper.GetString("strWallFacade"),
          null,
          Tool.ExclusiveMode.None,
            //WallTool Specific
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          WallType.WallOuter,//the Walltype
          false,
          true);
        // Pushes the facade tool.
        view.Document.ToolStack.Push(wallTool, true);
      }
      else
        view.Document.ToolStack.AbortAllTools();
    }

    /// <summary>
    /// Tests if the document is appopriate for construction roaming or tests even the project structural path.
    /// Construction elements may be placed in structural building area only or on a project level, but should not placed
    /// in the refernce area or structural model areas or area which are situated above the active levels.
    /// If a application should only place objects in the reference area all objects are valid. In this cases we use the document instead of the active foil for
    /// our decission.
    /// </summary>
    /// <param name="a">The document or view  the active or the first.</param>
    /// <param name="testPath">Test even underlying path for more restricktions</param>
    /// <returns>True if appropriate</returns>
    private static bool DocumentIsAppropriateForElements(IView a, bool testPath = true)
    {
      // Test...
      if (a == null || a.Document == null || !a.IsGraphicView)
        return false;

      // Is the document in the right plug in?
      if (a.ViewMap.ViewMan is ViewManSection && !testPath)
        return false;

      // A section view is refused only when testPath is false. With the default true, every
      // graphic view with a document passes.
      return true;
    }

    /// <summary>
    /// Internal and shell foils are not allowed for placing elements.
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private static bool AllowedInBackgroundPlan(BFoil a)
    {
      // Internal and shell foils are refused. Any other foil, including null, is allowed.
      if (a is BFoilInternal || a is BFoilShell)
        return false;

      // Every other foil type is accepted.
      return true;
    }

    /// <summary>
    /// Called on every refusal before the handler returns.
    /// </summary>
    private static void ShowRefViewInfoDialog()
    {
    }

    // Standard how. We got the support type within the tool id
    private static void SupportHowFree_ToolClick(IView view, Guid toolID)
    {
      // A support tool starts only for a graphic view with a document. This handler does not apply
      // the foil or document tests of the wall handlers.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Elliptical support, placed with one point.
        if (toolID == ResourceHelper.GetGuid("SupportEllipticalTool"))
        {
          // One-point elliptical support tool.
          Tool tool = new Support.SupportEllipticalToolOnePoint(view.Document,
            view.ActiveFoil // active documentFoil to be drawn in
            , ResourceHelper.GetString("strSupport"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None//exclusive mode
            );
          // Pushes the elliptical support tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("SupportRectTool"))
        {
          // One-point rectangular support tool.
          Tool tool = new Support.SupportRectToolOnePoint(view.Document,
            view.ActiveFoil // active documentFoil to be drawn in
            , ResourceHelper.GetString("strSupport"),
             null,  //CursorPixel
             Tool.ExclusiveMode.None//exclusive mode
                );
          // Pushes the rectangular support tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == System.Guid.Empty)
        {
          // An empty ID falls back to the elliptical tool. Any other unknown ID starts nothing.
          Tool tool = new Support.SupportEllipticalToolOnePoint(view.Document,
            view.ActiveFoil // active documentFoil to be drawn in
            , ResourceHelper.GetString("strSupport"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None//exclusive mode
            );
          // Pushes the fallback elliptical tool.
          view.Document.ToolStack.Push(tool, true);
        }
      }
    }

    // Standard how. We got the ceiling type within the tool id
    private static void CeilingHowRect_ToolClick(IView view, Guid toolID)
    {
      // The appropriateness test runs only for a non-null view. The null view is then stopped by
      // the second condition.
      if (view != null)
      {
        // The document is not appropriate if not a geometric view
        if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
        {
          // Refused: nothing is pushed.
          ShowRefViewInfoDialog();
          // Returns before any tool is created.
          return;
        }
      }

      // A non-graphic view or a view without a document still starts no tool.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // The ceiling type does not come from the ID; the rectangle tool is always used.
        Tool tool = new Ceiling.CeilingToolRectangle(view.Document,
          view.ActiveFoil // active documentFoil to be drawn in
          , ResourceHelper.GetString("strCeiling"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
            );

        // Pushes the rectangle ceiling tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Standard how. We got the ceiling type within the tool id
    private static void CeilingHowPolygon_ToolClick(IView view, Guid toolID)
    {
      // Same guard sequence as CeilingHowRect.
      if (view != null)
      {
        // The document is not appropriate if not a geometric view
        if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
        {
          // Refused: nothing is pushed.
          ShowRefViewInfoDialog();
          // Returns before any tool is created.
          return;
        }
      }

      // The polygon tool needs a graphic view with a document.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // The polygon tool is also the type registered for the ceiling option page.
        Tool tool = new Ceiling.CeilingToolPolygon(view.Document,
          view.ActiveFoil // active documentFoil to be drawn in
          , ResourceHelper.GetString("strCeiling"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
            );

        // Pushes the polygon ceiling tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Toggles ceiling visibility for the whole view manager, not only for the clicked view.
    /// </summary>
    private static void CeilingOnOff_ToolClick(IView view, Guid toolID)
    {
      // Toggle the edit baseobject status of ceilings
      if (view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BaseCeiling)))
      {
        // Removing the type makes ceilings visible again.
        view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(typeof(BaseCeiling));
      }
      else
      {
        // Adding the type hides ceilings in the view manager.
        view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseCeiling));
      }
      // The exclusion list changes nothing on screen until AdjustVisibility is called.
      view.ViewMap.ViewMan.AdjustVisibility();
    }

    /// <summary>
    /// Handles the free placement button for window constructions.
    /// </summary>
    private static void WindowConstructionHowFree_ToolClick(IView view, Guid toolID)
    {
      // The ID check only passes for "WindowToolConstruction", the ID of the parent tool.
      if (view != null && view.IsGraphicView && view.Document != null && toolID == ResourceHelper.GetGuid("WindowToolConstruction"))
      {
        // Tool for placing a new window construction in the active foil.
        OpeningConstruction.WindowConstructionTool tool = new OpeningConstruction.WindowConstructionTool(
          view.Document,
          view.ActiveFoil);
        // A null argument starts the tool without a pasted object, unlike the paste path which
        // passes one.
        tool.Initialize(null);
        // Pushes the window construction tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Here, the ID is the type of window
    private static void DefaultWindow_ToolClick(IView view, Guid toolID)
    {
      // Acts only for the ID "WindowToolDefault".
      if (view != null && view.IsGraphicView && view.Document != null && toolID == ResourceHelper.GetGuid("WindowToolDefault"))
      {
        // Window placement tool.
        Openings.WindowTool tool = new Openings.WindowTool(
          view.Document,
          view.ActiveFoil);
        // The string cast selects the file-name overload of Initialize. A plain null would be
        // ambiguous with the BaseWindow overload used when pasting.
        tool.Initialize((string)null);
        // Pushes the window tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Here, the ID is the type of door
    private static void DefaultDoor_ToolClick(IView view, Guid toolID)
    {
      // Acts only for the ID "DoorToolDefault", the parent tool ID.
      if (view != null && view.IsGraphicView && view.Document != null && toolID == ResourceHelper.GetGuid("DoorToolDefault"))
      {
        // Door placement tool.
        Openings.DoorTool tool = new Openings.DoorTool(
          view.Document,
          view.ActiveFoil);
        // The string cast picks the file-name overload over the BaseDoor overload used when
        // pasting.
        tool.Initialize((string)null);
        // Pushes the door tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Free placement of a hole. The tool class differs between wall and ceiling holes.
    /// </summary>
    private static void HoleHowFree_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // An empty ID is treated as a wall hole.
        if (toolID == ResourceHelper.GetGuid("HoleWallTool") || toolID == System.Guid.Empty)
        {
          // Free wall hole tool.
          Tool tool = new Openings.HoleWallTool(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None//exclusive mode
            );
          // Pushes the wall hole tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("HoleCeilingTool"))
        {
          // Free ceiling hole tool.
          Tool tool = new Openings.HoleCeilingTool(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None//exclusive mode
            );
          // Pushes the ceiling hole tool.
          view.Document.ToolStack.Push(tool, true);
        }
      }
    }

    /// <summary>
    /// Rectangle placement of a hole.
    /// </summary>
    private static void HoleHowRect_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // An empty ID selects the wall variant.
        if (toolID == ResourceHelper.GetGuid("HoleWallTool") || toolID == System.Guid.Empty)
        {
          // The same rectangle class for both hole kinds, told apart by HoleType.
          Tool tool = new Openings.HoleToolRectangle(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
            CyAEC.Elements.Openings.HoleType.HoleWall
            );
          // Pushes the wall hole rectangle tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("HoleCeilingTool"))
        {
          // HoleCeiling variant of the same rectangle class.
          Tool tool = new Openings.HoleToolRectangle(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
            CyAEC.Elements.Openings.HoleType.HoleCeiling
            );
          // Pushes the ceiling hole rectangle tool.
          view.Document.ToolStack.Push(tool, true);
        }
      }
    }

    /// <summary>
    /// Circle placement of a hole.
    /// </summary>
    private static void HoleHowCircle_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // An empty ID selects the wall variant.
        if (toolID == ResourceHelper.GetGuid("HoleWallTool") || toolID == System.Guid.Empty)
        {
          // The same circle class for both hole kinds, told apart by HoleType.
          Tool tool = new Openings.HoleToolCircle(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
            CyAEC.Elements.Openings.HoleType.HoleWall
            );
          // Pushes the wall hole circle tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("HoleCeilingTool"))
        {
          // HoleCeiling variant of the same circle class.
          Tool tool = new Openings.HoleToolCircle(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
            CyAEC.Elements.Openings.HoleType.HoleCeiling
            );
          // Pushes the ceiling hole circle tool.
          view.Document.ToolStack.Push(tool, true);
        }
      }
    }

    /// <summary>
    /// Polygon placement of a hole.
    /// </summary>
    private static void HoleHowPolygon_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // An empty ID selects the wall variant.
        if (toolID == ResourceHelper.GetGuid("HoleWallTool") || toolID == System.Guid.Empty)
        {
          // The same polygon class for both hole kinds, told apart by HoleType.
          Tool tool = new Openings.HoleToolPolygon(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
            CyAEC.Elements.Openings.HoleType.HoleWall
            );
          // Pushes the wall hole polygon tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("HoleCeilingTool"))
        {
          // HoleCeiling variant of the same polygon class.
          Tool tool = new Openings.HoleToolPolygon(
            view.Document,
            view.ActiveFoil
            , ResourceHelper.GetString("strHole"),
            null,  //CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
            CyAEC.Elements.Openings.HoleType.HoleCeiling
            );
          // Pushes the ceiling hole polygon tool.
          view.Document.ToolStack.Push(tool, true);
        }
      }
    }

    /// <summary>
    /// Acts only for the ID "CutOutTool". An empty ID starts nothing, unlike the hole handlers.
    /// </summary>
    private static void CutOutHowFree_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null && toolID == ResourceHelper.GetGuid("CutOutTool"))
      {
        // Cut-out placement tool.
        Tool tool = new Openings.CutOutTool(
          view.Document,
          view.ActiveFoil
          , ResourceHelper.GetString("strCutOut"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
          );
        // Pushes the cut-out tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Here, the ID is the type of support
    private static void ChimneyHowRect_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // The chimney tool starts for its own ID or an empty ID. Both branches create the same
        // tool.
        if (toolID == ResourceHelper.GetGuid("ChimneyTool"))
        {
          // Chimney tool for the chimney ID.
          Tool tool = new Chimney.ChimneyTool(view.Document,
            view.ActiveFoil // active documentFoil to be drawn in
            , ResourceHelper.GetString("strSupport"),
             null,  //CursorPixel
             Tool.ExclusiveMode.None//exclusive mode
                );
          // Pushes the chimney tool.
          view.Document.ToolStack.Push(tool, true);
        }
        else if (toolID == System.Guid.Empty)
        {
          // The same chimney tool for an empty ID.
          Tool tool = new Chimney.ChimneyTool(view.Document,
            view.ActiveFoil // active documentFoil to be drawn in
            , ResourceHelper.GetString("strSupport"),
             null,  //CursorPixel
             Tool.ExclusiveMode.None//exclusive mode
                );
          // Pushes the chimney tool.
          view.Document.ToolStack.Push(tool, true);
        }
      }
    }

    /// <summary>
    /// Creates a ChimneyToolRelative. No button in Initialize uses this handler.
    /// </summary>
    private static void WallOnCounterWall_ToolClick(IView view, Guid toolID)
    {

      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Relative chimney placement tool.
        Tool tool = new Chimney.ChimneyToolRelative(view.Document,
          view.ActiveFoil // active documentFoil to be drawn in
          , ResourceHelper.GetString("strSupport"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
              );
        // Pushes the relative chimney tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }
    // ************************************************
    // ************************************************

    // Here we place all tools for bearer
    #region BearerTool
    private static void BearerHow1_ToolClick(IView view, Guid toolID)
    {
      // When the button is pushed down we switch the document toolstack.
      // we do not extend style because the wall creation tool will not twist into rooms
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Bearers skip the document and foil tests used for walls. Any graphic view with a
        // document may start them.
        if (toolID == ResourceHelper.GetGuid("BearerUnderBeam"))
        {
          // Bearers take one flag less than WallTool. The last argument is false here.
          Tool wallTool = new Bearer.BearerTool(view.Document, //Base Tool Constructor
            view.ActiveFoil,
            ResourceHelper.GetString("strBearerUnderBeam"),
            null,
            Tool.ExclusiveMode.None,
              //WallTool Specific
            WallTool.CursorType.TwoPointsSequenced,//the Cursor
            WallType.BearerUnderBeam,//the Walltype
            false);
          // Pushes the under-beam tool.
          view.Document.ToolStack.Push(wallTool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("BearerUpstandBeam"))
        {
          // Upstand beam with sequenced points.
          Tool wallTool = new Bearer.BearerTool(view.Document, //Base Tool Constructor
            view.ActiveFoil,//active documentFoil to be drawn in
            ResourceHelper.GetString("strBearerUpstandBeam"),
            null,//CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
              //WallTool Specific
            WallTool.CursorType.TwoPointsSequenced,//the Cursor
            WallType.BearerUpstandBeam,//the Walltype
            false);
          // Pushes the upstand beam tool.
          view.Document.ToolStack.Push(wallTool, true);
        }
        else
        {
          // An unknown ID aborts all running tools instead of leaving the previous one active.
          view.Document.ToolStack.AbortAllTools();
        }
      }
    }

    /// <summary>
    /// Same as BearerHow1 with two-point placement.
    /// </summary>
    private static void BearerHow2_ToolClick(IView view, Guid toolID)
    {
      // When the button is pushed down we switch the document toolstack.
      // we do not extend style because the wall creation tool will not twist into rooms
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // The beam type comes from the ID of the owning type tool.
        if (toolID == ResourceHelper.GetGuid("BearerUnderBeam"))
        {
          // Under-beam with single two-point placement.
          Tool wallTool = new Bearer.BearerTool(view.Document, //Base Tool Constructor
            view.ActiveFoil,//active documentFoil to be drawn in
            ResourceHelper.GetString("strBearerUnderBeam"),
            null,//CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
              //WallTool Specific
            WallTool.CursorType.TwoPoints,//the Cursor
            WallType.BearerUnderBeam,//the Walltype
            false);
          // Pushes the under-beam tool.
          view.Document.ToolStack.Push(wallTool, true);
        }
        else if (toolID == ResourceHelper.GetGuid("BearerUpstandBeam"))
        {
          // Upstand beam with single two-point placement.
          Tool wallTool = new Bearer.BearerTool(view.Document, //Base Tool Constructor
            view.ActiveFoil,//active documentFoil to be drawn in
            ResourceHelper.GetString("strBearerUpstandBeam"),
            null,//CursorPixel
            Tool.ExclusiveMode.None,//exclusive mode
              //WallTool Specific
            WallTool.CursorType.TwoPoints,//the Cursor
            WallType.BearerUpstandBeam,//the Walltype
            false);
          // Pushes the upstand beam tool.
          view.Document.ToolStack.Push(wallTool, true);
        }
        else
          view.Document.ToolStack.AbortAllTools();
      }
    }
    #endregion // BearerTool
    // ************************************************
    // ************************************************

    #region ModifyElementsPlaceTools
    private static void ExtendWall_ToolClick(IView view, Guid toolID)
    {
      // The wall edit handlers do not test the foil. They only need a graphic view with a
      // document.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // ExtendWallTool takes an extra flag, passed as true.
        Tool tool = new ExtendWallTool(view.Document, view.ActiveFoil,
          ResourceHelper.GetString("strWall"),
          true);
        // Pushes the extend tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    /// <summary>
    /// Trim tool launcher.
    /// </summary>
    private static void TrimWall_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Trim wall tool.
        Tool tool = new TrimWallTool(view.Document, view.ActiveFoil,
          ResourceHelper.GetString("strWall"));
        // Pushes the trim tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    /// <summary>
    /// Reverse direction tool launcher.
    /// </summary>
    private static void DirectionWall_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Reverse direction tool.
        Tool tool = new DirectionWallTool(view.Document, view.ActiveFoil,
          ResourceHelper.GetString("strWall"));
        // Pushes the direction tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    /// <summary>
    /// Split tool launcher.
    /// </summary>
    private static void SplitWall_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Split wall tool.
        Tool tool = new SplitWallTool(view.Document, view.ActiveFoil,
          ResourceHelper.GetString("strWall"));
        // Pushes the split tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    /// <summary>
    /// Intersect tool launcher.
    /// </summary>
    private static void IntersectWall_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Intersect wall tool.
        Tool tool = new IntersectWallTool(view.Document, view.ActiveFoil,
          ResourceHelper.GetString("strWall"));
        // Pushes the intersect tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    // Expanding buildings to the current story
    private static void Expand_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // The three expand handlers differ only in ChooseType. The other arguments (5,
        // PolylineToRectangle, true) are identical in all three.
        Tool tool = new Building.ExtendBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
          ResourceHelper.GetString("strBuilding"), null,
          Tool.ExclusiveMode.None, 5, ToolRectangle.RectType.PolylineToRectangle, true,
          Building.ExtendBuildingTool.ChooseType.CurrentStory);
        // Pushes the expand tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Expanding current building
    private static void ExpandAll_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Same arguments as Expand with ChooseType.CurrentBuilding.
        Tool tool = new Building.ExtendBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
            ResourceHelper.GetString("strBuilding"), null,
          Tool.ExclusiveMode.None, 5, ToolRectangle.RectType.PolylineToRectangle, true,
          Building.ExtendBuildingTool.ChooseType.CurrentBuilding);
        // Pushes the expand tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Expanding all buildings
    private static void ExpandAllBuildings_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Same arguments as Expand with ChooseType.AllBuildings.
        Tool tool = new Building.ExtendBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
            ResourceHelper.GetString("strBuilding"), null,
          Tool.ExclusiveMode.None, 5, ToolRectangle.RectType.PolylineToRectangle, true,
          Building.ExtendBuildingTool.ChooseType.AllBuildings);
        // Pushes the expand tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    // Rotating all buildings
    private static void Rotate_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // The last flag is false here and true in RotateCurrent.
        Tool tool = new Building.RotateBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
            ResourceHelper.GetString("strBuilding"), null,
          Tool.ExclusiveMode.None, false);
        // Pushes the rotate tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    // Rotating current buildings
    private static void RotateCurrent_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Rotation with the last flag set to true.
        Tool tool = new Building.RotateBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
            ResourceHelper.GetString("strBuilding"), null,
          Tool.ExclusiveMode.None, true);
        // Pushes the rotate tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    // Mirroring all buildings
    private static void MirrorAll_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Mirror tool with the last flag false.
        Tool tool = new Building.MirrorBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
                  ResourceHelper.GetString("strBuilding"), null,
                Tool.ExclusiveMode.None, false);
        // Pushes the mirror tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    // Moving current building
    private static void MoveBuildings_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Move tool with the last flag true.
        Tool tool = new Building.MoveBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
                  ResourceHelper.GetString("strBuilding"), null,
                Tool.ExclusiveMode.None, true);
        // Pushes the move tool.
        view.Document.ToolStack.Push(tool, true);
        // Ends after the tool is pushed.
        return;
      }
    }

    // Copying all buildings
    private static void CopyBuildings_ToolClick(IView view, Guid toolID)
    {
      // A graphic view with a document is required.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Copy tool with the last flag false.
        Tool tool = new Building.CopyBuildingTool(view.ViewMap, view.Document, view.ActiveFoil,
                  ResourceHelper.GetString("strBuilding"), null,
                Tool.ExclusiveMode.None, false);
        // Pushes the copy tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }
    #endregion // ModifyElementsTools
    // ************************************************
    // ************************************************

    // Here we place all tools for foundation
    #region FoundationTool
    private static void FoundationHowRect_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // testPath false makes a section view fail the test, so foundations cannot start there.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Flat rectangular foundation.
        Tool tool = new Foundation.FoundationToolRectangle(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          Resources.Strings.strFoundationToolName,
          CyAEC.Elements.Foundation.FoundationType.Flat,
          Tool.ExclusiveMode.None//exclusive mode
              );

        // Pushes the foundation tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Flat polygonal foundation.
    /// </summary>
    private static void FoundationHowPolygon_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // Refused views start nothing.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Flat polygonal foundation tool.
        Tool tool = new Foundation.FoundationToolPolygon(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
            Resources.Strings.strFoundationToolName,
          CyAEC.Elements.Foundation.FoundationType.Flat,
          Tool.ExclusiveMode.None//exclusive mode
              );

        // Pushes the foundation tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Like the radius circle but with the last (multi cycle) argument true and a conus label. No
    /// button in Initialize uses this handler.
    /// </summary>
    private static void FoundationHowConus_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // Refused views start nothing.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Two-point radius circle, multi cycle.
        Tool tool = new Foundation.FoundationToolCircle(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          Resources.Strings.strConus,
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
          , 2   //The number of points
          , ToolCircle.CircleType.TwoPointsRadius//Radius not diameter 
          , false//not solid circle
          , CyAEC.Elements.Foundation.FoundationType.Flat//flat circle or plate
          , true// The Multi cycle
              );

        // Pushes the circle tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Circle by centre and radius, a single cycle.
    /// </summary>
    private static void FoundationHowCircleRadius_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // Refused views start nothing.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // 2 points with TwoPointsRadius: the first point is the centre, the distance to the second
        // is the radius.
        Tool tool = new Foundation.FoundationToolCircle(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          ResourceHelper.GetString("strCircle"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
          , 2   //The number of points
          , ToolCircle.CircleType.TwoPointsRadius//Radius not diameter 
          , false//not solid circle
          , CyAEC.Elements.Foundation.FoundationType.Flat//flat circle or plate
          , false// The Multi cycle
              );

        // Pushes the circle tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Circle by two diameter points, a single cycle.
    /// </summary>
    private static void FoundationHowConusD_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // Refused views start nothing.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // 2 points with TwoPoints: for example, points 4 m apart give a circle of radius 2 m
        // centred between them.
        Tool tool = new Foundation.FoundationToolCircle(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          ResourceHelper.GetString("strCircle"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
          , 2   //The number of points
          , ToolCircle.CircleType.TwoPoints//Diameter
          , false//not solid circle
                    , CyAEC.Elements.Foundation.FoundationType.Flat//flat circle or plate
          , false// The Multi cycle
              );

        // Pushes the circle tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Circle through three points, a single cycle.
    /// </summary>
    private static void FoundationHowConusC_ToolClick(IView view, Guid toolID)
    {
      // Unlike the other foundation handlers, a null view is tolerated here. The guard is skipped
      // and the second condition stops it.
      if (view != null)
      {
        // The document is not appropriate if not a geometric view
        if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
        {
          // Refused views start nothing.
          ShowRefViewInfoDialog();
          // Nothing is pushed on refusal.
          return;
        }
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Repeats the section refusal that DocumentIsAppropriateForElements already applies with
        // testPath false.
        if (view.ViewMap.ViewMan is ViewManSection)
          return; // not allowed

        // The point count 3 must match CircleType.ThreePoints.
        Tool tool = new Foundation.FoundationToolCircle(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          ResourceHelper.GetString("strCircle"),
          null,  //CursorPixel
          Tool.ExclusiveMode.None//exclusive mode
          , 3   //The number of points
          , ToolCircle.CircleType.ThreePoints//Three points
          , false//not solid circle
                    , CyAEC.Elements.Foundation.FoundationType.Flat//flat circle or plate
          , false// The Multi cycle
              );

        // Pushes the circle tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Base plate by rectangle.
    /// </summary>
    private static void FoundationPlateRect_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // Refused views start nothing.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Identical to FoundationHowRect except for FoundationType.Plate.
        Tool tool = new Foundation.FoundationToolRectangle(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          Resources.Strings.strFoundationToolName,
          CyAEC.Elements.Foundation.FoundationType.Plate,
          Tool.ExclusiveMode.None//exclusive mode
              );

        // Pushes the plate tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    /// <summary>
    /// Base plate by polygon.
    /// </summary>
    private static void FoundationPlatePoly_ToolClick(IView view, Guid toolID)
    {
      // The document is not appropriate if not a geometric view
      if (!DocumentIsAppropriateForElements(view, false) || !AllowedInBackgroundPlan(view.ActiveFoil))
      {
        // Refused views start nothing.
        ShowRefViewInfoDialog();
        // Nothing is pushed on refusal.
        return;
      }

      // When the button is pushed down we switch the document toolstack.
      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Identical to FoundationHowPolygon except for FoundationType.Plate.
        Tool tool = new Foundation.FoundationToolPolygon(view.Document,
          view.ActiveFoil, // active documentFoil to be drawn in
          Resources.Strings.strFoundationToolName,
          CyAEC.Elements.Foundation.FoundationType.Plate,
          Tool.ExclusiveMode.None//exclusive mode
              );

        // Pushes the plate tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    //the static tool handler for the tool which is modes by the base tool class on the base tool factory creation object
    private static void StripFoundationTwoPoint_ToolClick(IView view, Guid toolID)
    {
      // Strip foundations use the default testPath true, so unlike the other foundations they may
      // start in a section view.
      if (view != null)
      {
        // The document is not appropriate if not a geometric view
        if (!DocumentIsAppropriateForElements(view) || !AllowedInBackgroundPlan(view.ActiveFoil))
        {
          // Refused views start nothing.
          ShowRefViewInfoDialog();
          // Nothing is pushed on refusal.
          return;
        }
      }

      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Single strip between two points.
        Tool tool = new Foundation.FoundationToolStripes(view.Document,
          view.ActiveFoil,//active documentFoil to be drawn in
          Resources.Strings.strFoundationToolName,
          null,  //CursorPixel
          WallTool.CursorType.TwoPoints,//the Cursor
          Tool.ExclusiveMode.None,//exclusive mode
          false//polyline
          );
        // Pushes the strip tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }

    //the static tool handler for the tool which is modes by the base tool class on the base tool factory creation object
    private static void StripFoundationPoly_ToolClick(IView view, Guid toolID)
    {
      // Same guards as the two-point strip handler.
      if (view != null)
      {
        // The document is not appropriate if not a geometric view
        if (!DocumentIsAppropriateForElements(view) || !AllowedInBackgroundPlan(view.ActiveFoil))
        {
          // Refused views start nothing.
          ShowRefViewInfoDialog();
          // Nothing is pushed on refusal.
          return;
        }
      }

      if (view != null && view.IsGraphicView && view.Document != null)
      {
        // Chained strips come from TwoPointsSequenced. The last argument is still false.
        Tool tool = new Foundation.FoundationToolStripes(view.Document,
          view.ActiveFoil,//active documentFoil to be drawn in
          Resources.Strings.strFoundationToolName,
          null,  //CursorPixel
          WallTool.CursorType.TwoPointsSequenced,//the Cursor
          Tool.ExclusiveMode.None,//exclusive mode
          false//polyline
          );
        // Pushes the strip tool.
        view.Document.ToolStack.Push(tool, true);
      }
    }
    #endregion
    // ************************************************
    // ************************************************
    // *****************************************************************
    // *****************************************************************

    // Tell the property dialogs to add the plugins pages
    static void BaseLayoutProperties_AddingDialogPages(object sender, AddDialogPagesEventArgs e)
    {
      // Go on...
      if (sender is CyAEC.Elements.Layer.BaseLayoutProperties)
      {
        // For divide room: no other pages than edge and wall...
        // For Facade Walls: nor other pages at all
        if ((sender as CyAEC.Elements.Layer.BaseLayoutProperties).BaseObjectType != typeof(CyAEC.Elements.DivideRoomWall)
          && (sender as CyAEC.Elements.Layer.BaseLayoutProperties).BaseObjectType != typeof(CyAEC.Elements.FacadeWall))
        {
          // Place the page as a child of the page node
          {
            // Layout pages are created for every BaseLayoutProperties except divide room and
            // facade walls. Walls get their own images; everything else gets the base layout
            // images.
            Layer.LayoutPropertiesPage layoutPage = new Layer.LayoutPropertiesPage(true);
            // The page is bound to the properties object that raised the event.
            layoutPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
            // Walls get wall layout images.
            if ((sender as BaseProperties).BaseObjectType == typeof(BaseWall))
            {
              // Small wall layout image.
              layoutPage.TreeImage = ResourceHelper.LoadBitmap("imgWallLayout16");
              // Large wall layout image.
              layoutPage.ListImage = ResourceHelper.LoadBitmap("imgWallLayout32");
            }
            else
            {
              // Small base layout image for all other element types.
              layoutPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseLayout16");
              // Large base layout image for all other element types.
              layoutPage.ListImage = ResourceHelper.LoadBitmap("imgBaseLayout32");
            }

            // If we have a parent page containr place the page as child
            if (e.ParentPageNode != null)
              e.ParentPageNode.PageNodes.Add(layoutPage);
            else // could even be empty
              e.PageContainer.PageNodes.Add(layoutPage);
          }
        }
      }
      else // !(sender is CyAEC.Elements.Layer.BaseLayoutProperties)
      {
        // The sender chain is tested in order. A type that derives from an earlier tested one
        // would take that earlier branch.
        if (sender is CyAEC.Elements.Foundation.BaseStripFoundationProperties)
        {
          // Now add the control page to layout...for walls and edge objects
          Foundation.StripFoundationPropertiesPage foundationPage = new Foundation.StripFoundationPropertiesPage();
          // Pass the data and the container
          foundationPage.SetDataReference(sender as CyAEC.Elements.Foundation.BaseStripFoundationProperties);

          // Add images for the state list...choose one from walltype
          foundationPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
          // Strip foundations reuse the wall images.
          foundationPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(foundationPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(foundationPage);
        }
        else if (sender is CyAEC.Elements.Wall.BaseWallProperties)
        {
          // Wall pages are added only for WallType values from WallOuter up to, not including,
          // BearerUnderBeam. This keeps bearers out even though they use BaseWallProperties.
          CyAEC.Elements.Wall.BaseWallProperties wallProperty = sender as CyAEC.Elements.Wall.BaseWallProperties;
          // Now add the control page to layout...for walls and edge objects
          if (!((sender as CyGUI.Base.CyDialogData).Parent is CyAEC.Elements.FacadeWall) // No other pages for layers of counter walls
            && (int)wallProperty.WallType >= (int)CyAEC.Elements.WallType.WallOuter && (int)wallProperty.WallType < (int)CyAEC.Elements.WallType.BearerUnderBeam)
          {
            // Divide room walls get their own property page.
            if (wallProperty.WallType == CyAEC.Elements.WallType.DivideRoomWall)
            {
              // Divide room wall page.
              Wall.DivideRoomWallPropertyPage wallPage = new Wall.DivideRoomWallPropertyPage();
              // Pass the data and the container
              wallPage.SetDataReference(wallProperty);

              // Add images for the state list...choose one from walltype
              wallPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
              // Wall images for the divide room page.
              wallPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");

              // If we have a parent page containr place the page as child
              if (e.ParentPageNode != null)
                e.ParentPageNode.PageNodes.Add(wallPage);
              else // could even be empty
                e.PageContainer.PageNodes.Add(wallPage);
            }
            else
            {
              // All other wall types in range get the general wall page.
              Wall.WallPropertiesPage wallPage = new Wall.WallPropertiesPage(true);
              // Pass the data and the container
              wallPage.SetDataReference(wallProperty);

              // Add images for the state list...choose one from walltype
              wallPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
              // Wall images for the general wall page.
              wallPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");

              // If we have a parent page containr place the page as child
              if (e.ParentPageNode != null)
                e.ParentPageNode.PageNodes.Add(wallPage);
              else // could even be empty
                e.PageContainer.PageNodes.Add(wallPage);
            }
          }
          else
            if ((sender as CyGUI.Base.CyDialogData).Parent is CyAEC.Elements.FacadeWall)
            {
              // Facade walls get only the grid page. The range branch above excludes them through
              // the Parent test.
              Wall.FacadeGrid.FacadeWallGridPropertiesPage wallPage = new FacadeWallGridPropertiesPage();
              // Pass the data and the container
              wallPage.SetDataReference(wallProperty);

              // Add images for the state list...choose one from walltype
              wallPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
              // Wall images for the facade grid page.
              wallPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");

              // If we have a parent page containr place the page as child
              if (e.ParentPageNode != null)
                e.ParentPageNode.PageNodes.Add(wallPage);
              else // could even be empty
                e.PageContainer.PageNodes.Add(wallPage);
            }
            else
              if ((sender as CyGUI.Base.CyDialogData).Parent is CyAEC.Elements.BaseBearer)
              {
                // Bearers reach this branch because their WallType lies outside the wall range.
                // They are recognised by the BaseBearer parent.
                Bearer.BearerPropertiesPage wallPage = new Bearer.BearerPropertiesPage();
                // Pass the data and the container
                wallPage.SetDataReference(wallProperty);

                // Add images for the state list...choose one from walltype
                wallPage.TreeImage = ResourceHelper.LoadBitmap("imgWall16");
                // Bearers reuse the wall images.
                wallPage.ListImage = ResourceHelper.LoadBitmap("imgWall32");

                // If we have a parent page containr place the page as child
                if (e.ParentPageNode != null)
                  e.ParentPageNode.PageNodes.Add(wallPage);
                else // could even be empty
                  e.PageContainer.PageNodes.Add(wallPage);
              }
        }
        else if (sender is CyAEC.Elements.Support.BaseSupportProperties)
        {
          // One support page; the images depend on SupportType.
          CyAEC.Elements.Support.BaseSupportProperties supportProperties = sender as CyAEC.Elements.Support.BaseSupportProperties;

          // Now add the control page to layout...for walls and edge objects
          Support.SupportPropertyPage supportPage = new Support.SupportPropertyPage();
          // Pass the data and the container
          supportPage.SetDataReference(supportProperties);

          // Add images for the state list...choose one from walltype
          if (supportProperties.SupportType == CyAEC.Elements.Support.SupportType.Rectangular)
          {
            // Small rectangular support image.
            supportPage.TreeImage = ResourceHelper.LoadBitmap("imgSupportRect16");
            // Large rectangular support image.
            supportPage.ListImage = ResourceHelper.LoadBitmap("imgSupportRect32");
          }
          else
          {
            // Small elliptical support image, used for every non-rectangular type.
            supportPage.TreeImage = ResourceHelper.LoadBitmap("imgSupportEllipse16");
            // Large elliptical support image.
            supportPage.ListImage = ResourceHelper.LoadBitmap("imgSupportEllipse32");
          }
          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(supportPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(supportPage);
        }
        else if (sender is CyAEC.Elements.Chimney.BaseChimneyProperties)
        {
          // Chimney page.
          CyAEC.Elements.Chimney.BaseChimneyProperties supportProperties = sender as CyAEC.Elements.Chimney.BaseChimneyProperties;

          // Now add the control page to layout...for walls and edge objects
          Chimney.ChimneyPropertiesPage supportPage = new Chimney.ChimneyPropertiesPage();
          // Pass the data and the container
          supportPage.SetDataReference(supportProperties);

          // Small chimney image.
          supportPage.TreeImage = ResourceHelper.LoadBitmap("imgChimney16");
          // Large chimney image.
          supportPage.ListImage = ResourceHelper.LoadBitmap("imgChimney32");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(supportPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(supportPage);
        }
        else if (sender is CyAEC.Elements.Ceiling.BaseCeilingProperties)
        {
          // Now add the control page to layout

          Ceiling.CeilingPropertiesPage ceilingPage = new Ceiling.CeilingPropertiesPage();

          // We want to be able to test the types and thverefore need the object...
          ceilingPage.SetDataReference(sender as CyGUI.Base.CyDialogData);

          // Large ceiling image.
          ceilingPage.ListImage = ResourceHelper.LoadBitmap("imgBaseCeiling32");
          // Small ceiling image.
          ceilingPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseCeiling16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(ceilingPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(ceilingPage);
        }
        else if (sender is CyAEC.Elements.Foundation.BaseFoundationProperties)
        {
          // Now add the control page to layout

          Foundation.FoundationPropertiesPage singleFoundationPage = new Foundation.FoundationPropertiesPage();

          // We want to be able to test the types and thverefore need the object...
          singleFoundationPage.SetDataReference(sender as CyGUI.Base.CyDialogData);

          // Single foundations and plates reuse the strip foundation images.
          singleFoundationPage.ListImage = ResourceHelper.LoadBitmap("imgStripFoundation32");
          // Small strip foundation image.
          singleFoundationPage.TreeImage = ResourceHelper.LoadBitmap("imgStripFoundation16");
          // The explicit cast cannot fail here, because the is test above already matched.
          CyAEC.Elements.Foundation.BaseFoundationProperties basefoundation = (CyAEC.Elements.Foundation.BaseFoundationProperties)sender;

          // The page title comes from the foundation type, so flat and plate pages are named
          // differently.
          singleFoundationPage.Text = basefoundation.GetTypeName();

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(singleFoundationPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(singleFoundationPage);
        }
        else if (sender is CyAEC.Elements.Openings.BaseOpeningProperties)
        {
          // General opening page, shared by windows, window constructions, doors and holes.
          Openings.OpeningPropertiesPage openingPage = new Openings.OpeningPropertiesPage(true);
          // Bound to the opening properties object.
          openingPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large opening image.
          openingPage.ListImage = ResourceHelper.LoadBitmap("imgBaseOpening32");
          // Small opening image.
          openingPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseOpening16");
          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(openingPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(openingPage);
        }
        else if (sender is CyAEC.Elements.Openings.BaseWindowProperties)
        {
          // Windows get two pages, window data and opening object, both bound to the same data
          // object.
          Openings.WindowPropertiesPage windowPage = new Openings.WindowPropertiesPage(true);
          // Bound to the window properties object.
          windowPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large window image.
          windowPage.ListImage = ResourceHelper.LoadBitmap("imgBaseWindow32");
          // Small window image.
          windowPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseWindow16");

          // Opening object page with the window images.
          Openings.OpeningObjectPage objectPage = new Openings.OpeningObjectPage(true);
          // Bound to the same window properties object.
          objectPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large window image.
          objectPage.ListImage = ResourceHelper.LoadBitmap("imgBaseWindow32");
          // Small window image.
          objectPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseWindow16");
          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Window data page is added first.
            e.ParentPageNode.PageNodes.Add(windowPage);

            // Opening object page follows.
            e.ParentPageNode.PageNodes.Add(objectPage);

          }
          else // could even be empty
          {
            // Same order when there is no parent node.
            e.PageContainer.PageNodes.Add(windowPage);
            // Object page second.
            e.PageContainer.PageNodes.Add(objectPage);
          }
        }
        else if (sender is CyAEC.Elements.Openings.WindowRepresentationProperties)
        {
          // Top view and section pages share one data object.
          Openings.WindowRepTopViewPage repTopView = new Openings.WindowRepTopViewPage(true);
          // Bound to the representation data object.
          repTopView.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large top view image.
          repTopView.ListImage = ResourceHelper.LoadBitmap("imgWindowRepTopView32");
          // Small top view image.
          repTopView.TreeImage = ResourceHelper.LoadBitmap("imgWindowRepTopView16");

          // Section representation page.
          Openings.WindowRepSectionPage repSection = new Openings.WindowRepSectionPage(true);
          // Bound to the same data object.
          repSection.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large section image.
          repSection.ListImage = ResourceHelper.LoadBitmap("imgWindowRepSection32");
          // Small section image.
          repSection.TreeImage = ResourceHelper.LoadBitmap("imgWindowRepSection16");
          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Top view first.
            e.ParentPageNode.PageNodes.Add(repTopView);
            // Section second.
            e.ParentPageNode.PageNodes.Add(repSection);
          }
          else // could even be empty
          {
            // Same order without a parent node.
            e.PageContainer.PageNodes.Add(repTopView);
            // Section second.
            e.PageContainer.PageNodes.Add(repSection);
          }
        }
        else if (sender is CyAEC.Elements.Openings.SillProperties)
        {
          // Sill page for windows and window constructions.
          Openings.SillPropertiesPage sillPage = new Openings.SillPropertiesPage(true);
          // Bound to the sill data object.
          sillPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large sill image.
          sillPage.ListImage = ResourceHelper.LoadBitmap("imgSill32");
          // Small sill image.
          sillPage.TreeImage = ResourceHelper.LoadBitmap("imgSill16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(sillPage);
          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(sillPage);
          }
        }
        else if (sender is CyAEC.Elements.OpeningConstruction.WindowConstructionProperties)
        {
          // Window construction page with the window images.
          OpeningConstruction.WindowConstructionPropertiesPage windowConstructionPage = new OpeningConstruction.WindowConstructionPropertiesPage(true);
          // Bound to the window construction data object.
          windowConstructionPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large window image.
          windowConstructionPage.ListImage = ResourceHelper.LoadBitmap("imgBaseWindow32");
          // Small window image.
          windowConstructionPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseWindow16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(windowConstructionPage);
          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(windowConstructionPage);
          }
        }
        else if (sender is CyAEC.Elements.Openings.BaseDoorProperties)
        {
          // Door data page. Unlike the window pages it is created with the parameterless
          // constructor.
          Openings.DoorPropertiesPage doorPage = new Openings.DoorPropertiesPage();
          // Bound to the door data object.
          doorPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large door image.
          doorPage.ListImage = ResourceHelper.LoadBitmap("imgBaseDoor32");
          // Small door image.
          doorPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseDoor16");

          // Opening object page, here created without the true flag used for windows.
          Openings.OpeningObjectPage objectPage = new Openings.OpeningObjectPage();
          // Bound to the same door data object.
          objectPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large door image.
          objectPage.ListImage = ResourceHelper.LoadBitmap("imgBaseDoor32");
          // Small door image.
          objectPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseDoor16");
          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Door page first.
            e.ParentPageNode.PageNodes.Add(doorPage);

            // Object page second.
            e.ParentPageNode.PageNodes.Add(objectPage);

          }
          else // could even be empty
          {
            // Same order without a parent node.
            e.PageContainer.PageNodes.Add(doorPage);
            // Object page second.
            e.PageContainer.PageNodes.Add(objectPage);
          }
        }
        else if (sender is CyAEC.Elements.Openings.DoorRepresentationProperties)
        {
          // Door top view page.
          Openings.DoorRepTopViewPage repTopView = new Openings.DoorRepTopViewPage(true);
          // Bound to the door representation data.
          repTopView.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large door top view image.
          repTopView.ListImage = ResourceHelper.LoadBitmap("imgDoorRepTopView32");
          // Small door top view image.
          repTopView.TreeImage = ResourceHelper.LoadBitmap("imgDoorRepTopView16");

          // The door section page uses the window section images.
          Openings.DoorRepSectionPage repSection = new Openings.DoorRepSectionPage();
          // Bound to the same data object.
          repSection.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large window section image.
          repSection.ListImage = ResourceHelper.LoadBitmap("imgWindowRepSection32");
          // Small window section image.
          repSection.TreeImage = ResourceHelper.LoadBitmap("imgWindowRepSection16");
          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Top view first.
            e.ParentPageNode.PageNodes.Add(repTopView);
            // Section second.
            e.ParentPageNode.PageNodes.Add(repSection);
          }
          else // could even be empty
          {
            // Same order without a parent node.
            e.PageContainer.PageNodes.Add(repTopView);
            // Section second.
            e.PageContainer.PageNodes.Add(repSection);
          }
        }
        else if (sender is CyAEC.Elements.Openings.BaseHoleProperties)
        {
          // Hole data page, for wall and ceiling holes alike.
          Openings.HolePropertiesPage holePage = new Openings.HolePropertiesPage();
          // Bound to the hole data object.
          holePage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large hole image.
          holePage.ListImage = ResourceHelper.LoadBitmap("imgBaseHole32");
          // Small hole image.
          holePage.TreeImage = ResourceHelper.LoadBitmap("imgBaseHole16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(holePage);
          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(holePage);
          }
        }
        else if (sender is CyAEC.Elements.Openings.HoleRepresentationProperties)
        {
          // Hole top view page.
          Openings.HoleRepTopViewPage holeRepTopView = new Openings.HoleRepTopViewPage();
          // Bound to the hole representation data.
          holeRepTopView.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large hole top view image.
          holeRepTopView.ListImage = ResourceHelper.LoadBitmap("imgHoleRepTopView32");
          // Small hole top view image.
          holeRepTopView.TreeImage = ResourceHelper.LoadBitmap("imgHoleRepTopView16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(holeRepTopView);
          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(holeRepTopView);
          }
        }
        else if (sender is CyAEC.Elements.Openings.BaseCutOutProperties)
        {
          // Cut-out data page.
          Openings.CutOutPropertiesPage cutOutPage = new Openings.CutOutPropertiesPage();
          // Bound to the cut-out data object.
          cutOutPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large cut-out image.
          cutOutPage.ListImage = ResourceHelper.LoadBitmap("imgBaseCutOut32");
          // Small cut-out image.
          cutOutPage.TreeImage = ResourceHelper.LoadBitmap("imgBaseCutOut16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(cutOutPage);
          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(cutOutPage);
          }
        }
        else if (sender is CyAEC.Elements.Openings.CutOutRepresentationProperties)
        {
          // Cut-out top view page.
          Openings.CutOutRepTopViewPage cutOutRepTopView = new Openings.CutOutRepTopViewPage();
          // Bound to the cut-out representation data.
          cutOutRepTopView.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large cut-out top view image.
          cutOutRepTopView.ListImage = ResourceHelper.LoadBitmap("imgCutOutRepTopView32");
          // Small cut-out top view image.
          cutOutRepTopView.TreeImage = ResourceHelper.LoadBitmap("imgCutOutRepTopView16");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(cutOutRepTopView);
          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(cutOutRepTopView);
          }
        }

        else if (sender is CyAEC.Elements.Floor.BaseFloorProperties)
        {
          // The floor page gets only a list image; no tree image is set.
          Floor.FloorPropertiesPage floorPage = new Floor.FloorPropertiesPage();

          // We want to be able to test the types and thersefore need the object...
          floorPage.SetDataReference(sender as CyGUI.Base.CyDialogData);

          // Large floor image.
          floorPage.ListImage = ResourceHelper.LoadBitmap("imgFloor32");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
            e.ParentPageNode.PageNodes.Add(floorPage);
          else // could even be empty
            e.PageContainer.PageNodes.Add(floorPage);

        }
        
        else if (sender is CyAEC.Elements.Grids.BaseGridRowElementProperties)
        {
          // Grid row pages are built here although no grid properties objects are registered in
          // Initialize. The 32-pixel image is used for both slots.
          Grids.GridRowElementPropertiesPage gridElementPage = new Grids.GridRowElementPropertiesPage(true);
          // Bound to the grid row data object.
          gridElementPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large grid row image.
          gridElementPage.ListImage = ResourceHelper.LoadBitmap("imgGridRow32");
          // The large image also fills the tree slot.
          gridElementPage.TreeImage = ResourceHelper.LoadBitmap("imgGridRow32");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(gridElementPage);

          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(gridElementPage);
          }
        }

        else if (sender is CyAEC.Elements.Grids.BaseGridColumnElementProperties)
        {
          // Grid column page. The 32-pixel image also fills the tree slot.
          Grids.GridColumnElementPropertiesPage gridElementPage = new Grids.GridColumnElementPropertiesPage(true);
          // Bound to the grid column data object.
          gridElementPage.SetDataReference(sender as CyGUI.Base.CyDialogData);
          // Large grid column image.
          gridElementPage.ListImage = ResourceHelper.LoadBitmap("imgGridColumn32");
          // The large image also fills the tree slot.
          gridElementPage.TreeImage = ResourceHelper.LoadBitmap("imgGridColumn32");

          // If we have a parent page containr place the page as child
          if (e.ParentPageNode != null)
          {
            // Added under the parent node.
            e.ParentPageNode.PageNodes.Add(gridElementPage);

          }
          else // could even be empty
          {
            // Added at the top level.
            e.PageContainer.PageNodes.Add(gridElementPage);
          }
        }
      }
    }

    /// <summary>
    /// Attached to ApplicationClosing in Initialize. It never sets Cancel, so it never stops the
    /// application from closing.
    /// </summary>
    static void PrePlugInOnApplicationClosing(System.ComponentModel.CancelEventArgs a)
    {
    }

    // *****************************
    //
    #region Variables
    private readonly string PlugInName = ResourceHelper.GetString("PlugInName");
    /// <summary>
    /// Resource strings are read when the instance is created.
    /// </summary>
    private readonly string PlugInDescription = ResourceHelper.GetString("PlugInDescription");
    /// <summary>
    /// Localized author text.
    /// </summary>
    private readonly string PlugInAuthor = ResourceHelper.GetString("PlugInAuthor");
    private readonly string PlugInVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

    /// <summary>
    /// Static and readonly: the list object is shared by all instances, but its contents are
    /// cleared and refilled by every constructor call.
    /// </summary>
    private static readonly ImageList toolImageList = new ImageList();
    /// <summary>
    /// Each index is assigned from the return value of Images.Add in the constructor, and stays 0
    /// if loading stopped before it.
    /// </summary>
    private static int btnBearerCategoryImgIndex;
    private static int btnWallOuterImgIndex;
    private static int btnWallCarryingInnerImgIndex;
    private static int btnWallNotCarryingInnerImgIndex;
    private static int btnWallLightWeightInnerImgIndex;
    private static int btnWallMoveableInnerImgIndex;
    private static int btnWallDivideRoomImgIndex;
    /// <summary>
    /// btnWallFacadeImgIndex is loaded but not assigned to any tool.
    /// </summary>
    private static int btnWallFacadeImgIndex;
    private static int btnWallHow1ImgIndex;
    private static int btnWallHow2ImgIndex;
    private static int btnWallHow3ImgIndex;
    private static int btnWallHow4ImgIndex;
    private static int btnSupportEllipticalImgIndex;
    private static int btnSupportRectImgIndex;
    private static int btnCeilingImgIndex;
    private static int btnWindowImgIndex;
    private static int btnWindowConstructionImgIndex;
    private static int btnDefaultHowFreeImgIndex;
    private static int btnDefaultHowRectImgIndex;
    private static int btnDefaultHowCircleImgIndex;
    private static int btnDefaultHowPolygonImgIndex;
    /// <summary>
    /// Loaded but not used by any tool.
    /// </summary>
    private static int btnDefaultHowRelativeImgIndex;
    private static int btnDoorImgIndex;
    private static int btnHoleWallImgIndex;
    private static int btnHoleCeilingImgIndex;
    private static int btnCutOutImgIndex;
    private static int btnChimneyImgIndex;
    private static int btnBearerUnderImgIndex;
    private static int btnBearerUpstandImgIndex;
    private static int btnBearerHow1ImgIndex;
    private static int btnBearerHow2ImgIndex;

    //
    private static int btnEditWallImgIndex;
    private static int btnEditWallHow1ImgIndex;
    private static int btnEditWallHow2ImgIndex;
    private static int btnEditWallHow3ImgIndex;
    private static int btnEditWallHow4ImgIndex;
    private static int btnEditWallHow5ImgIndex;

    //
    private static int btnEditBuildingImgIndex;
    private static int btnEditBuildingHow1ImgIndex;
    private static int btnEditBuildingHow2ImgIndex;
    private static int btnEditBuildingHow3ImgIndex;
    private static int btnEditBuildingHow4ImgIndex;
    private static int btnEditBuildingHow5ImgIndex;
    private static int btnEditBuildingHow6ImgIndex;
    private static int btnEditBuildingHow7ImgIndex;
    private static int btnEditBuildingHow8ImgIndex;
    //
    private static int btnCeilingOnOffImgIndex;
    /// <summary>
    /// Shared by the foundation category and the strip foundation sub tool.
    /// </summary>
    private static int imgStripFoundationCategory;
    private static int imgSingleFoundationCategory;
    /// <summary>
    /// Base plate image.
    /// </summary>
    private static int imgBasePlate16;
    private static int imgCircleCenterRadius;
    private static int imgCircleTwoPointsDiameter;
    private static int imgCircleThreePoints;

    #endregion
    // *****************************
  }
}
