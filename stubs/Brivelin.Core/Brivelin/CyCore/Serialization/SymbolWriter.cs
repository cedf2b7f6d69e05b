// Stand-in for the program's missing core framework.
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Serialization
{
    /// <summary>Writes symbol files (.cyy): a chunk file with the chunks handed to it (encoding drawings is the engine's part).</summary>
    public class SymbolWriter : IFileWriter
    {
        public string[] Extensions
        {
            get { return new[] { ".cyy" }; }
        }

        public string Description
        {
            get { return "Symbol"; }
        }

        public void Write(string fileName, object data)
        {
            var file = new BrivelinFile();
            var chunks = data as FileChunkList;
            if (chunks != null)
            {
                file.Chunks.AddRange(chunks);
            }
            file.Write(fileName);
        }
    }
}
