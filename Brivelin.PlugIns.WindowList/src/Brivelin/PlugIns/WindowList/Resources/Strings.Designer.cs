using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;

namespace Brivelin.PlugIns.WindowList.Resources {
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Strings {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;

		
		internal Strings() {
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((resourceMan == null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brivelin.PlugIns.WindowList.Resources.Strings", typeof(Strings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static string strCategoryName {
			get {
				return ResourceManager.GetString("strCategoryName", resourceCulture);
			}
		}

		internal static string strColumnDescr {
			get {
				return ResourceManager.GetString("strColumnDescr", resourceCulture);
			}
		}
		
		internal static string strColumnName {
			get {
				return ResourceManager.GetString("strColumnName", resourceCulture);
			}
		}
		
		internal static string strColumnPrice {
			get {
				return ResourceManager.GetString("strColumnPrice", resourceCulture);
			}
		}

		internal static string strColunmArticleNumber {
			get {
				return ResourceManager.GetString("strColunmArticleNumber", resourceCulture);
			}
		}
		
		internal static string strColunmFileName {
			get {
				return ResourceManager.GetString("strColunmFileName", resourceCulture);
			}
		}
		
		internal static string strDataFile {
			get {
				return ResourceManager.GetString("strDataFile", resourceCulture);
			}
		}
		
		internal static string strItemListDialog {
			get {
				return ResourceManager.GetString("strItemListDialog", resourceCulture);
			}
		}
		
		internal static string strMenuEntryName {
			get {
				return ResourceManager.GetString("strMenuEntryName", resourceCulture);
			}
		}
		
		internal static string strNoObject {
			get {
				return ResourceManager.GetString("strNoObject", resourceCulture);
			}
		}
		
		internal static string strNumber {
			get {
				return ResourceManager.GetString("strNumber", resourceCulture);
			}
		}
		
		internal static string strPlugInAuthor {
			get {
				return ResourceManager.GetString("strPlugInAuthor", resourceCulture);
			}
		}
		
		internal static string strPlugInDescription {
			get {
				return ResourceManager.GetString("strPlugInDescription", resourceCulture);
			}
		}
		
		internal static string strPlugInName {
			get {
				return ResourceManager.GetString("strPlugInName", resourceCulture);
			}
		}
		
		internal static string strProjectName {
			get {
				return ResourceManager.GetString("strProjectName", resourceCulture);
			}
		}
		
		internal static string strTableAnz {
			get {
				return ResourceManager.GetString("strTableAnz", resourceCulture);
			}
		}
		
		internal static string strTableArtNr {
			get {
				return ResourceManager.GetString("strTableArtNr", resourceCulture);
			}
		}
		
		internal static string strTableBeschr {
			get {
				return ResourceManager.GetString("strTableBeschr", resourceCulture);
			}
		}

		internal static string strTableBez {
			get {
				return ResourceManager.GetString("strTableBez", resourceCulture);
			}
		}

		internal static string strTableDimension {
			get {
				return ResourceManager.GetString("strTableDimension", resourceCulture);
			}
		}
		
		internal static string strTablePreis {
			get {
				return ResourceManager.GetString("strTablePreis", resourceCulture);
			}
		}

		internal static string strTemplateFile {
			get {
				return ResourceManager.GetString("strTemplateFile", resourceCulture);
			}
		}
	}
}
