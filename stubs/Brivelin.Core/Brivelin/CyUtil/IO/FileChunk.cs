// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// One chunk of a chunk file: its code and its data.
	/// </summary>
	[Serializable]
	public class FileChunk
	{
		public FileChunk(FourCC chunkID, byte[] chunkData)
		{
			this.ChunkID = chunkID;
			this.ChunkData = chunkData;
		}

		public FourCC ChunkID { get; private set; }

		public byte[] ChunkData { get; set; }
	}
}
