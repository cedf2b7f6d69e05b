// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Licensing
{
    /// <summary>
    /// Stand-in for the licence server client: there is no licence server, so no product is licensed,
    /// no licence can be added and every trial has expired.
    /// </summary>
    public static class LicenseHelper
    {
        public static string VersionID { get; private set; }

        public static void InitializeLicensing(string versionID)
        {
            VersionID = versionID;
        }

        public static void InitializeTrial(Guid productGuid)
        {
            // No licence server: there is no trial to start (every trial has expired).
        }

        public static bool IsLicensed(string productName)
        {
            return false;
        }

        public static bool IsExpiringSoon(string productName)
        {
            return false;
        }

        public static bool HasExpired(Guid productGuid)
        {
            return true;
        }

        public static int TrialDaysLeft(Guid productGuid)
        {
            return 0;
        }

        /// <summary>Takes no key: the licence server that would check it is not there.</summary>
        public static bool AddLicense(string licenseFile, string applicationID)
        {
            return false;
        }
    }
}
