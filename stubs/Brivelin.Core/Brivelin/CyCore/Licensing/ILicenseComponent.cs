// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Licensing
{
    /// <summary>A plug-in with a licence of its own.</summary>
    public interface ILicenseComponent
    {
        string ApplicationID { get; }
        bool IsLicensed { get; }
        int TrialDaysLeft { get; }
        bool TrialExpired { get; }
        int ReadLicenseFile(string path);
    }
}
