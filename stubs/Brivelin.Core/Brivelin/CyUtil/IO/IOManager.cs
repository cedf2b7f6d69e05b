// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyUtil.IO
{
    /// <summary>The registry of loaders and writers, one IORegister per file type.</summary>
    public static class IOManager
    {
        private static readonly Dictionary<CyFileType, IORegister> s_registers = new Dictionary<CyFileType, IORegister>();

        public static bool IsInitialized { get; private set; }

        private static readonly Dictionary<AECCategoryType, IFileTypeCategory> s_categories = new Dictionary<AECCategoryType, IFileTypeCategory>();

        /// <summary>The file categories of the library objects, one per kind.</summary>
        public static IReadOnlyDictionary<AECCategoryType, IFileTypeCategory> IOCategories
        {
            get
            {
                if (s_categories.Count == 0)
                {
                    foreach (AECCategoryType type in Enum.GetValues(typeof(AECCategoryType)))
                    {
                        s_categories[type] = new FileTypeCategory(type.ToString());
                    }
                    s_categories[AECCategoryType.AEC_CAT_PROFILE].IORegister.Loaders.Add(new Brivelin.CyAEC.Elements.Profile.ProfileLoader());
                    s_categories[AECCategoryType.Plugin_Solarplant_FlatProfile].IORegister.Loaders.Add(new Brivelin.CyAEC.Elements.Profile.ProfileLoader());
                }
                return s_categories;
            }
        }

        /// <summary>The folders used last in the file dialogs, newest first.</summary>
        public static List<string> MRUPaths { get; } = new List<string>();

        /// <summary>The user's favourite folders of the file dialogs.</summary>
        public static List<string> FavPaths { get; } = new List<string>();

        public static void LoadMRUPaths(CyConfigCategory category)
        {
            LoadPaths(category, "MRUPath:", MRUPaths);
        }

        public static void LoadFavPaths(CyConfigCategory category)
        {
            LoadPaths(category, "FavPath:", FavPaths);
        }

        public static void WriteMRUPaths(CyConfigCategory category)
        {
            WritePaths(category, "MRUPath:", MRUPaths);
        }

        public static void WriteFavPaths(CyConfigCategory category)
        {
            WritePaths(category, "FavPath:", FavPaths);
        }

        private static void LoadPaths(CyConfigCategory category, string prefix, List<string> paths)
        {
            paths.Clear();
            for (int i = 0; ; i++)
            {
                string path = category.GetValue<string>(prefix + i, null);
                if (path == null)
                {
                    break;
                }
                paths.Add(path);
            }
        }

        private static void WritePaths(CyConfigCategory category, string prefix, List<string> paths)
        {
            for (int i = 0; i < paths.Count; i++)
            {
                category.SetValue(prefix + i, paths[i]);
            }
        }

        public static void Initialize()
        {
            foreach (CyFileType fileType in Enum.GetValues(typeof(CyFileType)))
            {
                if (!s_registers.ContainsKey(fileType))
                {
                    s_registers[fileType] = new IORegister(fileType);
                }
            }
            IsInitialized = true;
        }

        /// <summary>The registers by file type.</summary>
        public static IReadOnlyDictionary<CyFileType, IORegister> IORegistry
        {
            get
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                return s_registers;
            }
        }

        /// <summary>The loader of any register that reads the extension (or the file name's extension), or null.</summary>
        public static IFileLoader FindLoaderByExtension(string extension)
        {
            foreach (IORegister register in IORegistry.Values)
            {
                IFileLoader loader = register.FindLoaderByExtension(extension);
                if (loader != null)
                {
                    return loader;
                }
            }
            return null;
        }

        /// <summary>Called once all plug-ins registered their loaders and writers; the registers answer from their lists directly.</summary>
        public static void UpdateSupportedFileTypes()
        {
        }
    }
}
