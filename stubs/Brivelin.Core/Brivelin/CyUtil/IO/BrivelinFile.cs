// Stand-in for the program's missing core framework.
using System.IO;

namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// A chunk file (documents, symbols): a header, then each chunk as its four-character code,
	/// its length and its data.
	/// </summary>
	public class BrivelinFile
	{
		private static readonly FourCC Signature = new FourCC("BRVF");

		private FileChunkList chunks = new FileChunkList();

		public FileChunkList Chunks
		{
			get { return this.chunks; }
		}

		/// <summary>
		/// Reads the chunks of a file. A missing file or one without the header leaves the list empty
		/// and returns false.
		/// </summary>
		public bool Read(string fileName)
		{
			this.chunks = new FileChunkList();
			if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				return false;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
			{
				if (reader.BaseStream.Length < 8 || new FourCC(reader.ReadBytes(4)) != Signature)
					return false;
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					FourCC id = new FourCC(reader.ReadBytes(4));
					int length = reader.ReadInt32();
					this.chunks.Add(new FileChunk(id, reader.ReadBytes(length)));
				}
			}
			return true;
		}

		/// <summary>
		/// Writes all chunks to a file, replacing it.
		/// </summary>
		public void Write(string fileName)
		{
			using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
			{
				writer.Write(Signature.ToBytes());
				writer.Write(this.chunks.Count);
				foreach (FileChunk chunk in this.chunks)
				{
					byte[] data = chunk.ChunkData ?? new byte[0];
					writer.Write(chunk.ChunkID.ToBytes());
					writer.Write(data.Length);
					writer.Write(data);
				}
			}
		}
	}
}
