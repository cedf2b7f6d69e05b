// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>Library object files (.cyg): the information chunk holds the object type as its first byte.</summary>
    public static class CygFile
    {
        /// <summary>The information of an information chunk, or null when the chunk holds none.</summary>
        public static CygInfo DecodeInfoChunk(FileChunk chunk)
        {
            if (chunk == null || chunk.ChunkData == null || chunk.ChunkData.Length < 1 || chunk.ChunkData[0] > (byte)CygObjectType.DYNAWIND_OBJECT)
            {
                return null;
            }
            return new CygInfo((CygObjectType)chunk.ChunkData[0]);
        }
    }
}
