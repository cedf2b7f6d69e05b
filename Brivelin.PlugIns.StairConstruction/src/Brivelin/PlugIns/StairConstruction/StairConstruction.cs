#define	TRACE		// enable non conditional tracing

using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyPlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Stair = Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyCore.Commands;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// This is a Plugin for the StairConstruction
	/// </summary>
	/// <remarks>
	/// Create an Instance of this class and call Initialize to perform the setup for the plug in
	/// </remarks>
	[Serializable]
	public class StairConstruction : Brivelin.CyPlugIn.IPlugIn
	{
		private static int iCategoryIcon;	// Bild in der ImageList für die Katgorie
		private static int iToolIcon;		// Bild in der ImageList für das Werkzeug
		private static int iHowTool1Icon;	// 2 Punkte
		private static int iHowTool2Icon;	// gerader Teppich abgewickelt
		private static int iHowTool3Icon;	// rund
		private static int iHowTool4Icon;
		private static ImageList imageList = new ImageList();
		private readonly string strPlugInName = ResourceHelper.GetString("PlugInName");
		private readonly string strPlugInDesc = ResourceHelper.GetString("PlugInDescription");
		private readonly string strPlugInAuthor = ResourceHelper.GetString("PlugInAuthor");
		/// <summary>
		/// The version comes from the assembly metadata when the instance is created, not from the
		/// resources.
		/// </summary>
		private readonly string strPlugInVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		/// <summary>
		/// Shared by every instance and written by the MyToolClicked handlers;
		/// OnAddingStairPropertyPages reads it to title the properties dialog.
		/// </summary>
		private static Stair.eStairMenuType enumNumberCreateTool = Stair.eStairMenuType.Gwendel2P;

		/// <summary>
		/// Constructor
		/// </summary>
		public StairConstruction()
		{
			// The ImageList is static, so every new instance clears it and adds the images again,
			// and the icon indices are set once more from 0 to 5.
			imageList.TransparentColor = Color.Magenta;
			imageList.Images.Clear();
			// The bitmaps are embedded resources found by namespace plus name next to this type; a
			// renamed or missing resource makes the Bitmap constructor throw.
			Bitmap bmp = new Bitmap(typeof(StairConstruction), "Images.germassi.bmp");
			// Indices depend on the order of the adds: the category, the tool and the first sub
			// tool each get their own copy of the same bitmap.
			iCategoryIcon = imageList.Images.Add(bmp, imageList.TransparentColor);
			bmp = new Bitmap(typeof(StairConstruction), "Images.germassi.bmp");
			iToolIcon = imageList.Images.Add(bmp, imageList.TransparentColor);
			bmp = new Bitmap(typeof(StairConstruction), "Images.germassi.bmp");
			iHowTool1Icon = imageList.Images.Add(bmp, imageList.TransparentColor);
			bmp = new Bitmap(typeof(StairConstruction), "Images.polyho.bmp");
			iHowTool2Icon = imageList.Images.Add(bmp, imageList.TransparentColor);
			bmp = new Bitmap(typeof(StairConstruction), "Images.lpodmass.bmp");
			iHowTool3Icon = imageList.Images.Add(bmp, imageList.TransparentColor);
			bmp = new Bitmap(typeof(StairConstruction), "Images.upodmass.bmp");
			iHowTool4Icon = imageList.Images.Add(bmp, imageList.TransparentColor);
		}

		/// <summary>
		/// Initialize the plugin and register it in PlugInHost
		/// </summary>
		/// <param name="plugInHost">the plugin host</param>
		/// <remarks>
		/// This method registers the BaseObjectProperties and BaseObjectTypes for this plugin.
		/// It also creates the Category and the Tools
		/// </remarks>
		public void Initialize(IPlugInHost plugInHost)
		{
		
			// BaseObjectTypes und BaseProperties registrieren
			string strCategory = ResourceHelper.GetString("strCategory");
			Type t = typeof(BaseStair);
			string strBaseObjectTypeName = ResourceHelper.GetString("strStairs");

			// The base object type must be registered before its properties object and before it
			// is attached to the tool below.
			plugInHost.RegisterBaseObjectType(strCategory, t, strBaseObjectTypeName, true);
			plugInHost.RegisterBasePropertiesObject(new BaseStairProperties(t));
			// When the subtraction elements already have a category with this name, the stair type
			// is added there as well; with no such category this step is skipped.
			BaseObjectCategory coCategory = AECManager.SubtractionElements.FindCategoryByName(strCategory, false);
			if (coCategory != null)
				coCategory.BaseObjectTypes.Add(t, strBaseObjectTypeName);
			// Kategorie erzeugen
			CategoryToolsData data = new CategoryToolsData(ResourceHelper.GetGuid("StairConstruction"));
			data.CategoryPlugIn = this;
			data.CategoryAndToolsImageList = imageList;
			data.CategoryImageIndex = iCategoryIcon;
			data.CategoryName = ResourceHelper.GetString("CategoryName");
			data.CategoryToolTipText = data.CategoryName;
			// The tool list has to exist before tools are added below.
			data.CategoryTools = new ToolsDataList();

			// StairConstructionen : Tools, SubTools und ClickEventhandler erstellen
			ToolsData tdat = new ToolsData(ResourceHelper.GetGuid("StairConObject"));
			tdat.ToolName = ResourceHelper.GetString("StairConObject");
			tdat.ToolType = ToolsData.TypeOfTool.SimpleButton;
			tdat.ToolImageIndex = iToolIcon;
			tdat.ToolTipText = tdat.ToolName;
			tdat.AttachToBaseObjectType(typeof(BaseStair));
			// The sub tools placed here become the fly-out menu that opens under the stair tool;
			// each one gets its own click handler.
			tdat.SubOrHowTools = new ToolsDataList();	// SubToolleiste enthält Menüauswahlbutton (Hilfestellung)
				// linke Toolleiste enthält das Werkzeug, darunter befindet sich die Menüauswahlleiste (SubTools)
			data.CategoryTools.Add(tdat);	// linke Toolleiste

			// jetzt SubTools der Katergorietools generieren-Wendelsconstructionen,
			// wird als dynamische Auswahlleiste übergeben(fliegenderMenü)
			ToolsData sutdat = new ToolsData(ResourceHelper.GetGuid("StairConObjectHow1"));
			sutdat.ToolType = ToolsData.TypeOfTool.SimpleButton;
			sutdat.ToolName = ResourceHelper.GetString("StairConObjectHow1");
			sutdat.ToolTipText = sutdat.ToolName;
			sutdat.ToolImageIndex = iHowTool1Icon;
			sutdat.ToolClickHandler = new ToolClickEventHandler(MyToolClicked_01);
			tdat.SubOrHowTools.Add(sutdat);

			sutdat = new ToolsData(ResourceHelper.GetGuid("StairConObjectHow2"));
			sutdat.ToolType = ToolsData.TypeOfTool.SimpleButton;
			sutdat.ToolName = ResourceHelper.GetString("StairConObjectHow2");
			sutdat.ToolTipText = sutdat.ToolName;
			sutdat.ToolImageIndex = iHowTool2Icon;
			sutdat.ToolClickHandler = new ToolClickEventHandler(MyToolClicked_02);
			tdat.SubOrHowTools.Add(sutdat);

			sutdat = new ToolsData(ResourceHelper.GetGuid("StairConObjectHow3"));
			sutdat.ToolType = ToolsData.TypeOfTool.SimpleButton;
			sutdat.ToolName = ResourceHelper.GetString("StairConObjectHow3");
			sutdat.ToolTipText = sutdat.ToolName;
			sutdat.ToolImageIndex = iHowTool3Icon;
			sutdat.ToolClickHandler = new ToolClickEventHandler(MyToolClicked_03);
			tdat.SubOrHowTools.Add(sutdat);

			// Create Tools for this Category
			plugInHost.CategoryAddTools(data, ApplicationRibbonTabs.Home, BuildingRibbonGroups.RibbonGroupGewendelsConstructionen.ToString());
			// The handler is static and this line adds it again on every call to Initialize, so
			// running Initialize twice would add each stair page twice per dialog.
			BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(OnAddingStairPropertyPages);

		}
		//*****************************************************************
		/// <summary>
		/// called by adding Dialog Pages for BaseStairProperties
		/// </summary>
		private static void OnAddingStairPropertyPages(object sserDataObject, AddDialogPagesEventArgs seeEvent)
		{
			// Adding pages to CyStairConstructions-properties dialog
			if (sserDataObject is BaseStairProperties)
			{
				BaseStairProperties props = sserDataObject as BaseStairProperties;

				bool bFullCalcMode = false;
				// The stair type picks the page set: Other and WithoutHandrail turn on full
				// calculation mode, which adds the landings page and is passed to the structure
				// page. WithHandrail and WithBrush keep it off, and any other type also leaves it
				// false.
				if ((props.StairType == Stair.eStairType.Other) || (props.StairType == Stair.eStairType.WithoutHandrail))
					bFullCalcMode = true;
				else if ((props.StairType == Stair.eStairType.WithHandrail) || (props.StairType == Stair.eStairType.WithBrush))
					bFullCalcMode = false;

				// The dialog title comes from the tool last clicked, not from the stair being
				// edited, because enumNumberCreateTool is a static field set only in the click
				// handlers. Before any click it holds Gwendel2P, so the two-point title is shown.
				// A menu type not listed here leaves the title as it was.
				switch (enumNumberCreateTool)
				{
					case Stair.eStairMenuType.Gwendel2P:
						seeEvent.PageDialog.Text = ResourceHelper.GetString("StairConObjectHow1");

						break;

					case Stair.eStairMenuType.GwendelPo:
						seeEvent.PageDialog.Text = ResourceHelper.GetString("StairConObjectHow2");

						break;

					case Stair.eStairMenuType.GwendelPk:
						seeEvent.PageDialog.Text = ResourceHelper.GetString("StairConObjectHow3");

						break;

				}

				// Pages are added in this order, which is the order they appear: general,
				// structure, landings (full mode only), handrail profile, bar profile, openings.
				BaseStairPropertiesPage page = new BaseStairPropertiesPage();
				page.SetDataReference(props);
				// Each page goes under ParentPageNode when the dialog supplies one, and otherwise
				// at the top level of the page container.
				if (seeEvent.ParentPageNode != null)
					seeEvent.ParentPageNode.PageNodes.Add(page);
				else
					seeEvent.PageContainer.PageNodes.Add(page);

				StairStructurePage structurePage = new StairStructurePage(bFullCalcMode);
				structurePage.SetDataReference(props);
				if (seeEvent.ParentPageNode != null)
					seeEvent.ParentPageNode.PageNodes.Add(structurePage);
				else
					seeEvent.PageContainer.PageNodes.Add(structurePage);

				// LandingPage
				if (bFullCalcMode)
				{
					StairLandingPage lpage = new StairLandingPage();
					lpage.SetDataReference(props);
					lpage.Text = ResourceHelper.GetString("strLandings");
					if (seeEvent.ParentPageNode != null)
						seeEvent.ParentPageNode.PageNodes.Add(lpage);
					else
						seeEvent.PageContainer.PageNodes.Add(lpage);

				}
				// mit dieser Methode ist es Möglich eine neue Seite im Dialog einzugliedern an einem Betibigen Teilpunkt wenn das seeEvent.ParentPageNode entspricht
				StairHandrailPage handrailPage = new StairHandrailPage(true);	// Geländerprofil
				handrailPage.SetDataReference(props);
				if (seeEvent.ParentPageNode != null)
					seeEvent.ParentPageNode.PageNodes.Add(handrailPage);
				else
					seeEvent.PageContainer.PageNodes.Add(handrailPage);

				// The same page class with false shows the bar profile instead of the handrail
				// profile.
				StairHandrailPage barPage = new StairHandrailPage(false);	// Stabprofil
				barPage.SetDataReference(props);
				if (seeEvent.ParentPageNode != null)
					seeEvent.ParentPageNode.PageNodes.Add(barPage);
				else
					seeEvent.PageContainer.PageNodes.Add(barPage);

				StairAperturePage aperturePage = new StairAperturePage();
				aperturePage.SetDataReference(props);
				if (seeEvent.ParentPageNode != null)
					seeEvent.ParentPageNode.PageNodes.Add(aperturePage);
				else
					seeEvent.PageContainer.PageNodes.Add(aperturePage);
			}
		}
		//*****************************************************************
		/// <summary>
		/// StairConstruction für das StairConObject - Tool gestartet
		/// es wird das dynamische Menü zur 2 Punkten Construction angezeigt
		/// </summary>
		private static void MyToolClicked_01(IView CyMDIChildren, System.Guid guidDummy)
		{
			// first we check if we have a valid view and a document

			// From the view we can determine the current Document
			// On a Document lies the ToolStack
			if ((CyMDIChildren != null) && CyMDIChildren.IsGraphicView && CyMDIChildren.Document != null)
			{
				Trace.WriteLine(" > Menuklick: Stair 2 Points");
				// Set before the tool is pushed so that a properties dialog opened later shows the
				// two-point title.
				enumNumberCreateTool = Stair.eStairMenuType.Gwendel2P;

				// So we create a Tool (Here the StairConObject-Tool) and so on in the MyToolClicked-Event
				Tool myTool = new StairTool(CyMDIChildren.Document, CyMDIChildren.ActiveFoil, ResourceHelper.GetString("strUndoTextStair2Points"), null, default(Tool.ExclusiveMode), StairTool.CursorType.TwoPoints);
				Trace.WriteLine(" > New Tool : Tool polygonal Stair");

				// Ans jeztz legt man das Werkzeug auf den stack
				CyMDIChildren.Document.ToolStack.Push(myTool, true);
			} // if
		}	// MyToolClicked_01
		//*****************************************************************
		/// <summary>
		/// StairConstruction für das StairConObject - Tool gestartet
		/// es wird das dynamische Menü zur einem Polygonzug Construction angezeigt
		/// </summary>
		private static void MyToolClicked_02(IView CyMDIChildren, System.Guid guidDummy)
		{
			// first we check if we have a valid view and a document

			// From the view we can determine the current Document
			// On a Document lies the ToolStack
			if ((CyMDIChildren != null) && CyMDIChildren.IsGraphicView && CyMDIChildren.Document != null)
			{
				Trace.WriteLine(" > Menuklick: polygonal Stair");
				// Stored so the properties dialog shows the polygonal title.
				enumNumberCreateTool = Stair.eStairMenuType.GwendelPo;

				// So we create a Tool (Here the StairConObject-Tool) and so on in the MyToolClicked-Event
				Tool myTool = new StairTool(CyMDIChildren.Document, CyMDIChildren.ActiveFoil, ResourceHelper.GetString("strUndoTextPolygonalStairs"), null, default(Tool.ExclusiveMode), StairTool.CursorType.TapeWorm);
				Trace.WriteLine(" > New Tool : Tool polygonal Stair");

				// Ans jeztz legt man das Werkzeug auf den stack
				CyMDIChildren.Document.ToolStack.Push(myTool, true);
			} // if
		}	// MyToolClicked_02
		//*****************************************************************
		/// <summary>
		/// StairConstruction für das StairConObject-Tool gestartet
		/// es wird das dynamische Menü zu einem kreisförmigen absatz Wendelconstruction angezeigt
		/// </summary>
		private static void MyToolClicked_03(IView CyMDIChildren, System.Guid guidDummy)
		{
			// first we check if we have a valid view and a document

			// From the view we can determine the current Document
			// On a Document lies the ToolStack
			if ((CyMDIChildren != null) && CyMDIChildren.IsGraphicView && CyMDIChildren.Document != null)
			{
				Trace.WriteLine(" > Menuklick: landing Stair");
				// Stored so the properties dialog shows the landing title.
				enumNumberCreateTool = Stair.eStairMenuType.GwendelPk;

				// So we create a Tool (Here the StairConObject-Tool) and so on in the MyToolClicked-Event
				Tool myTool = new StairLandingTool(CyMDIChildren.Document, CyMDIChildren.ActiveFoil, ResourceHelper.GetString("strUndoTextLandingStairs"), null, default(Tool.ExclusiveMode), StairTool.CursorType.TapeWorm);
				Trace.WriteLine(" > New Tool : Tool landing Stair");

				// Ans jeztz legt man das Werkzeug auf den stack
				CyMDIChildren.Document.ToolStack.Push(myTool, true);
			} // if
		}	// MyToolClicked_03

		#region IPlugIn-Members

		/// <summary>
		/// clean up any resources being used
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// short description in referenced language of object
		/// </summary>
		public string Description
		{
			get
			{
				return this.strPlugInDesc;
			}
		}

		/// <summary>
		/// Name of PlugIn-Author
		/// </summary>
		public string Author
		{
			get
			{
				return this.strPlugInAuthor;
			}
		}

		/// <summary>
		/// Name of the PlugIn
		/// </summary>
		public string Name
		{
			get
			{
				return this.strPlugInName;
			}
		}

		/// <summary>
		/// Version of the PlugIn
		/// </summary>
		public string Version
		{
			get
			{
				return this.strPlugInVersion;
			}
		}
		#endregion
	}
}
