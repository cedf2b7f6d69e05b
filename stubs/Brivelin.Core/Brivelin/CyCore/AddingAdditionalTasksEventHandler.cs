// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>Handles <see cref="ViewMapGeo.AddingAdditionalTasks"/>.</summary>
    public delegate void AddingAdditionalTasksEventHandler(BaseObject value, System.Windows.Forms.ContextMenu contextMenu);
}
