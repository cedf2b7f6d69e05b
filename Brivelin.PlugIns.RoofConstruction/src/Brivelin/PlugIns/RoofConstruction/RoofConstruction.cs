/*
 * Registers the roof-construction plug-in with the host. The constructor fills a shared static
 * image list and hooks static application events. Initialize, which receives the host interface,
 * builds the tool tree for roofs, dormers, roof windows and solar panels, plus the cladding toggle
 * button, property objects, a timber-list menu entry and specialized placement tools, reading the
 * static INDEX_ fields the constructor set to choose each tool's icon. Tool clicks check the view
 * and then push a new interactive tool onto the document's tool stack. The host's
 * AddingDialogPages event is answered by type-testing the properties object and attaching page
 * trees. Paste and dormer-move events both build a wall-aware dormer tool from one dormer's
 * dormer, wall and layout properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Model.Sources;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using System.Reflection;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.Elements.Beams;

using INT = System.Int32;
using REAL = System.Double;
using Brivelin.CyMath;
using Brivelin.CyVisu.GDS;
using Brivelin.CyAEC;
using Brivelin.PlugIns.RoofConstruction.Dormers;
using Brivelin.PlugIns.RoofConstruction.Openings;
using Brivelin.PlugIns.RoofConstruction.RoofPanels;
using DormerShapeTools;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction
{
	#region RoofConstruction

	/// <summary>
	/// PlugIn for RoofConstruction
	/// </summary>
	public class RoofConstruction : IPlugIn
	{
		#region globals

		/// <summary>
		/// Resource strings are read once when the instance is created; the Name, Description and
		/// Author properties below return these stored values rather than reading the resources
		/// again.
		/// </summary>
		readonly string m_strName = ResourceHelper.GetString("PlugInName");
		readonly string m_strDescription = ResourceHelper.GetString("PlugInDescription");
		readonly string m_strAuthor = ResourceHelper.GetString("PlugInAuthor");
		readonly string m_strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		/// <summary>
		/// Static, so every instance shares one image list. The constructor clears and refills it,
		/// and Initialize hands it to both the ribbon category and the toolbar, so every INDEX_
		/// value below is a position in this one list.
		/// </summary>
		static readonly ImageList mImageList = new ImageList();
		/// <summary>
		/// Positions in mImageList, assigned by the constructor in the order the bitmaps are added.
		/// Each ToolImageIndex set in Initialize reads one of them.
		/// </summary>
		static INT INDEX_CATEGORY;
		static INT INDEX_TOOL_ROOF_INSERT;
		static INT INDEX_SUB_TOOL_INSERT_ROOF_RECTANGLE;
		static INT INDEX_SUB_TOOL_INSERT_ROOF_POLYGON;
		static INT INDEX_SUB_TOOL_INSERT_ROOF_AUTOMATIC;
		static INT INDEX_SUB_TOOL_DORMER_SHED;
		static INT INDEX_SUB_TOOL_DORMER_GABLE;
		static INT INDEX_SUB_TOOL_DORMER_TRIANGLE;
		static INT INDEX_SUB_TOOL_DORMER_HIP;
		static INT INDEX_SUB_TOOL_DORMER_TRAPEZ;
		static INT INDEX_SUB_TOOL_DORMER_ARC;
		static INT INDEX_SUB_TOOL_DORMER_EYEBROW;
		static INT INDEX_SUB_TOOL_DORMER_HOW_1;
		static INT INDEX_SUB_TOOL_DORMER_HOW_2_POINTS;
		static INT INDEX_TOOL_ROOF_WINDOW;
		static INT INDEX_TOOL_SOLAR_PANEL;
		static INT INDEX_TOOL_ROOF_WINDOW_HOW_FREE;
		static INT INDEX_TOOL_ROOF_WINDOW_HOW_RELATIVE;
		static INT INDEX_TOOL_SOLAR_PANEL_HOW_MATRIX;
		static INT INDEX_TOOL_CLADDING_ON_OFF;

		#endregion

		#region contructor/destructor/IPlugIn Implementierung

		/// <summary>
		/// Initializes a new instance of the <see cref="RoofConstruction"/> class.
		/// </summary>
		public RoofConstruction()
		{
			#region image initialization

			// Magenta is the mask colour for most bitmaps added below: pixels of that colour are
			// drawn as transparent.
			mImageList.TransparentColor = System.Drawing.Color.Magenta;
			// The list is cleared first so that the Add calls start at 0, which keeps the stored
			// indices the same each time an instance is constructed.
			mImageList.Images.Clear();

			// Images.Add returns the position of the new image. After the clear this call yields
			// 0, and the next call yields 1 even though it loads the same bitmap, so the category
			// and the roof-insert tool get separate entries.
			INDEX_CATEGORY = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.insertRoofShape.bmp"), mImageList.TransparentColor);
			INDEX_TOOL_ROOF_INSERT = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.insertRoofShape.bmp"), mImageList.TransparentColor);
			// Positions continue in sequence: rectangle is 2, polygon 3 and automatic 4. The seven
			// dormer images follow at 5 to 11, then the two how-to images at 12 and 13.
			INDEX_SUB_TOOL_INSERT_ROOF_RECTANGLE = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.howRoofRect.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_INSERT_ROOF_POLYGON = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.howRoofPoly.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_INSERT_ROOF_AUTOMATIC = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.howRoofAuto.bmp"), mImageList.TransparentColor);

			// The dormer bitmaps are embedded resources, looked up relative to this class's
			// namespace through the Bitmap(Type, string) constructor. The image for the first
			// how-to tool comes from ResourceHelper instead.
			INDEX_SUB_TOOL_DORMER_SHED = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerShed.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_GABLE = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerGable.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_TRIANGLE = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerTriangle.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_HIP = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerHip.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_TRAPEZ = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerTrapezoidal.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_ARC = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerArc.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_EYEBROW = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerEyebrow.bmp"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_HOW_1 = mImageList.Images.Add(ResourceHelper.LoadBitmap("imgDormerHow1"), mImageList.TransparentColor);
			INDEX_SUB_TOOL_DORMER_HOW_2_POINTS = mImageList.Images.Add(new System.Drawing.Bitmap(typeof(RoofConstruction), "Images.DormerHow2Points.bmp"), mImageList.TransparentColor);

			// The roof window and solar panel icons take positions 14 and 15 and come from
			// ResourceHelper bitmaps rather than embedded files. The three how-to icons follow at
			// 16, 17 and 18, and the cladding toggle icon is at 19.
			INDEX_TOOL_ROOF_WINDOW = mImageList.Images.Add(ResourceHelper.LoadBitmap("btnRoofWindow"), mImageList.TransparentColor);
			INDEX_TOOL_SOLAR_PANEL = mImageList.Images.Add(ResourceHelper.LoadBitmap("btnSolarPanel"), mImageList.TransparentColor);
			
			INDEX_TOOL_ROOF_WINDOW_HOW_FREE = mImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowFree"), mImageList.TransparentColor);
			// This image and the cladding icon are added with Color.Transparent as their mask
			// instead of the list's magenta.
			INDEX_TOOL_SOLAR_PANEL_HOW_MATRIX = mImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowMatrix"), System.Drawing.Color.Transparent);
			INDEX_TOOL_ROOF_WINDOW_HOW_RELATIVE = mImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowRelative"), mImageList.TransparentColor);
			INDEX_TOOL_CLADDING_ON_OFF = mImageList.Images.Add(ResourceHelper.LoadBitmap("imgCladdingOnOff"), System.Drawing.Color.Transparent);

			#endregion

			#region event connections

			// These events are static. OnConvertRoof passes a document object that
			// BaseRoof_ConvertRoofOn forwards to BaseRoofShape.
			BaseRoof.OnConvertRoof += BaseRoof_ConvertRoofOn;

			// Both document events lead to handlers that attach the properties-dialog reroute
			// handler to that particular document.
			CyCore.Application.DocManager.DocumentCreated += Document_Created;
			CyCore.Application.DocManager.DocumentLoaded += Document_Loaded;

			// Pasting copied objects is intercepted so that a pasted dormer is placed again
			// through a dormer tool; see Document_Different_PasteObjects.
			Document.PasteCopiedObject += Document_Different_PasteObjects;

			// AECEvents
			BaseDormerShape.DormerMove += Document_DormerMove;

			#endregion
		}

		/// <summary>
		/// die Initialisierung der Plugin Tools usw.
		/// </summary>
		/// <param name="plugInHost">the plugin host interface</param>
		public void Initialize(IPlugInHost plugInHost)
		{
			#region register all object types from Roof.Dll

			// Dachkategorie Initialisieren
			string sRoofCategoryName = ResourceHelper.GetString("strCategoryRoofConstruction");
			// The lookup is called with false as its second argument. When no category with this
			// localized name exists, a new one is built, so the object types registered below
			// always have a category.
			BaseObjectCategory roofCategory = CyCore.Application.Categories.FindCategoryByName(sRoofCategoryName, false);
			if (roofCategory == null)
				roofCategory = new BaseObjectCategory(null, sRoofCategoryName, true, true, true);

			// register Objekttypen
			Type roofShapeType = typeof(BaseRoofShape);
			// Roof shapes and dormer shapes are registered under the same category. The tools
			// built below attach to these types by Type. The next statement keys three sub-type
			// names (cladding, structure, details) to BaseRoofShape.
			plugInHost.RegisterBaseObjectType(roofCategory, roofShapeType, ResourceHelper.GetString("strRoof"), true);
			plugInHost.RegisterBaseObjectType(roofCategory, typeof(BaseDormerShape), ResourceHelper.GetString("strDormerDetails"), true);
			
			// define and register category sub types
			roofCategory.BaseObjectSubTypes.Add(roofShapeType, new [] { ResourceHelper.GetString("strRoofCladding"),
                                                                       ResourceHelper.GetString("strRoofStructure"),
                                                                       ResourceHelper.GetString("strRoofDetails")});

			#endregion

			#region create Category and Tools (here)

			// create Toolbar and Tools
			CategoryToolsData categoryTool = new CategoryToolsData(ResourceHelper.GetGuid("RoofConstruction"));
			// This is the category header for the ribbon. It shares mImageList with the toolbar,
			// and INDEX_CATEGORY selects its icon from that list.
			categoryTool.CategoryPlugIn = this;
			categoryTool.CategoryAndToolsImageList = mImageList;
			categoryTool.CategoryImageIndex = INDEX_CATEGORY;
			categoryTool.CategoryName = ResourceHelper.GetString("CategoryName");
			categoryTool.CategoryToolTipText = categoryTool.CategoryName;

			// Tool
			categoryTool.CategoryTools = new ToolsDataList();

			// Top-level push button that groups the roof insertion sub-tool. Its SubOrHowTools
			// list is created here so that the sub-tool can be appended to it.
			ToolsData btnRoofInsert = new ToolsData(ResourceHelper.GetGuid("mt_RoofInsert"));
			btnRoofInsert.ToolName = ResourceHelper.GetString("strRoofInsert");
			btnRoofInsert.ToolType = ToolsData.TypeOfTool.PUSH_BUTTON;
			btnRoofInsert.ToolImageIndex = INDEX_TOOL_ROOF_INSERT;
			btnRoofInsert.ToolTipText = btnRoofInsert.ToolName;
			btnRoofInsert.SubOrHowTools = new ToolsDataList();
			categoryTool.CategoryTools.Add(btnRoofInsert);
			
			// Sub-Tool for Roof
			ToolsData btnInsertRoof = new ToolsData(ResourceHelper.GetGuid("st_insertRoof"));
			// The sub-tool is bound to BaseRoofShape. It owns the three how-tools that set the way
			// the roof outline is entered.
			btnInsertRoof.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnInsertRoof.ToolName = ResourceHelper.GetString("insertRoofShape");
			btnInsertRoof.ToolTipText = btnInsertRoof.ToolName;
			btnInsertRoof.ToolImageIndex = INDEX_TOOL_ROOF_INSERT;
			btnInsertRoof.AttachToBaseObjectType(typeof(BaseRoofShape));
			btnRoofInsert.SubOrHowTools.Add(btnInsertRoof);
			
			// how-tools
			ToolsData btnRoofHowRect = new ToolsData(ResourceHelper.GetGuid("ht_howRoofRect"));
			btnRoofHowRect.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnRoofHowRect.ToolName = ResourceHelper.GetString("howRoofRect");
			btnRoofHowRect.ToolTipText = btnRoofHowRect.ToolName;
			btnRoofHowRect.ToolImageIndex = INDEX_SUB_TOOL_INSERT_ROOF_RECTANGLE;
			// Each how-tool's click handler pushes a different roof tool: a rectangle tool, a
			// polygon tool, or the one-point automatic tool.
			btnRoofHowRect.ToolClickHandler += RoofRectangle_OnClick;			

			// SubOrHowTools of btnInsertRoof is not set above, so it is created the first time it
			// is needed. The same check is repeated before each later add.
			if (btnInsertRoof.SubOrHowTools == null) 
                btnInsertRoof.SubOrHowTools = new ToolsDataList();
			btnInsertRoof.SubOrHowTools.Add(btnRoofHowRect);

			ToolsData btnRoofHowPoly = new ToolsData(ResourceHelper.GetGuid("ht_howRoofPoly"));
			btnRoofHowPoly.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnRoofHowPoly.ToolName = ResourceHelper.GetString("howRoofPoly");
			btnRoofHowPoly.ToolTipText = btnRoofHowPoly.ToolName;
			btnRoofHowPoly.ToolImageIndex = INDEX_SUB_TOOL_INSERT_ROOF_POLYGON;
			btnRoofHowPoly.ToolClickHandler += RoofPolygon_OnClick;			

			if (btnInsertRoof.SubOrHowTools == null) btnInsertRoof.SubOrHowTools = new ToolsDataList();
			btnInsertRoof.SubOrHowTools.Add(btnRoofHowPoly);

			ToolsData btnRoofHowAuto = new ToolsData(ResourceHelper.GetGuid("ht_howRoofAuto"));
			btnRoofHowAuto.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnRoofHowAuto.ToolName = ResourceHelper.GetString("howRoofAuto");
			btnRoofHowAuto.ToolTipText = btnRoofHowAuto.ToolName;
			btnRoofHowAuto.ToolImageIndex = INDEX_SUB_TOOL_INSERT_ROOF_AUTOMATIC;
			// Automatic placement maps to RoofToolOnePoint. That tool is built without the extra
			// null and exclusive-mode arguments that the rectangle and polygon tools receive.
			btnRoofHowAuto.ToolClickHandler += RoofOnePoint_OnClick;			

			if (btnInsertRoof.SubOrHowTools == null) btnInsertRoof.SubOrHowTools = new ToolsDataList();
			btnInsertRoof.SubOrHowTools.Add(btnRoofHowAuto);

			// Dachgaupe
			ToolsData btnDormer = new ToolsData(ResourceHelper.GetGuid("Dormers"));
			// The dormer push button uses the gable image. Each of its sub-tools binds
			// BaseDormerShape together with one eDormerTypes value as its sub-type.
			btnDormer.ToolName = ResourceHelper.GetString("Dormers");
			btnDormer.ToolType = ToolsData.TypeOfTool.PUSH_BUTTON;
			btnDormer.ToolImageIndex = INDEX_SUB_TOOL_DORMER_GABLE;
			btnDormer.ToolTipText = btnDormer.ToolName;
			btnDormer.SubOrHowTools = new ToolsDataList();
			categoryTool.CategoryTools.Add(btnDormer);

			ToolsData btnDormerGable = new ToolsData(ResourceHelper.GetGuid("DormerGable"));
			btnDormerGable.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerGable.ToolName = ResourceHelper.GetString("DormerGable");
			btnDormerGable.ToolTipText = btnDormerGable.ToolName;
			btnDormerGable.ToolImageIndex = INDEX_SUB_TOOL_DORMER_GABLE;
			// The second argument casts the dormer kind to int, so each sub-tool targets a single
			// dormer kind of the same object type. The seven kinds are added in the order gable,
			// shed, hip, triangular, trapezoidal, arc and eyebrow.
			btnDormerGable.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Gable);
			btnDormer.SubOrHowTools.Add(btnDormerGable);

			ToolsData btnDormerShed = new ToolsData(ResourceHelper.GetGuid("DormerShed"));
			btnDormerShed.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerShed.ToolName = ResourceHelper.GetString("DormerShed");
			btnDormerShed.ToolTipText = btnDormerShed.ToolName;
			btnDormerShed.ToolImageIndex = INDEX_SUB_TOOL_DORMER_SHED;
			btnDormerShed.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Shed);
			btnDormer.SubOrHowTools.Add(btnDormerShed);

			ToolsData btnDormerHip = new ToolsData(ResourceHelper.GetGuid("DormerHip"));
			btnDormerHip.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerHip.ToolName = ResourceHelper.GetString("DormerHip");
			btnDormerHip.ToolTipText = btnDormerHip.ToolName;
			btnDormerHip.ToolImageIndex = INDEX_SUB_TOOL_DORMER_HIP;
			btnDormerHip.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Hip);
			btnDormer.SubOrHowTools.Add(btnDormerHip);

			ToolsData btnDormerTriangular = new ToolsData(ResourceHelper.GetGuid("DormerTriangle"));
			btnDormerTriangular.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerTriangular.ToolName = ResourceHelper.GetString("DormerTriangle");
			btnDormerTriangular.ToolTipText = btnDormerTriangular.ToolName;
			btnDormerTriangular.ToolImageIndex = INDEX_SUB_TOOL_DORMER_TRIANGLE;
			btnDormerTriangular.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Triangular);
			btnDormer.SubOrHowTools.Add(btnDormerTriangular);

			ToolsData btnDormerTrapezoidal = new ToolsData(ResourceHelper.GetGuid("DormerTrapezoidal"));
			btnDormerTrapezoidal.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerTrapezoidal.ToolName = ResourceHelper.GetString("DormerTrapez");
			btnDormerTrapezoidal.ToolTipText = btnDormerTrapezoidal.ToolName;
			btnDormerTrapezoidal.ToolImageIndex = INDEX_SUB_TOOL_DORMER_TRAPEZ;
			btnDormerTrapezoidal.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Trapezoidal);
			btnDormer.SubOrHowTools.Add(btnDormerTrapezoidal);

			ToolsData btnDormerArc = new ToolsData(ResourceHelper.GetGuid("DormerArc"));
			btnDormerArc.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerArc.ToolName = ResourceHelper.GetString("DormerArc");
			btnDormerArc.ToolTipText = btnDormerArc.ToolName;
			btnDormerArc.ToolImageIndex = INDEX_SUB_TOOL_DORMER_ARC;
			btnDormerArc.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Arc);
			btnDormer.SubOrHowTools.Add(btnDormerArc);

			ToolsData btnDormerEyebrow = new ToolsData(ResourceHelper.GetGuid("DormerEyebrow"));
			btnDormerEyebrow.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnDormerEyebrow.ToolName = ResourceHelper.GetString("DormerEyebrow");
			btnDormerEyebrow.ToolTipText = btnDormerEyebrow.ToolName;
			btnDormerEyebrow.ToolImageIndex = INDEX_SUB_TOOL_DORMER_EYEBROW;
			btnDormerEyebrow.AttachToBaseObjectType(typeof(BaseDormerShape), (int)eDormerTypes.Eyebrow);
			btnDormer.SubOrHowTools.Add(btnDormerEyebrow);

			// Placement by a single point. This instance and the two-point one below are shared
			// how-tools for every dormer kind.
			ToolsData dormerHow1 = new ToolsData(ResourceHelper.GetGuid("DormerHow1"));
			dormerHow1.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			dormerHow1.ToolName = ResourceHelper.GetString("DormerHow1");
			dormerHow1.ToolTipText = dormerHow1.ToolName;
			dormerHow1.ToolImageIndex = INDEX_SUB_TOOL_DORMER_HOW_1;
			dormerHow1.ToolClickHandler += DormerShapeOnePoint_OnClick;

			// Built from a fixed GUID literal, whereas the other tools in this method get their
			// IDs from ResourceHelper.GetGuid.
			ToolsData dormerHow2P = new ToolsData(new Guid("{7D426692-636A-4B48-8075-47F35D6B23AD}"));
			dormerHow2P.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			dormerHow2P.ToolName = ResourceHelper.GetString("DormerHow2P");
			dormerHow2P.ToolTipText = dormerHow2P.ToolName;
			dormerHow2P.ToolImageIndex = INDEX_SUB_TOOL_DORMER_HOW_2_POINTS;
			dormerHow2P.ToolClickHandler += DormerShapeTwoPoints_OnClick;

			// Adds the same two ToolsData instances under each of the seven dormer sub-tools.
			// Their click handlers turn the guid they receive into a dormer kind with
			// GetDormerType and fall back to Gable.
			foreach (ToolsData dormer in btnDormer.SubOrHowTools)
			{
				// None of the dormer sub-tools has a list yet at this point, so each one gets a
				// new list here.
				if (dormer.SubOrHowTools == null) dormer.SubOrHowTools = new ToolsDataList();
				dormer.SubOrHowTools.Add(dormerHow1);
				dormer.SubOrHowTools.Add(dormerHow2P);
			}

			// Dachfensterwerkzeug
			ToolsData roofWindowTool = new ToolsData(ResourceHelper.GetGuid("RoofWindowTool"));
			// The roof window tool binds BaseRoofWindow with sub-type 0 and offers a single
			// how-tool, for free placement.
			roofWindowTool.ToolName = ResourceHelper.GetString("strRoofWindowToolName");
			roofWindowTool.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			roofWindowTool.ToolImageIndex = INDEX_TOOL_ROOF_WINDOW;
			roofWindowTool.ToolTipText = roofWindowTool.ToolName;
			// Sub-type 0 here matches the sub-type given to BaseOpeningProperties below, so the
			// tool and its opening properties refer to the same type and sub-type pair.
			roofWindowTool.AttachToBaseObjectType(typeof(BaseRoofWindow), 0);
			roofWindowTool.SubOrHowTools = new ToolsDataList();
			categoryTool.CategoryTools.Add(roofWindowTool);
			
			// Dachfenster Platzierung frei
			ToolsData btnRoofWindowFree = new ToolsData(ResourceHelper.GetGuid("RoofWindowHowFree"));
			btnRoofWindowFree.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnRoofWindowFree.ToolName = ResourceHelper.GetString("strHowPlaceFree");
			btnRoofWindowFree.ToolTipText = btnRoofWindowFree.ToolName;
			btnRoofWindowFree.ToolImageIndex = INDEX_TOOL_ROOF_WINDOW_HOW_FREE;
			btnRoofWindowFree.ToolClickHandler += FreeRoofWindowTool_OnClick;

			roofWindowTool.SubOrHowTools.Add(btnRoofWindowFree);

			// Registrierung der Eigenschaften des Dachfenster
			plugInHost.RegisterBasePropertiesObject(new BaseRoofWindowProperties());
			// Opening properties for roof windows are registered with the same type and sub-type 0
			// that the tool attaches to.
			plugInHost.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseRoofWindow), 0));
			plugInHost.RegisterBasePropertiesObject(new RoofWindowRepresentationProperties());
			// This is a static cursor hook. Its handler replaces the cursor only when the object
			// asking for it is a BaseRoofWindow.
			BaseObject.CursorRequest += BaseObject_RoofWindow_OnRequestCursor;

			// Solarpanelwerkzeug
			ToolsData solarPanelTool = new ToolsData(ResourceHelper.GetGuid("SolarPanelTool"));
			solarPanelTool.ToolName = ResourceHelper.GetString("strSolarPanelToolName");
			solarPanelTool.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			solarPanelTool.ToolImageIndex = INDEX_TOOL_SOLAR_PANEL;
			solarPanelTool.ToolTipText = solarPanelTool.ToolName;
			// The solar panel tool binds BaseSolarPanel with sub-type 0, the same pair used for
			// the RoofPanelRepresentationProperties registered below.
			solarPanelTool.AttachToBaseObjectType(typeof(BaseSolarPanel), 0);
			// The solar panel tool gets two how-tools: matrix placement first and free placement
			// second, added in that order below.
			solarPanelTool.SubOrHowTools = new ToolsDataList(2);
			categoryTool.CategoryTools.Add(solarPanelTool);
			
			// Solarpaneel Platzierung Matrix
			ToolsData btnSolarPanelMatrix = new ToolsData(ResourceHelper.GetGuid("SolarPanelHowMatrix"));
			btnSolarPanelMatrix.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnSolarPanelMatrix.ToolName = ResourceHelper.GetString("strHowPlaceMatrix");
			btnSolarPanelMatrix.ToolTipText = btnSolarPanelMatrix.ToolName;
			btnSolarPanelMatrix.ToolImageIndex = INDEX_TOOL_SOLAR_PANEL_HOW_MATRIX;
			// Matrix placement pushes a PanelMatrixTool, and free placement pushes a
			// SolarPanelTool.
			btnSolarPanelMatrix.ToolClickHandler += MatrixSolarPanelTool_OnClick;
			
			solarPanelTool.SubOrHowTools.Add(btnSolarPanelMatrix);

			// Solarpaneel Platzierung frei
			ToolsData btnSolarPanelFree = new ToolsData(ResourceHelper.GetGuid("SolarPanelHowFree"));
			btnSolarPanelFree.ToolType = ToolsData.TypeOfTool.SUB_TOOL;
			btnSolarPanelFree.ToolName = ResourceHelper.GetString("strHowPlaceFree");
			btnSolarPanelFree.ToolTipText = btnSolarPanelFree.ToolName;
			// Free solar placement reuses the roof window's free-placement icon.
			btnSolarPanelFree.ToolImageIndex = INDEX_TOOL_ROOF_WINDOW_HOW_FREE;
			btnSolarPanelFree.ToolClickHandler += FreeSolarPanelTool_OnClick;
			
			solarPanelTool.SubOrHowTools.Add(btnSolarPanelFree);

			// Registrierung der Eigenschaften des Solarpaneels
			plugInHost.RegisterBasePropertiesObject(new BaseSolarPanelProperties());
			plugInHost.RegisterBasePropertiesObject(new RoofPanelRepresentationProperties(typeof(BaseSolarPanel), 0));
			// A second handler on the same static cursor event; it reacts only to BaseSolarPanel.
			BaseObject.CursorRequest += BaseObject_RoofPanel_OnRequestCursor;

			#region Toolbar (sofern gewünscht)

			// A separate toolbar entry for the cladding toggle. It shares mImageList with the
			// category.
			ToolbarToolsData toolbar = new ToolbarToolsData(ApplicationToolbars.Toolbar);
			toolbar.ParentPlugIn = this;
			toolbar.ToolbarToolsImageList = mImageList;
			toolbar.ToolbarTools = new ToolsDataList(1);

			// Toolbutton (ver-/entstecken)
            var btnCladdingOnOff = new ToolsData(ResourceHelper.GetGuid("CladdingOnOff"));
			btnCladdingOnOff.ToolName = ResourceHelper.GetString("strCladdingOnOff");
			// A toggle-type tool. Each click runs RoofCladdingVisibilityTool_OnClick, which flips
			// the cladding-related visibility state of the view that was clicked.
			btnCladdingOnOff.ToolType = ToolsData.TypeOfTool.TOOL_TOGGLE;
			btnCladdingOnOff.ToolImageIndex = INDEX_TOOL_CLADDING_ON_OFF;
			btnCladdingOnOff.ToolTipText = btnCladdingOnOff.ToolName;
			btnCladdingOnOff.DisplayStyle = ToolsData.ToolStyle.ImageAndText;
			// The button shows both its image and its text. The handler receives the view and the
			// tool's guid, but does not use the guid.
			btnCladdingOnOff.ToolClickHandler += RoofCladdingVisibilityTool_OnClick;

			toolbar.ToolbarTools.Add(btnCladdingOnOff);

			// After the toolbar is added, the same tool is also placed in the View ribbon tab's
			// ViewType group and on the quick access toolbar, in both cases by its ToolID.
			plugInHost.ToolbarAddTools(toolbar);
			plugInHost.RibbonTabAddExistingTool(btnCladdingOnOff.ToolID.ToString(),
                                                ApplicationRibbonTabs.View.ToString(),
                                                ViewRibbonGroups.ViewType.ToString());
			plugInHost.QuickAccessToolBarAddExistingTools(btnCladdingOnOff.ToolID);

			#endregion

			// eigentliche kategorie zufügen
			plugInHost.CategoryAddTools(categoryTool, ApplicationRibbonTabs.BuildingCreation, BuildingRibbonGroups.BuildingRoof.ToString());

			#endregion

			#region Objekt Properties-Dialoge (bestimmte Bemaßungen, wie von Wänden)

			//--- Roof
			// Registrierung der Eigenschaften des Dachs 
			plugInHost.RegisterBasePropertiesObject(new RoofShapeProperties());

			//--- Dormer
			// Registrierung der Eigenschaften der Dachgauben 
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Shed));
			// One DormerShapeProperties is registered per dormer kind, seven in all, matching the
			// seven dormer sub-tools built above.
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Arc));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Eyebrow));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Gable));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Hip));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Trapezoidal));
			plugInHost.RegisterBasePropertiesObject(new DormerShapeProperties(eDormerTypes.Triangular));

			// registration of one walls properties
			plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Front), false));
			// The front, left and right walls of a dormer each get their own wall properties, and,
			// in the next group, their own layout properties. Each is keyed by BaseDormerShape and
			// the sub-type that BaseDormer.WallSubType returns.
			plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Left), false));
			plugInHost.RegisterBasePropertiesObject(new BaseWallProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Right), false));
			
			plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Front), false));
			plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Left), false));
			plugInHost.RegisterBasePropertiesObject(new BaseLayoutProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(WallLocation.Right), false));

			// add dialog pages
			BaseProperties.AddingDialogPages += BaseProperties_AddingRoofPages_OnAdding;

			#endregion

			#region Timberlist
			
			// Timber-list entry under the Statistics menu. Its handler, MenuEntry_Click, gathers
			// roofs and beams and shows the list.
			var entryTimber = new PlugInMenuEntry(this, ResourceHelper.GetString("menuTimberList"),
                MenuCategories.Statistics, SubMenuCategories.MenuStatisticTimberList, MenuEntry_Click);
			// The entry is active only while a document is open, because the click handler reads
			// the active view's document.
			entryTimber.Activate = MenuEntryActivation.DocumentOpen;
			plugInHost.MenuAddEntry(entryTimber);

			#endregion

			#region Specialized Tools

			// When the IO categories contain a roof window or roof panel category, placing objects
			// of that category uses RoofWindowTool or SolarPanelTool. A null lookup leaves the
			// mapping unchanged.
			var txfTool = IOManager.IOCategories[AECCategoryType.RoofWindow];
			if (txfTool != null)
				ToolPlaceObject.SpecializedToolTypes[txfTool] = typeof(RoofWindowTool);

			var txfPanel = IOManager.IOCategories[AECCategoryType.RoofPanel];
			if (txfPanel != null)
				ToolPlaceObject.SpecializedToolTypes[txfPanel] = typeof(SolarPanelTool);

			#endregion
		}

		/// <summary>
		/// Puts back to its initial condition.
		/// </summary>
		public void Dispose()
		{
		}

        /// <summary>
        /// Gets the Description of PlugIn.
        /// </summary>
        /// <value>The Description of PlugIn.</value>
        public string Description
        {
            get { return m_strDescription; }
        }

        /// <summary>
        /// Gets the Author of PlugIn.
        /// </summary>
        /// <value>The Author of PlugIn.</value>
        public string Author
        {
            get { return m_strAuthor; }
        }

        /// <summary>
        /// Gets the Name of PlugIn.
        /// </summary>
        /// <value>The Name of PlugIn.</value>
        public string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// Gets the Version of PlugIn.
        /// </summary>
        /// <value>The Version of PlugIn.</value>
        public string Version
        {
            get { return m_strVersion; }
        }

		#endregion

		#region conversion-connection code
		/// <summary>
		/// Passes the object given by BaseRoof.OnConvertRoof on to
		/// BaseRoofShape.Add_DocumentLoaded_ToConvert unchanged.
		/// </summary>
		private static void BaseRoof_ConvertRoofOn(object in_oDoc)
		{
			BaseRoofShape.Add_DocumentLoaded_ToConvert(in_oDoc);
		}

		#endregion

		#region document-connection code

        /// <summary>
		/// Called after a new document has been loaded.
		/// </summary>
		/// <param name="e">the document event args</param>
        private void Document_Loaded(DocumentEventArgs e)
		{
            // Removing the handler before adding it keeps one subscription of this handler per
            // document, even if this runs more than once for the same document. Removing a handler
            // that is not subscribed has no effect in C#.
            e.Document.ReroutePropertiesDialog -= Document_ReroutePropertiesDialog_OnReroute;
            e.Document.ReroutePropertiesDialog += Document_ReroutePropertiesDialog_OnReroute;
		}

        /// <summary>
		/// Called after a new document has been created.
		/// </summary>
		/// <param name="e">the document event args</param>
        private void Document_Created(DocumentEventArgs e)
		{
            // Same remove-then-add pattern as in Document_Loaded, so a document reached through
            // both events still calls the reroute handler only once.
            e.Document.ReroutePropertiesDialog -= Document_ReroutePropertiesDialog_OnReroute;
            e.Document.ReroutePropertiesDialog += Document_ReroutePropertiesDialog_OnReroute;
		}

		private void Document_ReroutePropertiesDialog_OnReroute(object sender, ReroutePropertiesDialogEventArgs e)
		{
			// Every reroute request is handed to BaseRoofShape, which receives the event args as
			// they arrived.
			BaseRoofShape.ReroutePropertiesDialog(e);
		}

		#endregion

		#region tool-connection code

		#region Insert Roof

		private static void RoofRectangle_OnClick(IView view, Guid toolID)
		{
			// A click outside a graphic view, or with no view or no document, does nothing.
			if (view == null || !view.IsGraphicView || view.Document == null) return;
			// The rectangle roof tool works on the view's active foil and carries the roof undo
			// text. It is pushed onto the document's tool stack with true as the second argument.
			Tool tool = new RoofToolRect(view.Document, view.ActiveFoil,
                                         ResourceHelper.GetString("strRoofUndoText"),
                                         null,
                                         Tool.ExclusiveMode.Solo);
			view.Document.ToolStack.Push(tool, true);
		}

		private static void RoofPolygon_OnClick(IView view, Guid toolID)
		{
			if (view == null || !view.IsGraphicView || view.Document == null) return;
			// The polygon roof tool is built with the same arguments as the rectangle tool and
			// pushed the same way.
			Tool tool = new RoofToolPoly(view.Document, view.ActiveFoil,
                                         ResourceHelper.GetString("strRoofUndoText"),
                                         null,
                                         Tool.ExclusiveMode.Solo);
			view.Document.ToolStack.Push(tool, true);
		}

		private static void RoofOnePoint_OnClick(IView view, Guid toolID)
		{
			if (view == null || !view.IsGraphicView || view.Document == null) return;
			// One-point roof tool, with the same guard and push as the rectangle and polygon
			// handlers.
			Tool tool = new RoofToolOnePoint(view.Document, view.ActiveFoil,
                                         ResourceHelper.GetString("strRoofUndoText"));
			view.Document.ToolStack.Push(tool, true);
		}

        #endregion

		#region Dormer

		private static void DormerShapeOnePoint_OnClick(IView view, Guid toolID)
		{
			if (view == null || !view.IsGraphicView || view.Document == null) return;
			// Gable is the kind used when the guid that was passed matches none of the dormer
			// sub-tool GUIDs.
			var dormerType = eDormerTypes.Gable;
            // For example, a guid equal to ResourceHelper.GetGuid("DormerHip") yields Hip, which
            // then decides the shape the placement tool builds.
            dormerType = GetDormerType(toolID, dormerType);
			Tool tool = new ToolDormerShapeOnePoint(view.Document, view.ActiveFoil,
                                                    ResourceHelper.GetString("DormerHow1"),
                                                    null,
                                                    Tool.ExclusiveMode.Solo,
                                                    dormerType);
			view.Document.ToolStack.Push(tool, true);
		}

		private static void DormerShapeTwoPoints_OnClick(IView view, Guid toolID)
		{
			if (view == null || !view.IsGraphicView || view.Document == null) return;
			var dormerType = eDormerTypes.Gable;
            dormerType = GetDormerType(toolID, dormerType);
			// Two-point variant: the dormer kind is resolved the same way, then a
			// DormerToolTwoPoint is built with the two-point caption.
			Tool tool = new DormerToolTwoPoint(view.Document, view.ActiveFoil,
                                               ResourceHelper.GetString("DormerHow2Points"),
                                               null,
                                               Tool.ExclusiveMode.Solo,
                                               dormerType);
			view.Document.ToolStack.Push(tool, true);
		}

		private static void DormerShapeRelative_OnClick(IView view, Guid toolID)
		{
			if (view == null || !view.IsGraphicView || view.Document == null) return;
			var dormerType = eDormerTypes.Gable;
            dormerType = GetDormerType(toolID, dormerType);
			Tool tool = new ToolDormerShapeRelative(view.Document, view.ActiveFoil,
                                                    ResourceHelper.GetString("strHowPlaceReference"),
                                                    null,
                                                    Tool.ExclusiveMode.Solo,
                                                    dormerType);
			view.Document.ToolStack.Push(tool, true);
		}

		#endregion

		/// <summary>
		/// Compares the guid with each dormer sub-tool's resource GUID in turn and returns the
		/// matching eDormerTypes. With no match the value passed in is returned unchanged, so each
		/// caller chooses its own fallback.
		/// </summary>
		private static eDormerTypes GetDormerType(Guid guid, eDormerTypes dormerType)
		{
            if (guid == ResourceHelper.GetGuid("DormerShed"))
				dormerType = eDormerTypes.Shed;
			else if (guid == ResourceHelper.GetGuid("DormerGable"))
				dormerType = eDormerTypes.Gable;
			else if (guid == ResourceHelper.GetGuid("DormerTriangle"))
				dormerType = eDormerTypes.Triangular;
			else if (guid == ResourceHelper.GetGuid("DormerHip"))
				dormerType = eDormerTypes.Hip;
			else if (guid == ResourceHelper.GetGuid("DormerTrapezoidal"))
				dormerType = eDormerTypes.Trapezoidal;
			else if (guid == ResourceHelper.GetGuid("DormerArc"))
				dormerType = eDormerTypes.Arc;
			else if (guid == ResourceHelper.GetGuid("DormerEyebrow"))
				dormerType = eDormerTypes.Eyebrow;
			return dormerType;
		}

		#endregion

		#region dialog-connection code

		/// <summary>
		/// Builds the dormer dialog tree. A main page holds the shared material, cladding, timber,
		/// rafter, eaves, verge and wall pages as children. Roof-section pages and, for some kinds,
		/// a wings page are added at the top level of the dialog.
		/// </summary>
		private static void BaseProperties_AddingDormerPages_OnAdding(DormerBaseProperties in_oProps, AddDialogPagesEventArgs in_oDialogArgs)
		{
			// add own PropertyDialogPages to PropertyContainerPage
			var oCommonPage = new DormerMainPage();
			// The main page goes under the parent node when one is given, otherwise into the
			// container. If both are null it is not attached anywhere, although child pages are
			// still added to it.
			oCommonPage.SetDataReference(in_oProps);
			if (in_oDialogArgs.ParentPageNode != null)
				in_oDialogArgs.ParentPageNode.PageNodes.Add(oCommonPage);
			else if (in_oDialogArgs.PageContainer != null)
				in_oDialogArgs.PageContainer.PageNodes.Add(oCommonPage);

			//--- Roof Panels ---
			// Dach-Materialien
			RoofMaterialsPropertiesPage oRoofMaterialsPage = new RoofMaterialsPropertiesPage(true);
			// Every child page gets the same properties object as its data reference, so all of
			// them edit one DormerBaseProperties.
			oRoofMaterialsPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oRoofMaterialsPage);

			// Dach-Abkantungen (Außenkanten)
			RoofCladdingPropertiesPage oRoofCladdingPage = new RoofCladdingPropertiesPage(true);
			oRoofCladdingPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oRoofCladdingPage);

			// Dach-Konstruktion
			WoodConstructionPage oTimberWoodPage = new WoodConstructionPage(true);
			oTimberWoodPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oTimberWoodPage);

			// Holzbearbeitungs-Eigenschaften (Comcut, PlayCut)
			WoodDimensionsPage oTimberWoodDimPage = new WoodDimensionsPage(true);
			oTimberWoodDimPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oTimberWoodDimPage);

			//Globel Rafter
			RafterPage oRafterPage = new RafterPage(false);
			// RafterPage and EavesDetails are built with false here, while the roof dialog in
			// BaseProperties_AddingRoofPages_OnAdding passes true to both.
			oRafterPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oRafterPage);

			//WindZone
			EavesDetails oWindZonePage = new EavesDetails(false);
			oWindZonePage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oWindZonePage);

			VergeDetailsPropertiesPage oVergeDetailsPage = new VergeDetailsPropertiesPage(true);
			oVergeDetailsPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oVergeDetailsPage);

			//--- Walls ---
			DormerWallPage oWallsPage = new DormerWallPage();
			// The dormer wall page is the last child of the main page; the roof-section pages
			// added next go to the dialog's top level instead.
			oWallsPage.SetDataReference(in_oProps);
			oCommonPage.PageNodes.Add(oWallsPage);

			// add optional pages for type
			try
			{
				// The first switch handles kinds that have a roof-section page only at position 0.
				// The loop after it handles kinds that get one page per section.
				int iRoofSectionCount;
				// Triangular, Trapezoidal, Arc and Eyebrow set the main page title, add the front
				// section page and then a wings page at the top level of the dialog. The other
				// kinds skip this switch.
				switch (in_oProps.Typ)
				{
					case eDormerTypes.Triangular:
						{
							oCommonPage.Text = ResourceHelper.GetString("DormerTriangle");
							// Triangular and Arc pass RoofSection as the front flag, while
							// Trapezoidal and Eyebrow pass None. No flags are given for other
							// positions, because only position 0 is requested.
							var oTypeMainFlags = new RoofSectionType[] { RoofSectionType.RoofSection };
							DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, null, 0);

							var oDormerTrianglePage = new DormerTrianglePage();
							oDormerTrianglePage.SetDataReference(in_oProps);
							oDormerTrianglePage.Text = ResourceHelper.GetString("DormerWings");
							in_oDialogArgs.PageDialog.PageContainer.PageNodes.Add(oDormerTrianglePage);
							break;
						}
					case eDormerTypes.Trapezoidal:
						{
							oCommonPage.Text = ResourceHelper.GetString("DormerTrapez");
							var oTypeMainFlags = new[] { RoofSectionType.None };
							DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, null, 0);

							var oDormerTrapezPage = new DormerTrapezPage();
							oDormerTrapezPage.SetDataReference(in_oProps);
							oDormerTrapezPage.Text = ResourceHelper.GetString("DormerWings");
							in_oDialogArgs.PageDialog.PageContainer.PageNodes.Add(oDormerTrapezPage);
							break;
						}
					case eDormerTypes.Arc:
						{
							oCommonPage.Text = ResourceHelper.GetString("DormerArc");
							var oTypeMainFlags = new[] { RoofSectionType.RoofSection };
							DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, null, 0);

							var oDormerArcPage = new DormerArcPage();
							oDormerArcPage.SetDataReference(in_oProps);
							oDormerArcPage.Text = ResourceHelper.GetString("DormerWings");
							in_oDialogArgs.PageDialog.PageContainer.PageNodes.Add(oDormerArcPage);
							break;
						}
					case eDormerTypes.Eyebrow:
						{
							oCommonPage.Text = ResourceHelper.GetString("DormerEyebrow");
							var oTypeMainFlags = new[] { RoofSectionType.None };
							DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, null, 0);

							var oDormerEyebrowPage = new DormerEyebrowPage();
							oDormerEyebrowPage.SetDataReference(in_oProps);
							oDormerEyebrowPage.Text = ResourceHelper.GetString("DormerWings");
							in_oDialogArgs.PageDialog.PageContainer.PageNodes.Add(oDormerEyebrowPage);
							break;
						}
				}

				// For the four kinds above the loop still runs, but its switch has no matching
				// case, so it adds nothing more for them.
				iRoofSectionCount = in_oProps.RoofSections.Count;
				for (int i = 0; i < iRoofSectionCount; i++)
				{
					// Shed, Gable and Hip get one call per roof section through
					// DormerRoofSectionProperties, which builds pages only for positions 0 to 2.
					switch (in_oProps.Typ)
					{
						case eDormerTypes.Shed:
							{
								// For Shed, the front page gets None and the side pages get
								// RoofSection.
								var oTypeMainFlags = new[] { RoofSectionType.None };
								var oTypeRestFlags = new[] { RoofSectionType.RoofSection };
								DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, oTypeRestFlags, i);
								break;
							}
						case eDormerTypes.Gable:
							{
								// Gable example with three sections: the front page uses
								// {RoofSection, None}, and the left and right pages use {None,
								// Eaves}.
								var oTypeMainFlags = new[] { RoofSectionType.RoofSection, RoofSectionType.None };
								var oTypeRestFlags = new[] { RoofSectionType.None, RoofSectionType.Eaves };
								DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, oTypeRestFlags, i);
								break;
							}
						case eDormerTypes.Hip:
							{
								// Hip gives the front page four flags, adding roofType and Eaves.
								// Its side pages use the same flags as Gable.
								var oTypeMainFlags = new[] { RoofSectionType.RoofSection, RoofSectionType.None, RoofSectionType.roofType, RoofSectionType.Eaves };
								var oTypeRestFlags = new RoofSectionType[] { RoofSectionType.None, RoofSectionType.Eaves };
								DormerRoofSectionProperties(in_oProps, in_oDialogArgs, oTypeMainFlags, oTypeRestFlags, i);
								break;
							}
					}
				}
			}
			catch (Exception e)
			{
				// Any failure is logged under "Dormer_Add" and not rethrown. Pages added before
				// the failure stay in the dialog.
				Logging.Log(null, "Dormer_Add", e, LoggingType.Error);
			}
		}

		/// <summary>
		/// Creates the roof-section page for one dormer position. Position 0 is the front and uses
		/// firstPageFlags; 1 is the left and 2 the right, both with otherPageFlags. Any other
		/// position returns without a page.
		/// </summary>
		private static void DormerRoofSectionProperties(DormerBaseProperties in_Props,
		                                                AddDialogPagesEventArgs in_DialogArgs,
		                                                RoofSectionType[] firstPageFlags,
		                                                RoofSectionType[] otherPageFlags,
		                                                int position)
		{
			string strRoofSectionCaption = String.Empty;
			// The section is read before the position check, so position must index an existing
			// entry of RoofSections. The callers pass either 0 or a loop index below
			// RoofSections.Count.
			var rfSection = in_Props.RoofSections[position];
			RoofSectionPage rfSectionPage = null;

			switch (position)
			{
				case 0:
					rfSectionPage = new RoofSectionPage(position, firstPageFlags);
					strRoofSectionCaption = ResourceHelper.GetString("DormerFront");
					break;

				case 1:
					rfSectionPage = new RoofSectionPage(position, otherPageFlags);
					strRoofSectionCaption = ResourceHelper.GetString("DormerLeft");
					break;

				case 2:
					rfSectionPage = new RoofSectionPage(position, otherPageFlags);
					strRoofSectionCaption = ResourceHelper.GetString("DormerRight");
					break;
			}

			// Positions above 2 leave rfSectionPage null and end here. For example, a fourth
			// section at position 3 gets no page.
			if (rfSectionPage == null)
			{
				return;
			}
			rfSectionPage.SetDataReference(in_Props);
			rfSectionPage.Text = strRoofSectionCaption;
			// The section keeps a reference to its page, and the page is added at the top level of
			// the dialog rather than under the main page.
			in_Props.RoofSections[position].DialogPage = rfSectionPage;
			in_DialogArgs.PageDialog.PageContainer.PageNodes.Add(rfSectionPage);
		}

		/// <summary>
		/// Handles every AddingDialogPages event. It type-tests the properties object and attaches
		/// the matching pages; a type that matches no branch adds nothing.
		/// </summary>
		private static void BaseProperties_AddingRoofPages_OnAdding(object in_oProps, AddDialogPagesEventArgs in_oDialogArgs)
		{
			// Without the event args or a page dialog there is nowhere to place pages, so the
			// handler returns.
			if (in_oDialogArgs == null || in_oDialogArgs.PageDialog == null)
				return;

			try
			{
				#region roof

				// Roof branch: a CommonPage with child pages, plus a top-level construction page
				// that holds one page per roof section.
				if (in_oProps is RoofStyleBaseProperties)
				{
					var oProps = in_oProps as RoofStyleBaseProperties;

					// add specific page
					var oCommonPage = new CommonPage();
					oCommonPage.SetDataReference(oProps);
					// Same placement rule as the dormer main page: the parent node first,
					// otherwise the container.
					if (in_oDialogArgs.ParentPageNode != null)
						in_oDialogArgs.ParentPageNode.PageNodes.Add(oCommonPage);
					else if (in_oDialogArgs.PageContainer != null)
						in_oDialogArgs.PageContainer.PageNodes.Add(oCommonPage);

					// Roof Panels
					// Materials
					var oRoofMaterialsPage = new RoofMaterialsPropertiesPage(true);
					oRoofMaterialsPage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oRoofMaterialsPage);

					//Roof Abkantung
					var oRoofCladdingPage = new RoofCladdingPropertiesPage(true);
					oRoofCladdingPage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oRoofCladdingPage);

					// Roof Konstruktion
					var oTimberWoodPage = new WoodConstructionPage(true);
					oTimberWoodPage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oTimberWoodPage);

					// Roof Konstruktion
					var oTimberWoodDimPage = new WoodDimensionsPage(true);
					oTimberWoodDimPage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oTimberWoodDimPage);

					//Globel Rafter
					var oRafterPage = new RafterPage(true);
					oRafterPage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oRafterPage);
					
					//Roof Create
					var oRoofCreatesPage = new EavesDetails(true);
					oRoofCreatesPage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oRoofCreatesPage);
					
					var oRoofCreatePage = new VergeDetailsPropertiesPage(true);
					oRoofCreatePage.SetDataReference(oProps);
					oCommonPage.PageNodes.Add(oRoofCreatePage);

					// The construction page is added directly to the dialog's container, not under
					// the common page.
					var oCnstPage = new RoofConstructionPage(true);
					oCnstPage.SetDataReference(oProps);
					in_oDialogArgs.PageDialog.PageContainer.PageNodes.Add(oCnstPage);

					//Roof Sections
					if (oProps.Parent != null)
					{
						// Section pages are built only when the properties have a parent object.
						// Otherwise the construction page has no child pages.
						var rfSections = oProps.RoofSections;
						for (int i = 0; i < rfSections.Count; i++)
						{
							var rfSection = rfSections[i];
							// Each section page gets its index and is stored on its section
							// through DialogPage, as in the dormer path.
							var oProp = new RoofSectionPage(i, true);
							oProp.SetDataReference(oProps);
							rfSections[i].DialogPage = oProp;
							oCnstPage.PageNodes.Add(oProp);

							// Jamb and sill pages are added only when the absolute cosine of the
							// first crease's pitch exceeds 0.0017, so a pitch of a right angle,
							// whose cosine is 0, gets none. RoofCreases needs at least one entry
							// here.
							if (Math.Abs(Util.Cos(rfSection.RoofCreases[0].Pitch)) > 0.0017)
							{
								var oJampSillPage = new JampSillPropertiesPage(oProps, i, true);
								oJampSillPage.SetDataReference(oProps);
								oProp.PageNodes.Add(oJampSillPage);
								var oJampSillInfPage = new JampSillInfPurlinPropertiesPage(rfSection.JampPurlProps, oProps, i, true);
								oJampSillInfPage.SetDataReference(oProps);
								oProp.PageNodes.Add(oJampSillInfPage);
							}
						}
					}
				}

					#endregion

					#region dormer

				else if (in_oProps is DormerBaseProperties)
				{
					var oProps = in_oProps as DormerBaseProperties;

					// The dialog title joins two resource strings. The second key is built from
					// the enum name: for example, Typ Gable gives "DormerGable", the same key used
					// for the gable tool's name.
					string strParentPageText = ResourceHelper.GetString("DormerDefaultDlg");
					string strKindPageText = ResourceHelper.GetString($"Dormer{oProps.Typ}");
					in_oDialogArgs.PageDialog.Text = strParentPageText + strKindPageText;
					// Dormer pages are built by the shared dormer helper after the title has been
					// set.
					BaseProperties_AddingDormerPages_OnAdding(oProps, in_oDialogArgs);
				}
					#endregion

					#region solar panel and roof window

				else if (in_oProps is BaseRoofWindowProperties)
				{
                    // add specific page
                    var page = new RoofWindowPropertiesPage();
                    // Roof window pages carry separate list and tree images. The same
                    // parent-node-or-container placement follows.
                    page.SetDataReference(in_oProps as CyDialogData);
                    page.ListImage = ResourceHelper.LoadBitmap("imgBaseRoofWindow32");
                    page.TreeImage = ResourceHelper.LoadBitmap("imgBaseRoofWindow16");

                    if (in_oDialogArgs.ParentPageNode != null)
                        in_oDialogArgs.ParentPageNode.PageNodes.Add(page);
                    else
                        in_oDialogArgs.PageContainer.PageNodes.Add(page);
				}

				else if (in_oProps is RoofWindowRepresentationProperties)
				{
                    var page = new RoofWindowRepTopViewPage();
                    // The representation page for roof windows is placed the same way as the roof
                    // window properties page.
                    page.SetDataReference(in_oProps as CyDialogData);
                    page.ListImage = ResourceHelper.LoadBitmap("imgRoofWindowRepTopView32");
                    page.TreeImage = ResourceHelper.LoadBitmap("imgRoofWindowRepTopView16");

                    if (in_oDialogArgs.ParentPageNode != null)
                        in_oDialogArgs.ParentPageNode.PageNodes.Add(page);
                    else
                        in_oDialogArgs.PageContainer.PageNodes.Add(page);
				}

				else if (in_oProps is BaseSolarPanelProperties)
				{
                    var props = in_oProps as BaseSolarPanelProperties;
					// When the panel properties belong to a solar plant and the SolarTorredex
					// assembly can resolve its own page type, that plug-in supplies the page and
					// none is added here. Type.GetType returns null when the assembly cannot be
					// loaded, so without it the page below is used.
					if (props.BaseObjectType.Equals(typeof(BaseSolarPlant)) && Type.GetType("Brivelin.PlugIns.SolarTorredex.Plants.SolarPanelPropertiesPage, SolarTorredex") != null)
						return;

                    // add specific page
                    var page = new SolarPanelPropertiesPage();
                    page.SetDataReference(in_oProps as CyDialogData);
                    page.ListImage = ResourceHelper.LoadBitmap("imgBaseSolarPanel32");
                    page.TreeImage = ResourceHelper.LoadBitmap("imgBaseSolarPanel16");

                    // For solar-plant properties, the page title is changed to the singular panel
                    // string from the AEC resources.
                    if (props.BaseObjectType.Equals(typeof(BaseSolarPlant)))
                    {
                        page.Text = CyAEC.ResourceHelper.GetString("strSolarPanelSingular");
                    }

                    if (in_oDialogArgs.ParentPageNode != null)
                        in_oDialogArgs.ParentPageNode.PageNodes.Add(page);
                    else
                        in_oDialogArgs.PageContainer.PageNodes.Add(page);
				}

				else if (in_oProps is RoofPanelRepresentationProperties)
				{
                    // The roof panel representation page reuses the roof window top-view images.
                    var page = new SolarPanelRepTopViewPage();
                    page.SetDataReference(in_oProps as CyDialogData);
                    page.ListImage = ResourceHelper.LoadBitmap("imgRoofWindowRepTopView32");
                    page.TreeImage = ResourceHelper.LoadBitmap("imgRoofWindowRepTopView16");

                    if (in_oDialogArgs.ParentPageNode != null)
                        in_oDialogArgs.ParentPageNode.PageNodes.Add(page);
                    else
                        in_oDialogArgs.PageContainer.PageNodes.Add(page);
				}

					#endregion
				
			}
			catch (Exception e)
			{
				// An error in any branch is logged under one key and not rethrown, so pages added
				// before the failure remain.
				Logging.Log(null, "RoofConstruction_AddingDialogPages", e, LoggingType.Error);
			}
		}
		#endregion

		#region XML-Import

		private void MenuEntry_XML_Import(IView in_oActiveView, string in_strDescription)
		{
			bool bView = false, bUndoOpen = false;
			Document oDocument = in_oActiveView.Document;
			BFoil oFoil = in_oActiveView.ActiveFoil;

			try
			{
				bView = oDocument.DisableAllViewMans(ViewManEnableToggleFlags.All);

				XMLRoofImport oXMLImport = new XMLRoofImport(in_oActiveView.Document,
                                                             in_oActiveView.ActiveFoil);
				if (oXMLImport.OpenAndCreate())
				{
					var strUndoOpenText = ResourceHelper.GetString("strXML_Import_SDS");
					bUndoOpen = oDocument.DocUndoManager.OpenEntry(UndoManager.UndoType.Undo, strUndoOpenText);

					var oWallList = oXMLImport.WallList;
					if (oWallList != null && oWallList.Count > 0)
					{
						foreach (var wall in oWallList)
						{
							if(wall == null) continue;
							oDocument.DocUndoManager.AddElement(wall);
							oDocument.Insert(wall, oFoil);
						}
					}

					// Insert RoofShape
					var oBaseRoofShape = oXMLImport.RoofObject as BaseRoofShape;
					if (oBaseRoofShape != null)
					{
						oBaseRoofShape.RebuildSurfaces(true);
						AECEvents.FireOnInsertBaseObject(oBaseRoofShape, new AECEventArgs(null, eAECEventArgsDescription.Insert));
						oBaseRoofShape.ConstructSolidGeometryEx(true);

						oDocument.DocUndoManager.AddElement(oBaseRoofShape);
						in_oActiveView.Document.Insert(oBaseRoofShape, in_oActiveView.ActiveFoil);
					}

					// Insert RoofMergeGroup
					var oBaseRoofMerge = oXMLImport.RoofObject as BaseRoofMergeGroup;
					if (oBaseRoofMerge != null)
					{
						oBaseRoofMerge.RebuildSurfaces(true, true);
						AECEvents.FireOnInsertBaseObject(oBaseRoofMerge, new AECEventArgs(null, eAECEventArgsDescription.Insert));
						oBaseRoofMerge.ConstructSolidGeometryEx(true);

						oDocument.DocUndoManager.AddElement(oBaseRoofMerge);
						in_oActiveView.Document.Insert(oBaseRoofMerge, in_oActiveView.ActiveFoil);
					}
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, "OnXML_Import_Click_SDS", e, LoggingType.Error);
			}
			finally
			{
				if (bUndoOpen)
				{
					oDocument.DocUndoManager.CloseEntry();
				}
				if (bView)
				{
					oDocument.EnableAllViewMans(true);
				}
			}
		}

		#endregion

		#region TimberList
		
		/// <summary>
		/// Collects timber data from the active document. If any is found, it shows the timber list
		/// dialog and writes the report when the dialog returns OK.
		/// </summary>
		void MenuEntry_Click(IView in_oActiveView, string in_strDescription)
		{
            try
            {
                // The AEC environment of the active view's document. Every object search below
                // uses the Everthing scope.
                var oDoc = AECManager.GetEnvironment(in_oActiveView.Document);
                var oRoofCollectionOld = oDoc.GetObjects(ObjectSearchScope.Everthing, null,
                                                      typeof(BaseRoofShape));
                var oRoofCollectionNew = oDoc.GetObjects(ObjectSearchScope.Everthing, null,
                                                      typeof(BaseRoofShapeEx));
                // Shapes of the old and new roof types are merged into one list, which the count
                // check and RoofCollection below use.
                oRoofCollectionOld.AddRange(oRoofCollectionNew);

                // listRoofs holds BeamPurlin objects. Like the tie pieces, rafters and valleys,
                // only objects with no parent are kept.
                var listRoofs = oDoc.GetObjects(ObjectSearchScope.Everthing, null, typeof(BeamPurlin))
                                    .OfType<BeamPurlin>()
                                    .Where(a => a.Parent == null)
                                    .ToList();

                var listPieces = oDoc.GetObjects(ObjectSearchScope.Everthing, null, typeof(BeamTiePiece))
                                    .OfType<BeamTiePiece>()
                                    .Where(a => a.Parent == null)
                                    .ToList();

                var listRafters = oDoc.GetObjects(ObjectSearchScope.Everthing, null, typeof(BeamRafter))
                                      .OfType<BeamRafter>()
                                      .Where(a => a.Parent == null)
                                      .ToList();

                var listValleys = oDoc.GetObjects(ObjectSearchScope.Everthing, null, typeof(BeamAngleValley))
                                      .OfType<BeamAngleValley>()
                                      .Where(a => a.Parent == null)
                                      .ToList();

                // With no roofs and no beams without a parent, nothing is shown.
                if (oRoofCollectionOld.Count > 0 || listRoofs.Count > 0 || listPieces.Count > 0 || listRafters.Count > 0 || listValleys.Count > 0)
                {
                    // An existing timber list stored in the document is reused; its object lists
                    // are emptied before the current objects are added.
                    var oTimberList = in_oActiveView.Document.DataObjects.GetTypedObject(typeof(TimberListData)) as TimberListData;
                    // A new TimberListData created here is not stored back into DataObjects.
                    if (oTimberList == null) oTimberList = new TimberListData();

                    // Clearing every list before AddRange keeps a reused list from holding objects
                    // from an earlier run.
                    oTimberList.RoofCollection.Clear();
                    oTimberList.BeamPurlins.Clear();
                    oTimberList.BeamTiePieces.Clear();
                    oTimberList.BeamRafters.Clear();
                    oTimberList.BeamAngleValleys.Clear();

                    if (oRoofCollectionOld.Count > 0) oTimberList.RoofCollection.AddRange(oRoofCollectionOld);
                    if (listRoofs.Count > 0) oTimberList.BeamPurlins.AddRange(listRoofs);
                    if (listPieces.Count > 0) oTimberList.BeamTiePieces.AddRange(listPieces);
                    if (listRafters.Count > 0) oTimberList.BeamRafters.AddRange(listRafters);
                    if (listValleys.Count > 0) oTimberList.BeamAngleValleys.AddRange(listValleys);

                    // The writer is created before the dialog is shown, but Write runs only when
                    // the dialog returns OK.
                    var oWriter = new TimberListReportWriter(oTimberList, true);
                    if (oTimberList.ShowDialog() == DialogResult.OK) oWriter.Write();
                }
            }
            catch (Exception e)
            {
                // Failures are logged under "OnTimberListClick" and not rethrown.
                Logging.Log(this, "OnTimberListClick", e, LoggingType.Error);
            }
		}

		#endregion

		#region CladdingOnOff
		
		/// <summary>
		/// Flips roof cladding display in the clicked view. It updates a VisibilitySubType entry
		/// for BaseRoofShape, toggles several object types one at a time, always excludes three
		/// more types, and then has the view manager apply the result.
		/// </summary>
		private static void RoofCladdingVisibilityTool_OnClick(IView view, Guid guid)
		{
			var oMap = view.ViewMap;

			// RoofCladdings on/off
			var oVisi = oMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Find(visibility => visibility.BaseObjectType == typeof(BaseRoofShape));

			// No entry exists yet, so one is created. Its size of 3 matches the three sub-type
			// names registered for BaseRoofShape in Initialize.
			if (oVisi == null)
			{
				#region create, set and add new VisibilitySubType

				oVisi = new VisibilitySubType(typeof(BaseRoofShape), 3);

				// Result of the first click: flags {true, false, true} are added to the excluded
				// sub-types.
				oVisi.Flags[0] = true;
				oVisi.Flags[1] = false; // Cladding
				oVisi.Flags[2] = true;

				oMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Add(oVisi);

				#endregion
			}
			else
			{
				#region set and configurate new VisibilitySubType

				// Later clicks build a new entry from the existing one, invert its flags 0 and 2
				// and leave flag 1 as it is. The old entry is then removed.
				var newVisi = new VisibilitySubType(oVisi);
				newVisi.Flags[0] = !newVisi.Flags[0];
				newVisi.Flags[2] = !newVisi.Flags[2];

				oMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Remove(oVisi);
				// The new entry is kept only if some flag is still true. Trace: {true, false,
				// true} becomes {false, false, false} and is dropped, so the next click finds no
				// entry and creates {true, false, true} again. The entry therefore alternates
				// between present and absent.
				if (newVisi.Flags.Any(a => a))
				{
					oMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Add(newVisi);
				}
				#endregion
			}

			// toggle visibility of Beams
			ToggleOneVisibility(view, typeof(BaseRoofShapeEx));
			// Each call flips the exclusion of one type, starting from that type's own current
			// state in this view.
			ToggleOneVisibility(view, typeof(TrapezoidaleElement));
			ToggleOneVisibility(view, typeof(CorrugatedSheetElement));
			ToggleOneVisibility(view, typeof(StandingSeamElement));

			// toggle visibility of elements not included in BaseRoofCladding and other Roof objects
			ToggleOneVisibility(view, typeof(BaseRoofDragg));
			// Roof openings and dormer shapes are toggled in the same way as the cladding element
			// types above.
			ToggleOneVisibility(view, typeof(RoofOpening));
			ToggleOneVisibility(view, typeof(BaseDormerShape));
			ToggleOneVisibility(view, typeof(SheetCladdingAreaElement));

			// toggle visibility of Surfaces
			if (!oMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BaseRoofSurface)))
				oMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseRoofSurface));

			// toggle visibility of wind zone lines
            if (!oMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(RoofWindZoneElement)))
                oMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(RoofWindZoneElement));

			// toggle visibility of internal claddings
			if (!oMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(typeof(BaseInternalCladding)))
                oMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(typeof(BaseInternalCladding));

			// The surface, wind-zone and internal-cladding types checked just above are added when
			// absent and never removed here, so they stay excluded after any click.
			// AdjustVisibility then applies all the changes.
			oMap.ViewMan.AdjustVisibility();
		}

		/// <summary>
		/// Adds the type to the view's excluded list if it is absent and removes it if it is
		/// present. Types that the application's categories do not know are left alone.
		/// </summary>
		private static void ToggleOneVisibility(IView view, Type type)
		{
			if (CyCore.Application.Categories.FindBaseObjectTypeName(type) == null)
				return;

			if (!view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Contains(type))
				view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Add(type);
			else
				view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(type);
		}
		#endregion

		#region Roof
		
		/// <summary>
		/// Free roof window placement: the tool is created, initialized with null and then pushed.
		/// Any guid other than the RoofWindowTool resource GUID does nothing.
		/// </summary>
		private static void FreeRoofWindowTool_OnClick(IView view, Guid guid)
		{
			if (view == null || !view.IsGraphicView || view.Document == null)
				return;

			if (guid == ResourceHelper.GetGuid("RoofWindowTool"))
			{
				var oTool = new RoofWindowTool(view.Document, view.ActiveFoil);
				oTool.Initialize(null);

				view.Document.ToolStack.Push(oTool, true);
			}
		}

		private static void RelativeRoofWindowTool_OnClick(IView view, Guid guid)
		{
			if (view == null || !view.IsGraphicView || view.Document == null)
				return;

			if (guid == ResourceHelper.GetGuid("RoofWindowTool"))
			{
				var oTool = new RoofWindowToolRelative(view.Document, view.ActiveFoil);
				oTool.Initialize(null);

				view.Document.ToolStack.Push(oTool, true);
			}
		}

		/// <summary>
		/// Free solar panel placement follows the same pattern but checks for the SolarPanelTool
		/// resource GUID.
		/// </summary>
		private static void FreeSolarPanelTool_OnClick(IView view, Guid guid)
		{
			if (view == null || !view.IsGraphicView || view.Document == null)
				return;

			if (guid == ResourceHelper.GetGuid("SolarPanelTool"))
			{
				var oTool = new SolarPanelTool(view.Document, view.ActiveFoil);
				oTool.Initialize(null);


				view.Document.ToolStack.Push(oTool, true);
			}
		}

		/// <summary>
		/// Matrix placement checks the same SolarPanelTool GUID and pushes a PanelMatrixTool
		/// instead.
		/// </summary>
		private static void MatrixSolarPanelTool_OnClick(IView view, Guid guid)
		{
			if (view == null || !view.IsGraphicView || view.Document == null)
				return;

			if (guid == ResourceHelper.GetGuid("SolarPanelTool"))
			{
				var oTool = new PanelMatrixTool(view.Document, view.ActiveFoil);
				oTool.Initialize(null);

				view.Document.ToolStack.Push(oTool, true);
			}
		}
        #endregion

		#region CursorRequest-Code

		/// <summary>
		/// Both cursor handlers share one static event. Each sets e.Cursor only for its own type,
		/// otherwise leaves it as it was, and passes e.Tool to the new cursor.
		/// </summary>
		private static void BaseObject_RoofWindow_OnRequestCursor(BaseObject sender, CursorRequestEventArgs e)
		{
			if (sender is BaseRoofWindow)
				e.Cursor = new RoofWindowCursor(e.Tool);
		}

		private static void BaseObject_RoofPanel_OnRequestCursor(BaseObject sender, CursorRequestEventArgs e)
		{
			if (sender is BaseSolarPanel)
				e.Cursor = new SolarPanelCursor(e.Tool);
		}

		#endregion

		#region Paste-Code

		/// <summary>
		/// Paste handling for dormers. Only the first pasted object is examined. If it is a dormer
		/// whose Tag is also a dormer, a wall-aware dormer tool is started from the tagged dormer's
		/// settings.
		/// </summary>
		private static void Document_Different_PasteObjects(Document sender, PasteObjectEventArgs e)
		{
			var oView = e.ActiveView;
			if (oView == null || !oView.IsGraphicView || oView.Document == null)
				return;

			// dormers
			var dormer = e.Sender[0] as BaseDormerShape;
			if (dormer != null)
			{
				// The tag supplies the properties. Without a dormer in Tag, nothing is pushed.
				var oProps = dormer.Tag as BaseDormerShape;
				if (oProps == null)
					return;

				// The list order is the dormer properties, then the front, left and right walls,
				// then the front, left and right layouts. Document_DormerMove builds the list in
				// the same order.
				var oListProps = new CyCore.Collections.BasePropertiesCollList();

				oListProps.Add(new DormerShapeProperties((DormerShapeProperties)oProps.DormerProperties));

				// main walls
				oListProps.Add(new BaseWallProperties(oProps.FrontWallProps));
				oListProps.Add(new BaseWallProperties(oProps.LeftWallProps));
				oListProps.Add(new BaseWallProperties(oProps.RightWallProps));

				// main walls layout
				oListProps.Add(new BaseLayoutProperties(oProps.FrontWallLayoutProps));
				oListProps.Add(new BaseLayoutProperties(oProps.LeftWallLayoutProps));
				oListProps.Add(new BaseLayoutProperties(oProps.RightWallLayoutProps));

				// The tool gets the dormer kind, the property list and the tagged dormer. Its last
				// argument is false, where the move handler passes true.
				var oTool = new ToolDormerShapeWallAware(oView.Document, oView.ActiveFoil, Resources.Strings.strDormerUndoText, null, Tool.ExclusiveMode.Solo, oProps.DormerProperties.Typ, oListProps, oProps, false);
				oView.Document.ToolStack.Push(oTool, true);
			}
		}

		#endregion

		#region AECEvents - Code

		/// <summary>
		/// Called on DormerEvent
		/// </summary>
		private static void Document_DormerMove(object sender, out DormerObjectEventArgs e)
		{
			// The out argument is assigned before any check, so a sender that is not a dormer
			// returns a fresh args object whose Tool is not set here.
			e = new DormerObjectEventArgs();
			var oBaseDormerObject = sender as BaseDormerShape;
			if (oBaseDormerObject == null) return;
		
			// The same seven property objects, in the same order as in the paste handler, built
			// from the dormer being moved.
			var oListProps = new CyCore.Collections.BasePropertiesCollList
            {
                new DormerShapeProperties((DormerShapeProperties)oBaseDormerObject.DormerProperties),
                new BaseWallProperties(oBaseDormerObject.FrontWallProps),
                new BaseWallProperties(oBaseDormerObject.LeftWallProps),
                new BaseWallProperties(oBaseDormerObject.RightWallProps),
                new BaseLayoutProperties(oBaseDormerObject.FrontWallLayoutProps),
                new BaseLayoutProperties(oBaseDormerObject.LeftWallLayoutProps),
                new BaseLayoutProperties(oBaseDormerObject.RightWallLayoutProps)
            };
            // The tool is built for the application's active view rather than from the sender, and
            // gets true as its final argument.
            e.Tool = new ToolDormerShapeWallAware(CyCore.Application.ActiveView.Document,
                                                  CyCore.Application.ActiveView.ActiveFoil,
                                                  Resources.Strings.strDormerUndoText, null,
                                                  Tool.ExclusiveMode.Solo,
                                                  oBaseDormerObject.DormerProperties.Typ, oListProps, oBaseDormerObject, true);
		}

		#endregion

	}
	#endregion

}
