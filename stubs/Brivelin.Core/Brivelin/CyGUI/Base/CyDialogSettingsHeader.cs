// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    /// <summary>The categories of the application's settings dialog, by the page they open on.</summary>
    public static class CyDialogSettingsHeader
    {
        /// <summary>The import/export page of the older project format.</summary>
        public const int CAT_IMPORTEXPORT_ACP = 4;
    }
}
