// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>The ids of the chunks of the program's chunk files.</summary>
    public static class BrivelinChunkIDs
    {
        /// <summary>The information chunk of a library object file: its object type.</summary>
        public static readonly FourCC CYG_CHUNK_ID_INFO = new FourCC("INFO");
    }
}
