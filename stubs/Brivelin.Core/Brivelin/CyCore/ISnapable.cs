// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore
{
    /// <summary>An object that others snap to.</summary>
    public interface ISnapable
    {
        bool CheckValid(ISnapable otherSnabObject);

        SnapOptions SnapOptions { get; }

        CyMath.Collections.Vector3List RestrictedDirs { get; }

        IGeo3D GetSnapGeo(ViewMan viewMan = null);

        List<Type> IncludeSnapTypes { get; }
    }
}
