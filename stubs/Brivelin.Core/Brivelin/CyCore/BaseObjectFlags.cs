// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>The state flags of a model object.</summary>
    [Flags]
    public enum BaseObjectFlags
    {
        ObjectNoFlags = 0,
        /// <summary>The object was just built and not yet edited.</summary>
        ObjectNewBuild = 1,
        /// <summary>The object's editing after it was built is finished.</summary>
        BBuildEditFinished = 2,
    }
}
