using System.Windows.Forms;

using Brivelin.CyUtil.IO;

namespace Brivelin.CyCatalog.ChunkData
{
    /// <summary>
    /// Base class for a data page for a (Fast-)Catalog chunk.
    /// </summary>
    public class ChunkDataPage : UserControl
    {
        /// <summary>
        /// The chunk ID and description are set only through the constructor; the parameterless
        /// constructor leaves both at their defaults.
        /// </summary>
        FourCC fChunkID;
        string fChunkDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChunkDataPage"/> class.
        /// </summary>
        public ChunkDataPage()
		{
		
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="ChunkDataPage"/> class.
		/// </summary>
        /// <param name="chunkID">The chunk ID of this page.</param>
        /// <param name="chunkDescription">A short description for this page.</param>
        public ChunkDataPage(FourCC chunkID, string chunkDescription)
        {
            this.fChunkID = chunkID;
            this.fChunkDescription = chunkDescription;
        }

        /// <summary>
        /// Gets the chunk ID handled by this page.
        /// </summary>
        /// <value>The chunk ID.</value>
        public FourCC ChunkID
        {
            get { return this.fChunkID; }
        }

        /// <summary>
        /// Gets a short description of this chunk data page.
        /// </summary>
        /// <value>The description.</value>
        public string ChunkDescription
        {
            get { return this.fChunkDescription; }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public virtual void Initialize()
        {

        }

        /// <summary>
        /// Reads the specified file chunk.
        /// </summary>
        /// <param name="fileChunk">The file chunk.</param>
        public virtual void ReadChunk(FileChunk fileChunk)
        {
        }

        /// <summary>
        /// Writes the chunk.
        /// </summary>
        /// <returns>A <see cref="FileChunk"/> for inclusion in a file (usually this is a <see cref="BrivelinFile"/>).
        /// If the method returns <b>null</b>, no chunk will be added to the file.
        /// </returns>
        public virtual FileChunk WriteChunk()
        {
            // This base page contributes no chunk, so Add, Replace and AddReplace leave the file
            // unchanged for it.
            return null;
        }
    }
}
