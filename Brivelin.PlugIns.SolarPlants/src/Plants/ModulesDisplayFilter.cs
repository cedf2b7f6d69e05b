/*
 * Holds the criteria for which solar modules a catalog may list: lists of module names, widths,
 * lengths and depths, plus numeric limits and an archive flag. The lists are filled from a
 * configuration category. That category is either passed in or loaded from a modules.xml file
 * under a plant template folder. The limits start at zero and change only through their properties
 * or the copy constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using Brivelin.CyGUI.CyForms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.FilePath;
using Brivelin.CyUtil.Enumerations;
using Brivelin.CyUtil;


namespace Brivelin.PlugIns.SolarPlants.Plants {
	[System.Serializable]
	public class ModulesDisplayFilter : ICatalogFilter {

		private readonly List<string> modules = new List<string>();
		private readonly List<double> lengths = new List<double>();
		private readonly List<double> depths = new List<double>();
		private readonly List<double> widths = new List<double>();
		private double maxwidth, minwidth, maxlength, maxarea, maxsnowload;
		private bool allowarchive;

		/// <summary>
		/// Archive entries are allowed whatever the config holds; a null config leaves all lists
		/// empty.
		/// </summary>
		internal ModulesDisplayFilter(CyConfigCategory config) {
			if (config != null) {
				ReadConfig(config);
			}

			allowarchive = true;
		}

		/// <summary>
		/// Loads AdditionalInformation/&lt;plantTemplateName&gt;/modules.xml under the plug-in path
		/// and passes its "ValidModules" category to the config constructor. For example, template
		/// "Flat" reads AdditionalInformation/Flat/modules.xml.
		/// </summary>
		internal ModulesDisplayFilter(string plantTemplateName) :
			this(new CyConfig(Path.Combine(
				Path.Combine(
				Path.Combine(GlobalConfig.AppPlugInPath, "AdditionalInformation"),
					plantTemplateName),
					 "modules.xml")).Categories["ValidModules"]) {
		}

		public ModulesDisplayFilter() {
			allowarchive = true;
		}
		/// <summary>
		/// New lists are built from the source's lists, so later edits to either filter do not
		/// reach the other.
		/// </summary>
		public ModulesDisplayFilter(ModulesDisplayFilter source) {
			modules = new List<string>(source.modules);
			lengths = new List<double>(source.lengths);
			widths = new List<double>(source.widths);
			depths = new List<double>(source.depths);
			maxarea = source.maxarea;
			maxlength = source.maxlength;
			maxwidth = source.maxwidth;
			minwidth = source.minwidth;
			maxsnowload = source.maxsnowload;
			allowarchive = source.allowarchive;
		}

		/// <summary>
		/// Values are appended, not replaced. Module names come from each option in the "Files"
		/// subcategory, and a missing option or category is skipped. Widths, Lengths and Depths
		/// must hold double arrays, or the cast throws.
		/// </summary>
		private void ReadConfig(CyConfigCategory main) {
			CyConfigCategory config = main.Categories["Files"];
			CyConfigOption option;

			if (config != null) {
				foreach (CyConfigOption current in config.Options) {
					modules.Add(current.Value.ToString());
				}
			}


			option = main.Options["Widths"];
			if (option != null) {
				foreach (double width in (double[])option.Value) {
					widths.Add(width);
				}
			}


			option = main.Options["Lengths"];
			if (option != null) {
				foreach (double width in (double[])option.Value) {
					lengths.Add(width);
				}
			}


			option = main.Options["Depths"];
			if (option != null) {
				foreach (double width in (double[])option.Value) {
					ValidDepths.Add(width);
				}
			}
		}

		internal List<string> ValidModules => modules;

		internal List<double> ValidLengths => lengths;

		internal List<double> ValidDepths => depths;

		internal List<double> ValidWidths => widths;

		internal double MaxWidth {
			set { maxwidth = value; }
			get { return maxwidth; }
		}

		internal double MinWidth {
			set { minwidth = value; }
			get { return minwidth; }
		}

		internal double MaxSnowLoad {
			set { maxsnowload = value; }
			get { return maxsnowload; }
		}

		internal double MaxLength {
			set { maxlength = value; }
			get { return maxlength; }
		}

		internal double MaxArea {
			set { maxarea = value; }
			get { return maxarea; }
		}

		internal bool AllowArchive {
			set { this.allowarchive = value; }
			get { return allowarchive; }
		}




		private Brivelin.PlugIns.SolarPlants.PartsList.ModuleArticle GetModuleArticle(string moduleName) {
			return Brivelin.PlugIns.SolarPlants.PartsList.PartsListHandler.Panels.Find(
				article => article.ArticleName == moduleName);
		}

		internal bool ModuleArticleAllowed(Brivelin.PlugIns.SolarPlants.PartsList.ModuleArticle article) {
			return true;
		}

		#region ICatalogFilter Members

		public bool IsVisibile(object fileItem) {
			return true;
		}

		#endregion
	}
}
