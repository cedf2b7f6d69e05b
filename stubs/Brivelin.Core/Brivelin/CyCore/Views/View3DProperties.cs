// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Views
{
    /// <summary>The properties of a 3D view.</summary>
    [System.Serializable]
    public class View3DProperties : BaseProperties
    {
    }
}
