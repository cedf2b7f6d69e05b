// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Quantities
{
    /// <summary>An object that measures its volumes; the parameters choose which volume.</summary>
    public interface IVolumeProvider
    {
        VolumeResult GetVolumeResult(params object[] parameters);

        double GetVolume(params object[] parameters);
    }
}
