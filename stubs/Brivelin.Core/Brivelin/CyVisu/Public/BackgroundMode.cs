// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
    /// <summary>What a 3D view shows behind the model.</summary>
    public enum BackgroundMode
    {
        None,
        Color = None,
        Image,
        BackPic = Image,
        Tile,
        BackPicTile = Tile,
        Center,
        BackPicCenter = Center,
        Gradient,
        Environment,
    }
}
