// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// The chunks of a chunk file, in file order.
	/// </summary>
	[Serializable]
	public class FileChunkList : BaseList<FileChunk>
	{
	}
}
