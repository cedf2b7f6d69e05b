// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The application's clipboard for model objects (serialised copies, shared by all documents).</summary>
    public static class ModelClipboard
    {
        public static byte[] Data { get; set; }
    }
}
