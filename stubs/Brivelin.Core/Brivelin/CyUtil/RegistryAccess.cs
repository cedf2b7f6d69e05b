// Stand-in for the program's missing core framework.
using Microsoft.Win32;

namespace Brivelin.CyUtil
{
    /// <summary>The program's values in the user's registry (HKCU\Software\Brivelin\Program).</summary>
    public static class RegistryAccess
    {
        private const string KeyPath = @"Software\Brivelin\Program";

        public static string GetStringRegistryValue(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key != null ? key.GetValue(name, defaultValue) as string ?? defaultValue : defaultValue;
            }
        }

        public static void SetStringRegistryValue(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
        }

        public static void RemoveRegistryKey(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath, true))
            {
                if (key != null)
                {
                    key.DeleteValue(name, false);
                }
            }
        }
    }
}
