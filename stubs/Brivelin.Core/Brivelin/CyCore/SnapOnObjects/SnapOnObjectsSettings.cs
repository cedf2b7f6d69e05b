// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.SnapOnObjects
{
    /// <summary>The settings of snapping on objects' points, edges and faces.</summary>
    public class SnapOnObjectsSettings : AppSettings.DrawingAidSettings
    {
    }
}
