// Stand-in for the program's missing core framework.
using Brivelin.CyUtil.IO;

namespace Brivelin.CyAEC.Elements.Profile
{
    /// <summary>
    /// The loader of cross-section profile files (".profile"), registered with the profile category.
    /// Their format belongs to the profile catalogue, which is not part of the program: a file is
    /// read as no profile (null), and its callers fall back to their default sections.
    /// </summary>
    public class ProfileLoader : IFileLoader
    {
        public string[] Extensions
        {
            get { return new[] { ".profile" }; }
        }

        public string Description
        {
            get { return "Profile"; }
        }

        public object Load(string fileName)
        {
            return null;
        }
    }
}
