/*
 * Exposes the bitmaps of the Images resource table as static properties, all reading through one
 * shared ResourceManager that is built on first access. Each getter asks the manager for the
 * object under its key and casts it to Bitmap, so that entry must hold image data of that type.
 * Lookups use the current UI culture and fall back to the neutral resources. Several images exist
 * under one base name with a 16 or a 32 suffix, and each suffix is a key of its own.
 */
namespace Brivelin.PlugIns.SolarPlants.Resources {
	/// <summary>
	///   The plug-in's images, read from Images.resx.
	/// </summary>
	internal class Images {
		
		/// <summary>
		/// Cached manager for the Images table; null until the ResourceManager property is first
		/// read.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// No instance state: every member is static.
		/// </summary>
		internal Images() {
		}
		
		/// <summary>
		/// Builds the manager lazily from the resource base name and this assembly, then returns
		/// the same instance on every later call; the base name has to match the embedded
		/// resources, or lookups throw MissingManifestResourceException.
		/// </summary>
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((resourceMan == null)) {
					resourceMan = new global::System.Resources.ResourceManager("Brivelin.PlugIns.SolarPlants.Resources.Images", typeof(Images).Assembly);
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		/// Each getter calls GetObject with its key and casts the result; a missing key gives null,
		/// which the cast passes through, while an entry of another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		internal static global::System.Drawing.Bitmap imgBaseSolarPanel16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgBaseSolarPanel16")));
			}
		}
		
		/// <summary>
		/// The 16 and 32 entries are separate keys; asking for one never falls back to the other,
		/// so both must be present in the table.
		/// </summary>
		internal static global::System.Drawing.Bitmap imgBaseSolarPanel32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgBaseSolarPanel32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgCalc16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgCalc16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgCalc32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgCalc32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgChooseOutline {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgChooseOutline")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgChoosePoly {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgChoosePoly")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgDouble16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgDouble16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgFlat16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgFlat16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgHowPolygon {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgHowPolygon")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgHowRectangle {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgHowRectangle")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgModulesOnOff {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgModulesOnOff")));
			}
		}
		
		/// <summary>
		/// The returned Bitmap wraps a GDI+ image and implements IDisposable; the getter makes no
		/// arrangement for its disposal, so the caller's handling decides its lifetime.
		/// </summary>
		internal static global::System.Drawing.Bitmap imgPan {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgPan")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgPlaceRoof {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgPlaceRoof")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgPlant16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgPlant16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgPlant32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgPlant32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgPlantRotateOrigin {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgPlantRotateOrigin")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgPlantSetOrigin {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgPlantSetOrigin")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgRemove {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgRemove")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSelect {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSelect")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSetGrid {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSetGrid")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSettings16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSettings16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSettings32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSettings32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSingle16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSingle16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolar16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolar16")));
			}
		}
		
		/// <summary>
		/// imgSolarArea and imgSolarAreaHole are distinct keys; the shared prefix means nothing to
		/// the lookup, which matches whole names only.
		/// </summary>
		internal static global::System.Drawing.Bitmap imgSolarArea {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarArea")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarAreaHole {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarAreaHole")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarPlant16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarPlant16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarPlant2D16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarPlant2D16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarPlant2D32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarPlant2D32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarPlant32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarPlant32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarPlantHole {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarPlantHole")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarRow16 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarRow16")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarRow32 {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarRow32")));
			}
		}
		
		internal static global::System.Drawing.Bitmap imgSolarSettings {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgSolarSettings")));
			}
		}
		
		/// <summary>
		/// imgZoom is read like the others; adding an image means adding both the table entry and a
		/// getter of this same shape under the identical key.
		/// </summary>
		internal static global::System.Drawing.Bitmap imgZoom {
			get {
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("imgZoom")));
			}
		}
	}
}
