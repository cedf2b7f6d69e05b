// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The properties a list dialog shows, one page each.</summary>
    public class BasePropertiesCollList : List<BaseProperties>
    {
    }
}
