// Stand-in for the program's missing core framework.
using Brivelin.CyCore.V2D;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A writer of 2D drawings.</summary>
    public interface IGraphics2DWriter : IWriter
    {
        bool Write(V2DObjectList v2dObjects, string fileName);
    }
}
