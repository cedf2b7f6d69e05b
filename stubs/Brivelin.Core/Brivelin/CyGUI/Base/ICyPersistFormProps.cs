// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
    /// <summary>Keeps a window's position and size.</summary>
    public interface ICyPersistFormProps
    {
        /// <summary>The window's current properties; setting them moves and sizes the window.</summary>
        CyFormProps FormProps { get; set; }

        /// <summary>The window was recreated without being shown: it stays hidden.</summary>
        void OnInvisibleRecreation();
    }
}
