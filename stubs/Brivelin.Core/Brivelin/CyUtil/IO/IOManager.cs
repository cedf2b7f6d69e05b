// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyUtil.IO
{
    /// <summary>The registry of loaders and writers, one IORegister per file type.</summary>
    public static class IOManager
    {
        private static readonly Dictionary<CyFileType, IORegister> s_registers = new Dictionary<CyFileType, IORegister>();

        public static bool IsInitialized { get; private set; }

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

        /// <summary>Called once all plug-ins registered their loaders and writers; the registers answer from their lists directly.</summary>
        public static void UpdateSupportedFileTypes()
        {
        }
    }
}
