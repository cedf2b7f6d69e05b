// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>A foil that may only be made current in views of the listed view manager types.</summary>
    public interface IRestrictedFoil
    {
        List<Type> AllowedViewMans { get; }
    }
}
