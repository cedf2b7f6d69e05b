// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>An object that offers custom tasks for itself.</summary>
    public interface ICustomTaskProvider
    {
        bool AddCustomTasks(CustomTaskList customTasks);
    }
}
