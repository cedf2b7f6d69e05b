// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Settings
{
    /// <summary>The snap settings of 3D views.</summary>
    [System.Serializable]
    public class Snap3dSettings : BaseProperties
    {
        public bool Enabled { get; set; }
    }
}
