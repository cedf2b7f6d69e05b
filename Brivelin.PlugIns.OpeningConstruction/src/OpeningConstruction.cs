/*
 * Plug-in that adds a window construction category to the Home ribbon tab. The category has a
 * button that opens a new construction view and three groups of sub-tools: casement, frame element
 * and parameter. Each sub-tool passes its index in its name array to the matching handler as a sub
 * type, so the order of those arrays decides what each button does. The drawing tools are pushed
 * onto the document's tool stack only when the clicked view shows a BViewConstruction. A view of
 * that kind is made by OnNewConstruction, which sets the construction as the view's foil and
 * active foil.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.OpeningConstruction.Tools;

namespace Brivelin.PlugIns.OpeningConstruction
{
	/// <summary>
	/// The plug-in of the window construction: opens a construction view and registers the tools
	/// that draw casements, frame elements and parameters into it.
	/// </summary>
	public class OpeningConstruction : IPlugIn
	{
		/// <summary>
		/// The position in the array is the sub type given to CasementTool; reordering these
		/// strings changes which shape each button draws.
		/// </summary>
		private static readonly string[] casementTools =
		{
			"strCasementRectangle", "strCasementPolygon", "strCasementCircle", "strCasementArch",
			"strCasementArchHalf", "strCasementArchPointed", "strCasementArchHalfPointed"
		};

		/// <summary>
		/// Index 0 is the mullion, index 1 the transom; ElementTool receives the index.
		/// </summary>
		private static readonly string[] elementTools = { "strElementFrameMullion", "strElementFrameTransom" };

		/// <summary>
		/// Index 1 (centred) gets four points, and index 2 (frame) gets three points with the frame
		/// flag; see OnParameterTool.
		/// </summary>
		private static readonly string[] parameterTools = { "strParameterRaster", "strParameterCentered", "strParameterFrame" };

		public void Initialize(IPlugInHost plugInHost)
		{
			// The category's id and all tool ids are GUIDs looked up by resource name.
			CategoryToolsData data = new CategoryToolsData(ResourceHelper.GetGuid("OpeningConstruction"));
			data.CategoryPlugIn = this;
			data.CategoryName = ResourceHelper.GetString("strPlugInName");
			data.CategoryToolTipText = data.CategoryName;
			// The category's and its tools' image (index 0 of the list).
			data.CategoryAndToolsImageList = new ImageList();
			// One image, at index 0, is shared by the category and its tools.
			data.CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnConstructionTools"));
			data.CategoryTools = new ToolsDataList();

			// Buttons appear in the order they are added: new construction first, then the three
			// sub-tool groups.
			data.CategoryTools.Add(CreateTool("strConstruction", OnNewConstruction));
			data.CategoryTools.Add(CreateTool("strCasementObject", casementTools, OnCasementTool));
			data.CategoryTools.Add(CreateTool("strElementObject", elementTools, OnElementTool));
			data.CategoryTools.Add(CreateTool("strParameterObject", parameterTools, OnParameterTool));

			plugInHost.CategoryAddTools(data, ApplicationRibbonTabs.Home, BuildingRibbonGroups.Home.ToString());
		}

		public string Description
		{
			get { return ResourceHelper.GetString("strPlugInName"); }
		}

		public string Author
		{
			// No author is given.
			get { return string.Empty; }
		}

		public string Name
		{
			get { return ResourceHelper.GetString("strPlugInName"); }
		}

		public string Version
		{
			// Reports the version of the executing assembly.
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Builds a simple button whose name, tooltip and GUID all come from the same resource key.
		/// </summary>
		private static ToolsData CreateTool(string name, ToolClickEventHandler handler)
		{
			ToolsData tool = new ToolsData(ResourceHelper.GetGuid(name));
			tool.ToolType = ToolsData.TypeOfTool.SimpleButton;
			tool.ToolName = ResourceHelper.GetString(name);
			tool.ToolTipText = tool.ToolName;
			tool.ToolClickHandler = handler;
			return tool;
		}

		/// <summary>A tool whose how-tools start it for each sub type (their index).</summary>
		private static ToolsData CreateTool(string name, string[] subTools, Action<IView, int> start)
		{
			// The group button itself gets a null click handler; only its sub-tools start
			// anything.
			ToolsData tool = CreateTool(name, null);
			tool.SubOrHowTools = new ToolsDataList();
			for (int i = 0; i < subTools.Length; i++)
			{
				// A fresh variable for each pass is needed because a for loop shares one i across
				// all lambdas. Without it, every button would call start with subTools.Length. For
				// example, the second casement entry starts with sub type 1.
				int subType = i;
				// The tool GUID passed to the handler is ignored; only the captured index is used.
				tool.SubOrHowTools.Add(CreateTool(subTools[i], (view, id) => start(view, subType)));
			}
			return tool;
		}

		/// <summary>Opens a view of a new construction (one raster field, its frame) in the view's document.</summary>
		private static void OnNewConstruction(IView view, Guid toolID)
		{
			// Needs a view with a document and an MDI parent to create the new view in.
			if (view == null || view.Document == null || Brivelin.CyCore.Application.MDIParent == null)
				return;

			Document document = view.Document;
			// The new 2D view manager prefers view-specific objects, so points and lines drawn
			// there stay in that view.
			IView constructionView = Brivelin.CyCore.Application.MDIParent.CreateView(document, new ViewMan2D(document) { PrefersViewSpecific = true }, view.ActiveFoil, false);
			if (constructionView == null)
				return;

			BViewConstruction viewConstruction = new BViewConstruction(constructionView, document, ResourceHelper.GetString("strConstruction"), new WorkingPlane(ResourceHelper.GetString("strConstruction")), new Construction(false));
			// Setting the construction as both the view foil and the active foil lets
			// GetConstructionView find it. New objects then go into it.
			constructionView.ViewMap.ViewFoil = viewConstruction;
			constructionView.ViewMap.ActiveFoil = viewConstruction;
			Brivelin.CyCore.Application.ActivateView(constructionView);
			// Runs after the view has been activated.
			viewConstruction.InsertNeededObjects();
		}

		private static void OnCasementTool(IView view, int subType)
		{
			BViewConstruction viewConstruction = GetConstructionView(view);
			if (viewConstruction != null)
				view.Document.ToolStack.Push(new CasementTool(view.Document, viewConstruction, subType), true);
		}

		private static void OnElementTool(IView view, int subType)
		{
			BViewConstruction viewConstruction = GetConstructionView(view);
			if (viewConstruction != null)
				view.Document.ToolStack.Push(new ElementTool(view.Document, viewConstruction, subType), true);
		}

		/// <summary>Raster (3 points), centred (4 points) or frame (3 points) parameter.</summary>
		private static void OnParameterTool(IView view, int subType)
		{
			BViewConstruction viewConstruction = GetConstructionView(view);
			// Sub type 1 (centred) takes 4 points, and every other sub type takes 3. The last
			// argument is true only for sub type 2 (frame). For example, strParameterRaster at
			// index 0 gives 3 points and false.
			if (viewConstruction != null)
				view.Document.ToolStack.Push(new ParameterTool(view.Document, viewConstruction, subType == 1 ? 4 : 3, subType == 2), true);
		}

		/// <summary>The construction shown in the view; the tools work in construction views only.</summary>
		private static BViewConstruction GetConstructionView(IView view)
		{
			// Returns null when the view, its document or its view map is missing.
			if (view == null || view.Document == null || view.ViewMap == null)
				return null;
			// Null for any view whose foil is not a construction, so the tool handlers do nothing
			// there.
			return view.ViewMap.ViewFoil as BViewConstruction;
		}
	}
}
