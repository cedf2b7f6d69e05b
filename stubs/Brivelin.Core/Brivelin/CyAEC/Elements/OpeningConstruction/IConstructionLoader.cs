// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>Loads a window construction from a file.</summary>
    public interface IConstructionLoader
    {
        Construction Load(string fileName);
    }
}
