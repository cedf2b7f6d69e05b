// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Main-menu that a plug-in menu entry goes into.</summary>
    public enum MenuCategories
    {
        FileMenu,
        File = FileMenu,
        ViewMenu,
        SettingsMenu,
        OutputMenu,
        HelpMenu,
        Help = HelpMenu,
        Document,
        Model,
        AddIns,
        PlugIns,
        Statistics,
        View3D,
    }
}
