// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyPlugIn
{
    /// <summary>A plug-in: the core's CollectPlugIns creates it and calls Initialize with the host.</summary>
    public interface IPlugIn : IDisposable
    {
        void Initialize(IPlugInHost plugInHost);

        string Description { get; }

        string Author { get; }

        string Name { get; }

        string Version { get; }
    }
}
