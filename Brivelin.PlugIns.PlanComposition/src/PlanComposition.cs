/*
 * Registers a plan-composition category of four tools on the host's Layout ribbon, creates plan
 * views that hold placed child views, and keeps the tools' enabled state in step with the active
 * view. Initialize checks the host, subscribes to active-view changes and builds the category
 * data, whose icons come from the shared static image list filled by the constructor. The
 * name-based CreatePlanView fills a two-part property list, shows it as a dialog and passes a
 * confirmed list to the list-based overload. That overload builds a ViewManPlan wired to
 * CreateViewMapPlan and FrozenStateChanged, and each new ViewMapPlan reports active-child changes
 * back for tool enabling. The tool handlers push interactive tools onto the document's tool stack
 * or remove a plan child under one undo entry.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Licensing;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Tools;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.PlanComposition
{
	public class PlanComposition : IPlugIn, ILicenseComponent
	{
		/// <summary>
		/// Static and shared by all instances; the constructor clears and refills it, so the static
		/// index fields always point into its current contents.
		/// </summary>
		private static readonly ImageList imageList = new ImageList();
		private static int planImageIndex;
		private static int planToolImageIndex;
		/// <summary>
		/// Tool GUIDs are read from the Guids resource when the type initializes; the same values
		/// are used when registering the tools and when enabling or disabling them, so both stay
		/// matched.
		/// </summary>
		private static readonly Guid planChild2DToolGuid = ResourceHelper.GetGuid("PlanChild2DTool");
		private static readonly Guid planChildSelectToolGuid = ResourceHelper.GetGuid("PlanChildSelectTool");
		private static readonly Guid planChildDeleteToolGuid = ResourceHelper.GetGuid("PlanChildDeleteTool");
		private static int planChild2DToolImageIndex;
		private static int planChildSelectToolImageIndex;
		private static int planChildDeleteToolImageIndex;
		private static readonly string pluginName = ResourceHelper.GetString("PlugInName");
		private static readonly string pluginDescription = ResourceHelper.GetString("PlugInDescription");
		private static readonly string pluginAuthor = ResourceHelper.GetString("PlugInAuthor");
		/// <summary>
		/// Taken from the executing assembly's version, not from a resource.
		/// </summary>
		private static readonly string pluginVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		/// <summary>
		/// Built in Initialize and handed to the host; it holds all four tool entries.
		/// </summary>
		private CategoryToolsData categoryToolsData;
		/// <summary>
		/// Stays null when the host finds no help file; the help menu entry is then never added.
		/// </summary>
		private string helpFilePath;
		/// <summary>
		/// Key for the trial queries in TrialDaysLeft and TrialExpired.
		/// </summary>
		private static readonly Guid licenseGuid = new Guid("{4128AC89-8400-4C2D-9CF3-8B1649595505}");
		private const string ApplicationIdentifier = "CACAD|PlanComposition";
		private const int ImageCount = 5;
		/// <summary>
		/// Fills the shared image list in a fixed order; on the cleared list Images.Add returns 0
		/// to 4, and those indices are stored for the category and its tools.
		/// </summary>
		public PlanComposition()
		{
			// Magenta pixels become transparent; the same colour is passed as the mask to every
			// Add below.
			imageList.TransparentColor = Color.Magenta;
			// Clearing first keeps a second construction from appending duplicates and shifting
			// the stored indices.
			imageList.Images.Clear();
			planImageIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlan"), imageList.TransparentColor);
			planToolImageIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanTool"), imageList.TransparentColor);
			planChild2DToolImageIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanChild2DTool"), imageList.TransparentColor);
			planChildSelectToolImageIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanChildSelectTool"), imageList.TransparentColor);
			planChildDeleteToolImageIndex = imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanChildDeleteTool"), imageList.TransparentColor);
		}
		/// <summary>
		/// Throws InvalidHostAppException before anything is subscribed or registered when the
		/// running application's GUID differs from the expected one.
		/// </summary>
		public void Initialize(IPlugInHost plugInHost)
		{
			if (!Application.AppGuid.Equals(new Guid("{E0F331B8-49D4-40a5-9260-C1D813E82CE9}")))
			{
				throw new InvalidHostAppException();
			}
			plugInHost.ApplicationClosing += OnApplicationClosing;
			// Every active-view change goes through OnActiveViewChanged to UpdateToolStates.
			Application.DocManager.ActiveViewChanged += new ViewEventHandler(OnActiveViewChanged);
			this.categoryToolsData = new CategoryToolsData(ResourceHelper.GetGuid("PlanComposition"));
			this.categoryToolsData.CategoryPlugIn = this;
			this.categoryToolsData.CategoryAndToolsImageList = imageList;
			this.categoryToolsData.CategoryImageIndex = planImageIndex;
			this.categoryToolsData.CategoryName = ResourceHelper.GetString("CategoryName");
			this.categoryToolsData.CategoryToolTipText = this.categoryToolsData.CategoryName;
			this.categoryToolsData.CategoryTools = new ToolsDataList();
			// Clicking the category also refreshes the enabled state of the tools for the current
			// view.
			this.categoryToolsData.CategoryToolClickHandler = (ToolClickEventHandler)Delegate.Combine(this.categoryToolsData.CategoryToolClickHandler, new ToolClickEventHandler(OnCategoryToolClick));
			ToolsData toolsData = new ToolsData(ResourceHelper.GetGuid("PlanTool"));
			toolsData.ToolName = ResourceHelper.GetString("strPlanTool");
			toolsData.ToolType = ToolsData.TypeOfTool.boolCheck;
			toolsData.RibbonToolType = ToolsData.TypeOfTool.boolCheck;
			toolsData.ToolImageIndex = planToolImageIndex;
			toolsData.ToolTipText = toolsData.ToolName;
			toolsData.SubOrHowTools = new ToolsDataList();
			toolsData.ToolClickHandler = (ToolClickEventHandler)Delegate.Combine(toolsData.ToolClickHandler, new ToolClickEventHandler(OnPlanTool));
			this.categoryToolsData.CategoryTools.Add(toolsData);
			ToolsData planChildTool = new ToolsData(planChild2DToolGuid);
			planChildTool.ToolName = ResourceHelper.GetString("strPlanChild2DTool");
			planChildTool.ToolType = ToolsData.TypeOfTool.boolCheck;
			planChildTool.RibbonToolType = ToolsData.TypeOfTool.boolCheck;
			planChildTool.ToolImageIndex = planChild2DToolImageIndex;
			planChildTool.ToolTipText = planChildTool.ToolName;
			planChildTool.SubOrHowTools = new ToolsDataList();
			planChildTool.ToolClickHandler = (ToolClickEventHandler)Delegate.Combine(planChildTool.ToolClickHandler, new ToolClickEventHandler(OnPlanChild2DTool));
			this.categoryToolsData.CategoryTools.Add(planChildTool);
			planChildTool = new ToolsData(planChildSelectToolGuid);
			planChildTool.ToolName = ResourceHelper.GetString("strPlanChildSelectTool");
			planChildTool.ToolType = ToolsData.TypeOfTool.boolCheck;
			planChildTool.RibbonToolType = ToolsData.TypeOfTool.boolCheck;
			planChildTool.ToolImageIndex = planChildSelectToolImageIndex;
			planChildTool.ToolTipText = planChildTool.ToolName;
			planChildTool.SubOrHowTools = new ToolsDataList();
			planChildTool.ToolClickHandler = (ToolClickEventHandler)Delegate.Combine(planChildTool.ToolClickHandler, new ToolClickEventHandler(OnPlanChildSelectTool));
			this.categoryToolsData.CategoryTools.Add(planChildTool);
			planChildTool = new ToolsData(planChildDeleteToolGuid);
			planChildTool.ToolName = ResourceHelper.GetString("strPlanChildDeleteTool");
			// Unlike the three check-style tools above, delete is a click tool, matching its
			// one-shot handler.
			planChildTool.ToolType = ToolsData.TypeOfTool.clickDontSave;
			planChildTool.RibbonToolType = ToolsData.TypeOfTool.clickDontSave;
			planChildTool.ToolImageIndex = planChildDeleteToolImageIndex;
			planChildTool.ToolTipText = planChildTool.ToolName;
			planChildTool.SubOrHowTools = new ToolsDataList();
			planChildTool.ToolClickHandler = (ToolClickEventHandler)Delegate.Combine(planChildTool.ToolClickHandler, new ToolClickEventHandler(OnPlanChildDeleteTool));
			this.categoryToolsData.CategoryTools.Add(planChildTool);
			// All four tool entries are added to the category before it is passed to the host in
			// one call.
			plugInHost.CategoryAddTools(this.categoryToolsData, ApplicationRibbonTabs.Layout, LayoutRibbonGroups.Categories.ToString());
			this.helpFilePath = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
			// The help menu entry is added only when a help file path is found; both base object
			// types are registered either way.
			if (this.helpFilePath != null)
			{
				PlugInMenuEntry pentry = new PlugInMenuEntry(this, ResourceHelper.GetString("PlugInName"), MenuCategories.Document, SubMenuCategories.DocumentDataMgmt, new MenuEntryEventHandler(OnHelpMenuEntry), -1, null);
				plugInHost.MenuAddEntry(pentry);
			}
			Application.RegisterInternalBaseObjectType(typeof(BPlanChild2D), null);
			Application.RegisterInternalBaseObjectType(typeof(BViewPlan), null);
		}
		public void Dispose()
		{
		}
		public string Description
		{
			get
			{
				return PlanComposition.pluginDescription;
			}
		}
		public string Author
		{
			get
			{
				return PlanComposition.pluginAuthor;
			}
		}
		public string Name
		{
			get
			{
				return PlanComposition.pluginName;
			}
		}
		public string Version
		{
			get
			{
				return PlanComposition.pluginVersion;
			}
		}
		/// <summary>
		/// Same identifier string that ReadLicenseFile passes to LicenseHelper.
		/// </summary>
		public string ApplicationID
		{
			get
			{
				return "CACAD|PlanComposition";
			}
		}
		public bool IsLicensed
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Trial figures come from LicenseHelper under licenseGuid, independently of IsLicensed.
		/// </summary>
		public int TrialDaysLeft
		{
			get
			{
				return LicenseHelper.TrialDaysLeft(PlanComposition.licenseGuid);
			}
		}
		public bool TrialExpired
		{
			get
			{
				return LicenseHelper.HasExpired(PlanComposition.licenseGuid);
			}
		}
		/// <summary>
		/// Returns 1 when LicenseHelper accepts the file for this application identifier, else 0.
		/// </summary>
		public int ReadLicenseFile(string path)
		{
			if (!LicenseHelper.AddLicense(path, "CACAD|PlanComposition"))
			{
				return 0;
			}
			return 1;
		}
		/// <summary>
		/// Requires a ViewPlanProperties and a ViewPlanSheetProperties in the list and an existing
		/// MDI parent. Every exception, including these argument checks, is logged, shown in a
		/// message box and turned into a null result, so callers get null instead of an exception.
		/// </summary>
		public static IView CreatePlanView(Document document, BasePropertiesCollList viewFoilProps)
		{
			IView result;
			try
			{
				if (document == null)
				{
					throw new BaseArgumentNullException("document");
				}
				if (viewFoilProps == null)
				{
					throw new BaseArgumentNullException("viewFoilProps");
				}
				ViewPlanProperties viewPlanProperties = viewFoilProps.GetTypedObject(typeof(ViewPlanProperties)) as ViewPlanProperties;
				if (viewPlanProperties == null)
				{
					throw new BaseArgumentException("No 'ViewPlanProperties' found in list.", "viewFoilProps");
				}
				if (!(viewFoilProps.GetTypedObject(typeof(ViewPlanSheetProperties)) is ViewPlanSheetProperties))
				{
					throw new BaseArgumentException("No 'ViewPlanSheetProperties' found in list.", "viewFoilProps");
				}
				if (Application.MDIParent == null)
				{
					throw new BaseNullReferenceException("Application.MDIParent");
				}
				// Starts from the identity transform; the scale comes from the user's plan
				// properties.
				ViewManPlan viewManPlan = new ViewManPlan(document, Matrix4.identityMatrix);
				viewManPlan.Scale = viewPlanProperties.Scale;
				// Both callbacks point to static methods of this class, so the view map and freeze
				// handling for every plan view go through CreateViewMapPlan and
				// FrozenStateChanged.
				viewManPlan.ViewMapCreator = new ViewManPlan.ViewMapCreationCallback(PlanComposition.CreateViewMapPlan);
				viewManPlan.FrozenStateChange = new ViewManPlan.FrozenStateChangeCallback(PlanComposition.FrozenStateChanged);
				// The view object, its working plane and its name all take the ObjectName from the
				// properties, and it keeps the whole property list.
				BViewPlan bview = new BViewPlan(null, document, viewPlanProperties.ObjectName, new WorkingPlane(viewPlanProperties.ObjectName), viewFoilProps);
				Application.DocManager.NewCustomView(document, viewManPlan, bview, ResourceHelper.LoadIcon("symPlanSmall", 16, 16), null);
				// Read after NewCustomView, once the view has been registered with the document
				// manager.
				result = bview.View;
				Brivelin.CyCore.ViewVisibilities.ViewVisibility viewVisibilities = viewManPlan.ViewVisibilities;
				// Terrain elements and the estate are kept out of plan views; if the view manager
				// has no visibility settings this step is skipped.
				if (viewVisibilities != null)
				{
					viewVisibilities.ExcludedBaseObjectTypes.Add(typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrain));
					viewVisibilities.ExcludedBaseObjectTypes.Add(typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement));
					viewVisibilities.ExcludedBaseObjectTypes.Add(typeof(Brivelin.CyAEC.Elements.Terrain.BaseTerrainShaper));
					viewVisibilities.ExcludedBaseObjectTypes.Add(typeof(Brivelin.CyAEC.Model.BEstate));
				}
				// Runs after the exclusions are added so that they take part in the initial
				// visibility set.
				viewManPlan.InitializeVisibilities();
			}
			catch (Exception ex)
			{
				Logging.Log(null, "CreatePlanView(Document, BasePropertiesCollList)", ex, LoggingType.Error);
				MessageBox.Show(ex.Message);
				result = null;
			}
			return result;
		}
		public static IView CreatePlanView(Document document, string viewName)
		{
			return PlanComposition.CreatePlanView(document, viewName, null);
		}
		/// <summary>
		/// Unlike the list-based overload, exceptions here are logged by message only and give a
		/// null result; cancelling the dialog also returns null.
		/// </summary>
		public static IView CreatePlanView(Document document, string viewName, BasePropertiesCollList additionalProps)
		{
			IView result = null;
			try
			{
				if (document == null)
				{
					throw new BaseNullReferenceException("document");
				}
				if (Application.MDIParent == null)
				{
					throw new BaseNullReferenceException("Application.MDIParent");
				}
				// Auto-naming counts existing plan views plus one: with two ViewManPlan entries
				// planNumber goes 1, 2, 3 and the name becomes the "strPlan" text followed by "
				// 3".
				if (string.IsNullOrEmpty(viewName))
				{
					int planNumber = 1;
					foreach (ViewMan viewMan in document.ViewManContainer)
					{
						if (viewMan is ViewManPlan)
						{
							planNumber++;
						}
					}
					viewName = ResourceHelper.GetString("strPlan");
					viewName = viewName + " " + planNumber;
				}
				// The two property objects the list-based overload checks for are always added
				// first; additional properties come after them.
				BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList(null, 2);
				ViewPlanProperties viewPlanProperties = new ViewPlanProperties();
				viewPlanProperties.ObjectName = viewName;
				basePropertiesCollList.Add(viewPlanProperties);
				ViewPlanSheetProperties viewPlanSheetProperties = new ViewPlanSheetProperties();
				basePropertiesCollList.Add(viewPlanSheetProperties);
				if (additionalProps != null)
				{
					basePropertiesCollList.AddRange(additionalProps);
				}
				// The user edits the properties in this dialog; only OK leads to creating the
				// view.
				if (basePropertiesCollList.ShowDialog(Application.MDIWindow) == DialogResult.OK)
				{
					result = PlanComposition.CreatePlanView(document, basePropertiesCollList);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(null, "CreatePlanView", ex.Message, LoggingType.Error);
			}
			return result;
		}
		/// <summary>
		/// Places a 2D child in a plan view between positions p1 and p2, showing the child area
		/// from viewPortMin to viewPortMax. Argument errors are thrown to the caller, and the
		/// insertion uses NoUndo, so it adds no undo step of its own.
		/// </summary>
		public static BPlanChild2D CreatePlanChild(IView planView, ViewMan2D childViewMan, Vector3 p1, Vector3 p2, Vector3 viewPortMin, Vector3 viewPortMax, BFoil activeFoil)
		{
			if (planView == null)
			{
				throw new BaseArgumentNullException("planView");
			}
			if (childViewMan == null)
			{
				throw new BaseArgumentNullException("childViewMan");
			}
			if (p1 == null || p2 == null)
			{
				throw new BaseArgumentNullException("Child-Position not specified!");
			}
			if (viewPortMin == null || viewPortMax == null)
			{
				throw new BaseArgumentNullException("Child-ViewPort not specified!");
			}
			// The view must currently show a plan map; the child is inserted into that map.
			ViewMapPlan viewMapPlan = planView.ViewMap as ViewMapPlan;
			if (viewMapPlan == null)
			{
				throw new BaseInvalidOperationException("View is no Plan-View");
			}
			Document document = planView.Document;
			if (document == null)
			{
				throw new BaseNullReferenceException("document");
			}
			BPlanChild2D bPlanChild2D = new BPlanChild2D(document, childViewMan, viewMapPlan, p1, p2, viewPortMin, viewPortMax, activeFoil);
			document.InsertExclusively(bPlanChild2D, viewMapPlan, Document.UndoMode.NoUndo);
			return bPlanChild2D;
		}
		private static void OnCategoryToolClick(IView activeView, Guid toolGuid)
		{
			PlanComposition.UpdateToolStates(activeView);
		}
		/// <summary>
		/// A null view throws outside the try; failures while creating the view are only logged.
		/// Selection mode is switched on afterwards whatever the outcome.
		/// </summary>
		private void OnPlanTool(IView activeView, Guid toolGuid)
		{
			if (activeView == null)
			{
				throw new BaseArgumentNullException("activeView");
			}
			try
			{
				// A null name makes CreatePlanView pick a numbered default name and show the
				// properties dialog.
				PlanComposition.CreatePlanView(activeView.Document, (string)null);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "OnPlanTool", ex.Message, LoggingType.Error);
			}
			Application.MDIParent.SetSelectionMode(true);
		}
		/// <summary>
		/// Acts only on a plan view with a document; pushes a rectangle tool with its flag set to
		/// true, while the 3D path in OnPlanChildSelectTool passes false together with the chosen
		/// map.
		/// </summary>
		private static void OnPlanChild2DTool(IView activeView, Guid toolGuid)
		{
			if (activeView == null)
			{
				return;
			}
			if (activeView.ViewMap is ViewMapPlan && activeView.Document != null)
			{
				Tool tool = new PlanInteraction.PlanRectangleTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPlanChild2DSingular"), true);
				activeView.Document.ToolStack.Push(tool, true);
			}
		}
		/// <summary>
		/// After the user picks a view, a 2D map gets a place tool bound to that map and a 3D map
		/// gets a rectangle tool; cancelling, a null choice or any other map type does nothing.
		/// </summary>
		private static void OnPlanChildSelectTool(IView activeView, Guid toolGuid)
		{
			if (activeView == null)
			{
				return;
			}
			if (activeView.ViewMap is ViewMapPlan && activeView.Document != null)
			{
				SelectViewDialog selectViewDialog = new SelectViewDialog();
				selectViewDialog.CurrentDocument = activeView.Document;
				if (selectViewDialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
				{
					IViewMap selectedViewMap = selectViewDialog.SelectedViewMap;
					if (selectedViewMap == null)
					{
						return;
					}
					if (selectedViewMap is ViewMap2D)
					{
						Tool tool = new PlanChildPlaceTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPlanChild2DSingular"), (ViewMap2D)selectedViewMap);
						activeView.Document.ToolStack.Push(tool, true);
						return;
					}
					if (selectedViewMap is ViewMap3D)
					{
						Tool tool = new PlanInteraction.PlanRectangleTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPlanChild3DSingular"), false, selectedViewMap);
						activeView.Document.ToolStack.Push(tool, true);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Works only when the active view shows a child-set-parent map for a plan child. The
		/// owning plan's active child is cleared before removal, and the removal is wrapped in an
		/// undo entry opened with NoAppend and then closed, so it can be undone as one step.
		/// </summary>
		private static void OnPlanChildDeleteTool(IView activeView, Guid toolGuid)
		{
			if (activeView == null)
			{
				return;
			}
			if (activeView.Document != null)
			{
				ViewMapPlanChildSetParent viewMapPlanChildSetParent = activeView.ViewMap as ViewMapPlanChildSetParent;
				if (viewMapPlanChildSetParent != null)
				{
					BPlanChild planChild = viewMapPlanChildSetParent.PlanChild;
					if (planChild != null)
					{
						ViewMapPlan planView = planChild.PlanView;
						if (planView != null)
						{
							planView.ActivePlanChild = null;
						}
						activeView.Document.DocUndoManager.OpenEntry(UndoManager.UndoType.NoAppend, ResourceHelper.GetString("strUndoPlanChildDelete"));
						activeView.Document.Remove(planChild, Document.UndoMode.Undo);
						activeView.Document.DocUndoManager.CloseEntry();
					}
				}
			}
		}
		private static void OnApplicationClosing(CancelEventArgs e)
		{
		}
		/// <summary>
		/// While a child is active, placing is disabled and delete enabled; with no active child it
		/// is the reverse, regardless of view type.
		/// </summary>
		private static void OnActivePlanChildChanged(ViewMapPlan sender, BPlanChild activePlanChild)
		{
			bool hasActiveChild = activePlanChild != null;
			Application.MDIParent.CategoryEnableTool(PlanComposition.planChild2DToolGuid, !hasActiveChild);
			Application.MDIParent.CategoryEnableTool(PlanComposition.planChildSelectToolGuid, !hasActiveChild);
			Application.MDIParent.CategoryEnableTool(PlanComposition.planChildDeleteToolGuid, hasActiveChild);
		}
		private static void OnActiveViewChanged(ViewEventArgs e)
		{
			// A null event argument counts as no view, which disables all three tools.
			PlanComposition.UpdateToolStates((e != null) ? e.View : null);
		}
		/// <summary>
		/// Placing needs a plan map. Delete needs either a plan map with an active child or a
		/// child-set-parent map. With a null view all three tools are disabled.
		/// </summary>
		private static void UpdateToolStates(IView view)
		{
			bool canPlace = false;
			bool canDelete = false;
			if (view != null)
			{
				ViewMapPlan viewMapPlan = view.ViewMap as ViewMapPlan;
				ViewMapPlanChildSetParent viewMapPlanChildSetParent = view.ViewMap as ViewMapPlanChildSetParent;
				canPlace = (viewMapPlan != null);
				canDelete = ((viewMapPlan != null && viewMapPlan.ActivePlanChild != null) || viewMapPlanChildSetParent != null);
			}
			Application.MDIParent.CategoryEnableTool(PlanComposition.planChild2DToolGuid, canPlace);
			Application.MDIParent.CategoryEnableTool(PlanComposition.planChildSelectToolGuid, canPlace);
			Application.MDIParent.CategoryEnableTool(PlanComposition.planChildDeleteToolGuid, canDelete);
		}
		private void OnHelpMenuEntry(IView activeView, string menuEntry)
		{
			// Opens the help file at its table of contents; this entry only exists when
			// helpFilePath is not null.
			Help.ShowHelp(Application.MDIForm, this.helpFilePath, HelpNavigator.TableOfContents);
		}
		/// <summary>
		/// Called through the ViewMapCreator callback set in CreatePlanView; it accepts only a
		/// ViewManPlan and subscribes the new map so that active-child changes update the tools.
		/// </summary>
		public static IViewMap CreateViewMapPlan(IView view, ViewMan viewMan)
		{
			if (view == null)
			{
				throw new BaseArgumentNullException("view");
			}
			if (viewMan == null)
			{
				throw new BaseArgumentNullException("viewMan");
			}
			ViewManPlan viewManPlan = viewMan as ViewManPlan;
			if (viewManPlan == null)
			{
				throw new BaseInvalidOperationException("viewMan is not of the expected type!");
			}
			ViewMapPlan viewMapPlan = new ViewMapPlan(view, viewManPlan);
			viewMapPlan.ActivePlanChildChanged += new ViewMapPlan.ActivePlanChildChangedHandler(PlanComposition.OnActivePlanChildChanged);
			return viewMapPlan;
		}
		/// <summary>
		/// Called through the FrozenStateChange callback; it requires a ViewManPlan whose map is a
		/// ViewMapPlan. Every plan child on the map's view foil that has a child view manager is
		/// frozen or unfrozen with the plan, and other objects are skipped.
		/// </summary>
		public static void FrozenStateChanged(ViewMan viewMan, bool toFrozen)
		{
			ViewManPlan viewManPlan = viewMan as ViewManPlan;
			if (!(viewMan is ViewManPlan))
			{
				throw new BaseInvalidOperationException("viewMan is not of the expected type!");
			}
			ViewMapGeo viewMapGeo = viewManPlan.ViewMap as ViewMapPlan;
			if (viewMapGeo == null)
			{
				throw new BaseInvalidOperationException("viewMap is not of the expected type!");
			}
			foreach (IBaseObject current in viewMapGeo.ViewFoil.BaseObjectList)
			{
				BPlanChild bPlanChild = current as BPlanChild;
				if (bPlanChild != null)
				{
					ViewMan viewManChild = bPlanChild.ChildViewMan;
					if (viewManChild != null)
					{
						if (toFrozen)
						{
							viewManChild.Freeze();
						}
						else
						{
							viewManChild.UnFreeze();
						}
					}
				}
			}
		}
	}
}
