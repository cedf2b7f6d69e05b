/*
 * Exposes the string entries of the Guids resource table as static properties, each reading one
 * key through a single shared ResourceManager. The manager is built on first access and then
 * reused. Every lookup uses the current UI culture and falls back to the neutral resources. The
 * class holds no instance state, so callers only use the static members.
 */
namespace Brivelin.PlugIns.SolarPlants.Resources {
	/// <summary>
	///   The GUIDs of the plug-in's tools and entries, one a key, read from Guids.resx.
	/// </summary>
	internal class Guids {
		
		/// <summary>
		/// Cached manager for the Guids table; null until ResourceManager is first read, then kept
		/// and reused for every later lookup.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// Instances carry nothing, since every member is static.
		/// </summary>
		internal Guids() {
		}
		
		/// <summary>
		/// Creates the manager on first use from the resource base name and this assembly; the base
		/// name must match the embedded resources, or lookups throw
		/// MissingManifestResourceException.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((resourceMan == null)) {
					resourceMan = new global::System.Resources.ResourceManager("Brivelin.PlugIns.SolarPlants.Resources.Guids", typeof(Guids).Assembly);
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		/// Each property returns ResourceManager.GetString for its own key; a key absent from the
		/// table yields null rather than an exception, so a misspelled or removed entry reaches
		/// callers as null.
		/// </summary>
		internal static string FlatRoofPlant {
			get {
				return ResourceManager.GetString("FlatRoofPlant");
			}
		}
		
		internal static string ModulesOnOff {
			get {
				return ResourceManager.GetString("ModulesOnOff");
			}
		}
		
		internal static string RoofMainTool {
			get {
				return ResourceManager.GetString("RoofMainTool");
			}
		}
		
		internal static string RoofPlantHoleRibbonMenu {
			get {
				return ResourceManager.GetString("RoofPlantHoleRibbonMenu");
			}
		}
		
		internal static string RotateOrigin {
			get {
				return ResourceManager.GetString("RotateOrigin");
			}
		}
		
		internal static string SetOrigin {
			get {
				return ResourceManager.GetString("SetOrigin");
			}
		}
		
		internal static string SolarCategory {
			get {
				return ResourceManager.GetString("SolarCategory");
			}
		}
		
		internal static string SolarPanelHowMatrix {
			get {
				return ResourceManager.GetString("SolarPanelHowMatrix");
			}
		}
		
		internal static string SolarPlantHowRoof {
			get {
				return ResourceManager.GetString("SolarPlantHowRoof");
			}
		}
		
		internal static string SolarPlantTool {
			get {
				return ResourceManager.GetString("SolarPlantTool");
			}
		}
		
		internal static string ToolArea {
			get {
				return ResourceManager.GetString("ToolArea");
			}
		}
		
		internal static string ToolAreaHole {
			get {
				return ResourceManager.GetString("ToolAreaHole");
			}
		}
		
		internal static string ToolHowAreaPolygon {
			get {
				return ResourceManager.GetString("ToolHowAreaPolygon");
			}
		}
		
		internal static string ToolHowAreaRectangle {
			get {
				return ResourceManager.GetString("ToolHowAreaRectangle");
			}
		}
		
		internal static string ToolHowChooseOutline {
			get {
				return ResourceManager.GetString("ToolHowChooseOutline");
			}
		}
		
		internal static string ToolHowChoosePoly {
			get {
				return ResourceManager.GetString("ToolHowChoosePoly");
			}
		}
		
		internal static string ToolHowHolePolygon {
			get {
				return ResourceManager.GetString("ToolHowHolePolygon");
			}
		}
		
		internal static string ToolHowHolePolygonFlat {
			get {
				return ResourceManager.GetString("ToolHowHolePolygonFlat");
			}
		}
		
		internal static string ToolHowHoleRectangle {
			get {
				return ResourceManager.GetString("ToolHowHoleRectangle");
			}
		}
		
		internal static string ToolHowHoleRectangleFlat {
			get {
				return ResourceManager.GetString("ToolHowHoleRectangleFlat");
			}
		}
		
		internal static string ToolHowHoleRemove {
			get {
				return ResourceManager.GetString("ToolHowHoleRemove");
			}
		}
		
		internal static string ToolHowHoleRemoveFlat {
			get {
				return ResourceManager.GetString("ToolHowHoleRemoveFlat");
			}
		}
		
		internal static string ToolHowModuleRemove {
			get {
				return ResourceManager.GetString("ToolHowModuleRemove");
			}
		}
		
		internal static string ToolModule0 {
			get {
				return ResourceManager.GetString("ToolModule0");
			}
		}
		
		internal static string ToolModule1 {
			get {
				return ResourceManager.GetString("ToolModule1");
			}
		}
		
		internal static string ToolPlantHole {
			get {
				return ResourceManager.GetString("ToolPlantHole");
			}
		}
		
		internal static string ToolSetGrid {
			get {
				return ResourceManager.GetString("ToolSetGrid");
			}
		}
		
		/// <summary>
		/// strOnRoofPlant is looked up with the key spelled exactly as the property, lowercase
		/// prefix included; resource keys are matched case-sensitively unless IgnoreCase is set on
		/// the manager.
		/// </summary>
		internal static string strOnRoofPlant {
			get {
				return ResourceManager.GetString("strOnRoofPlant");
			}
		}
	}
}
