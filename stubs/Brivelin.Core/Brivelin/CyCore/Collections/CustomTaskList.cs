// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    public class CustomTaskList : List<CustomTask>
    {
    }
}
