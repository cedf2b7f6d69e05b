// Stand-in for the program's missing core framework.
using System;
using System.Globalization;
using System.IO;

using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// The program's configuration: its data folders and the user configuration file.
	/// The data folder is "Data" beside the program unless set; the user's folder is
	/// %APPDATA%/Brivelin unless set.
	/// </summary>
	public static class GlobalConfig
	{
		private static string appDataPath;
		private static string userDataPath;
		private static CyConfig userConfig;

		/// <summary>Marks a path as relative to the default folders ("*\\folder\\file").</summary>
		public const char RelativePathAsteriskChar = '*';

		/// <summary>Entries below this level are not logged.</summary>
		public static LoggingLevelType LoggingLevel { get; set; } = LoggingLevelType.Error;

		/// <summary>Whether solid operations keep a copy of their operands to restore on failure.</summary>
		public static bool BackupSolids { get; set; }

		/// <summary>The program's folder (the core's, which a test runner's base folder is not).</summary>
		public static string AppPath
		{
			get { return Brivelin.CyCore.Application.ProgramFolder; }
		}

		/// <summary>The program's data folder (shipped data: line types, database, catalogues).</summary>
		public static string AppDataPath
		{
			get { return appDataPath ?? Path.Combine(AppPath, "Data"); }
			set { appDataPath = value; }
		}

		/// <summary>The user's writable folder (user configuration and user files).</summary>
		public static string UserDataPath
		{
			get { return userDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brivelin"); }
			set
			{
				userDataPath = value;
				userConfig = null;
			}
		}

		/// <summary>The culture-specific files shipped with the program.</summary>
		public static string AppCulturePath
		{
			get { return Path.Combine(AppDataPath, "Culture"); }
		}

		public static string DatabasePath
		{
			get { return Path.Combine(AppDataPath, "Database"); }
		}

		public static string CatalogPath
		{
			get { return Path.Combine(AppDataPath, "Catalog"); }
		}

		/// <summary>The folder the plug-ins are loaded from (the program's folder).</summary>
		public static string AppPlugInPath
		{
			get { return Brivelin.CyCore.Application.ProgramFolder; }
		}

		private static CyConfig solarConfig;

		/// <summary>The solar plants' configuration (SolarConfig.xml in the data folder; null where there is none), read on first use.</summary>
		public static CyConfig SolarConfig
		{
			get
			{
				string path = Path.Combine(AppDataPath, "SolarConfig.xml");
				if (solarConfig == null && File.Exists(path))
					solarConfig = new CyConfig(path);
				return solarConfig;
			}
		}

		/// <summary>The user configuration (UserConfig.xml in the user's folder), read on first use.</summary>
		public static CyConfig UserConfig
		{
			get
			{
				if (userConfig == null)
				{
					userConfig = new CyConfig(Path.Combine(UserDataPath, "UserConfig.xml"));
				}
				return userConfig;
			}
		}

		/// <summary>The categories of the user configuration.</summary>
		public static CyConfigCategoryCollection Categories
		{
			get { return UserConfig.Categories; }
		}

		/// <summary>The program's configuration file, shipped in its folder.</summary>
		public const string ExeConfigFileName = "Program.config";

		/// <summary>Whether the ribbon (not the classic toolbars) is shown when no layout was saved.</summary>
		public static bool DefaultRibbonState { get; set; }

		/// <summary>Whether the views are tabbed when no layout was saved.</summary>
		public static bool DefaultTabbedMdiManagerState { get; set; } = true;

		/// <summary>The program's help file.</summary>
		public static string HelpFilePath { get; set; }

		/// <summary>The default folders of the building catalogues.</summary>
		public static Brivelin.CyUtil.IO.DefaultPathList AECPaths { get; } = new Brivelin.CyUtil.IO.DefaultPathList("AEC");

		/// <summary>
		/// Reads the program's configuration file (category "Application": DefaultRibbonState,
		/// DefaultTabbedMdiManagerState, HelpFile); a missing file keeps the defaults.
		/// </summary>
		public static void ReadExeConfigFile()
		{
			CyConfig config = new CyConfig(Path.Combine(AppPath, ExeConfigFileName));
			CyConfigCategory application = config.Categories["Application", false];
			if (application == null)
			{
				return;
			}
			DefaultRibbonState = application.GetValue<bool>("DefaultRibbonState", DefaultRibbonState);
			DefaultTabbedMdiManagerState = application.GetValue<bool>("DefaultTabbedMdiManagerState", DefaultTabbedMdiManagerState);
			string helpFile = application.GetValue<string>("HelpFile", null);
			if (!string.IsNullOrEmpty(helpFile))
			{
				HelpFilePath = Path.Combine(AppPath, helpFile);
			}
		}

		/// <summary>(Re)reads the user configuration.</summary>
		public static void Initialize()
		{
			userConfig = null;
			_ = UserConfig;
		}

		/// <summary>The user's folder for a kind of configuration file; created when <paramref name="create"/> is set.</summary>
		public static string GetLocalStoragePath(CyConfigStorageType storageType, bool create)
		{
			string path = storageType == CyConfigStorageType.AppCultureConfigFile ? Path.Combine(UserDataPath, "Culture") : UserDataPath;
			if (create)
			{
				Directory.CreateDirectory(path);
			}
			return path;
		}

		/// <summary>The name of the category that holds the settings of <paramref name="obj"/> of the given kind.</summary>
		public static string GetCategoryName(CyConfigCategoryType categoryType, object obj)
		{
			return categoryType + "." + (obj == null ? string.Empty : obj.GetType().FullName);
		}

		/// <summary>
		/// True when <paramref name="category"/> is another object's category in which <paramref name="obj"/>
		/// keeps its settings in a sub-category of its own.
		/// </summary>
		public static bool IsEmbeddedCategory(CyConfigCategory category, object obj)
		{
			return category != null && obj != null && !category.Name.StartsWith(obj.GetType().Name, StringComparison.Ordinal);
		}

		/// <summary>
		/// The sub-category of <paramref name="category"/> for <paramref name="obj"/>, named by its type and,
		/// when not negative, the prefix index; created when missing.
		/// </summary>
		public static CyConfigCategory CreateSubCategory(CyConfigCategory category, object obj, int prefixIndex)
		{
			if (category == null || obj == null)
			{
				return null;
			}
			string name = obj.GetType().Name + (prefixIndex >= 0 ? prefixIndex.ToString(CultureInfo.InvariantCulture) : string.Empty);
			return category.Categories[name, true];
		}

		/// <summary>The display units, indexed by <see cref="UnitType"/>: the program's unit settings unless set.</summary>
		public static Unit[] Units
		{
			get { return units ?? (Brivelin.CyCore.Application.Settings != null ? Brivelin.CyCore.Application.Settings.Unit.Units : null); }
			set { units = value; }
		}

		private static Unit[] units;
	}
}
