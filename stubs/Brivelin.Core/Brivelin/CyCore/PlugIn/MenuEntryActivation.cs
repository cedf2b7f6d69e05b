// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>When a plug-in's menu entry is enabled.</summary>
    public enum MenuEntryActivation
    {
        DocumentRelated,
        AlwaysActive,
        Always = AlwaysActive,
        /// <summary>Active while the program is in create mode (a document is open).</summary>
        Create = DocumentRelated,
        DocumentOpen = DocumentRelated,
        OnDocumentActivated = DocumentRelated,

    }
}
