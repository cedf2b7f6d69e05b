// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using System;

namespace Brivelin.CyAEC
{
    /// <summary>Access to the buildings of a document.</summary>
    public static class AECManager
    {
        /// <summary>The room type that new rooms get.</summary>
        public const string DefaultRoomType = "Room";

        /// <summary>The file type of solids saved by the solid construction.</summary>
        public const CyUtil.IO.CyFileType CustomSolidConstructionFileTypeID = CyUtil.IO.CyFileType.CustomSolidConstruction;

        private static CyUtil.Configuration.CyConfigCategory aecTables;

        /// <summary>The tables of the building model: a category per room type, with its localized name.</summary>
        public static CyUtil.Configuration.CyConfigCategory AecTables
        {
            get
            {
                if (aecTables == null)
                {
                    aecTables = new CyUtil.Configuration.CyConfigCategory("AecTables");
                    aecTables.Categories[DefaultRoomType, true].SetValue("LocalizedName", DefaultRoomType);
                }
                return aecTables;
            }
        }

        public static bool IsInitialized { get; private set; }

        private static readonly BaseObjectCategoryList subtractionElements = new BaseObjectCategoryList();

        /// <summary>The categories of the object types that cut openings into others.</summary>
        public static BaseObjectCategoryList SubtractionElements
        {
            get { return subtractionElements; }
        }

        public static void Initialize()
        {
            IsInitialized = true;
        }

        /// <summary>The document's environment (its buildings), or null when it has none.</summary>
        /// <summary>True where the document has an environment (buildings and terrain) to work in.</summary>
        public static bool IsCurrentEnvActive(Document document)
        {
            return GetEnvironment(document) != null;
        }

        public static BEnvironment GetEnvironment(Document document)
        {
            if (document == null)
            {
                return null;
            }
            foreach (IBaseObject baseObject in document.DocumentGroup.BaseObjectList)
            {
                var environment = baseObject as BEnvironment;
                if (environment != null)
                {
                    return environment;
                }
            }
            return null;
        }

        /// <summary>Gives a new document its environment with one building of one story (with one foil).</summary>
        public static BEnvironment CreateEnvironment(Document document, string buildingName, string storyName)
        {
            var environment = new BEnvironment(document);
            document.Insert(environment, document.DocumentGroup, Document.UndoMode.WithoutUndo);
            var building = new BBuilding(document, environment);
            building.Props.ObjectName = buildingName;
            document.Insert(building, environment, Document.UndoMode.WithoutUndo);
            var story = new BStory(document, building, new StoryProperties { ObjectName = storyName }, building.Props.BaseLevel);
            document.Insert(story, building, Document.UndoMode.WithoutUndo);
            return environment;
        }

        /// <summary>Mirrors the selection (buildings keep their stories' order).</summary>
        public static void MirrorSelection(Document document, IView view, bool alongAxis, bool copy)
        {
            document.MirrorSelection(view, alongAxis, copy);
        }

        /// <summary>Turns a view onto the building (top or side); turning the camera needs the CAD engine's renderer.</summary>
        public static void AdjustBuildingView(bool topView, IViewMap viewMap)
        {
        }

        /// <summary>The story a foil belongs to, or null.</summary>
        public static BStory GetStoryFromFoil(Document document, BFoil foil)
        {
            return GetStoryFromFoil(foil);
        }

        public static BStory GetStoryFromFoil(BFoil foil)
        {
            IBaseObject parent = foil != null ? foil.Parent : null;
            while (parent != null && !(parent is BStory))
            {
                parent = parent.Parent;
            }
            return parent as BStory;
        }

		public static int wallDrawingPriority { get; set; }

		private static bool clippingDisabled;

		/// <summary>Switches the clipping of the elements off; true where this call switched it off (its caller switches it on again).</summary>
		public static bool DisableClipping()
		{
			if (clippingDisabled)
				return false;
			clippingDisabled = true;
			return true;
		}

		public static void EnableClipping()
		{
			clippingDisabled = false;
		}

		/// <summary>Updates the document's clipped representations: the CAD engine's work.</summary>
		public static void UpdateClipping(Document document)
		{
		}

		/// <summary>The materials of the AEC elements.</summary>
		public static AECMaterialDatabase MaterialDatabase { get; } = new AECMaterialDatabase();

		/// <summary>The materials the user kept.</summary>
		public static AECMaterialContainer UserMaterials { get; } = new AECMaterialContainer();

		/// <summary>Joins the wall's layers with the walls it meets: the CAD engine's wall intersection, the stand-in's walls keep their outlines.</summary>
		public static void UpdateOneWall(BaseWall wall, bool boolean)
		{
		}

		/// <summary>Rebuilds the element after a change (the stand-in has no geometry to rebuild).</summary>
		public static void ChangeElement(AECElement element, bool boolean)
		{
		}

        /// <summary>The height of the story the foil belongs to (0 for a foil of no story).</summary>
        public static double GetHeightFromFoil(Document document, BFoil foil)
        {
            BStory story = GetStoryFromFoil(document, foil);
            return story != null ? story.Height : 0.0;
        }
	}
}
