using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;

namespace AcpDialogs
{
  /// <summary>
  /// Represents a chunk of an ACP file. A chunk is a block of data
  /// in an ACP file which has the same file-version. It contains some additional meta-data 
  /// which is also contained in the ACP file. It may also contains sub-chunks. 
  /// </summary>
  internal class AcpChunk : IDisposable, ICloneable
  {
    #region Constants
    /// <summary>
    /// Sentinel for "no checksum cached". The CheckSum getter recomputes whenever the field holds
    /// this value, so a stored checksum equal to 0xFFFFFFFF is never returned as read but replaced
    /// by the computed CRC.
    /// </summary>
    internal const uint UnsetCheckSum = 0xFFFFFFFF;
    #endregion
    #region Instance variables
    private uint chunkID;
#pragma warning disable 414
    private byte[] chunkData;         //contains the extracted data of the chunk
#pragma warning restore 414
    private uint chunkChecksum;
    private uint chunkOffset;
    #endregion
    #region Instance variables (Working)
    private BinaryReader readerStream;
    private List<AcpChunk> subChunks;
    private bool bDisposed;
    #endregion
    #region Constructors
    //---------------------------
    /// <summary>
    /// Creates a new instance of an AcpChunk.
    /// </summary>
    public AcpChunk()
    {
      chunkID = 0;
      chunkData = null;
      chunkChecksum = UnsetCheckSum;
      readerStream = null;
      chunkOffset = 0;
      subChunks = null;
    }   //eo ctor AcpChunk
    
    //---------------------------
    /// <summary>
    /// Creates a new instance of an AcpChunk.
    /// </summary>
    public AcpChunk(uint chunkID)
    {
      chunkData = null;
      chunkChecksum = UnsetCheckSum;
      readerStream = null;
      chunkOffset = 0;
      subChunks = null;
      this.chunkID = chunkID;
    }   //eo ctor AcpChunk

    //---------------------------
    /// <summary>
    /// Creates a new instance of an AcpChunk.
    /// </summary>
    public AcpChunk(uint chunkID, uint chunkLength)
    {
      chunkData = null;
      chunkChecksum = UnsetCheckSum;
      readerStream = null;
      chunkOffset = 0;
      subChunks = null;
      this.chunkID = chunkID;
      // A length of 0 leaves chunkData null instead of an empty array; Open then hands out an
      // empty stream.
      if (chunkLength > 0)
        this.chunkData = new byte[(int)chunkLength];
    }   //eo ctor AcpChunk

    //---------------------------
    /// <summary>
    /// Creates a new instance of an AcpChunk.
    /// </summary>
    public AcpChunk(uint chunkID, byte[] chunkData)
    {
      if (chunkData == null)
        throw new BaseArgumentNullException("AcpChunk(): chunkData must not be null!");
      chunkChecksum = UnsetCheckSum;
      readerStream = null;
      chunkOffset = 0;
      subChunks = null;
      this.chunkID = chunkID;
      // The caller's array is copied, so later changes to it do not reach this chunk.
      this.chunkData = new byte[chunkData.Length];
      chunkData.CopyTo(this.chunkData, 0);
    }   //eo ctor AcpChunk
    #endregion
    #region IDisposable Member
    //---------------------------
    /// <summary>
    /// Finalizes the instance.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }   //eo Dispose

    //---------------------------
    /// <summary>
    /// Releases the unmanaged resources used by the instance 
    /// and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// True to release both managed and unmanaged resources;
    /// false to release only unmanaged resources.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
      if (!bDisposed)
      {
        if (disposing)
        {
          if (readerStream != null)
            readerStream.Close();
          readerStream = null;
          if (subChunks != null)
          {
            for (int i = 0; i < subChunks.Count; i++)
            {
              // Each slot is cleared before its sub-chunk is disposed, so the list never holds a
              // disposed chunk.
              AcpChunk subChunk = subChunks[i];
              subChunks[i] = null;
              subChunk.Dispose();
            }
            subChunks.Clear();
            subChunks = null;
          }
          chunkData = null;
          chunkID = 0;
          chunkChecksum = UnsetCheckSum;
        }   //eo if (disposing)
      }   //eo if (!bDisposed)
      // Set even when disposing is false, so a later Dispose(true) releases nothing.
      bDisposed = true;
    }   //eo Dispose
    #endregion
    #region ICloneable Member
    //---------------------------
    /// <summary>
    /// Creates a new copy of this AcpChunk.
    /// </summary>
    /// <returns></returns>
    public virtual object Clone()
    {
      // Only id and data are carried over; sub-chunks, file offset and the stored checksum are
      // not, so the clone's CheckSum is computed from its data.
      return (chunkData == null) ? new AcpChunk(chunkID) : new AcpChunk(chunkID, chunkData);
    }   //eo Clone
    #endregion
    #region Properties
    //---------------------------
    /// <summary>
    /// Gets or sets the id of this chunk.
    /// </summary>
    public uint ChunkID
    {
      get { return chunkID; }
      set { chunkID = value; }
    }   //eo property ChunkID

    //---------------------------
    /// <summary>
    /// Gets or sets the data of the chunk.
    /// </summary>
    /// <remarks>The Data property is invalid to the default AcpChunk and
    /// to the AcpChunk class which contains sub-chunks</remarks>
    public byte[] ChunkData
    {
      get
      {
        // The internal array itself is returned, and the caller may change it in place, so the
        // cached checksum is dropped and the next CheckSum recomputes it.
        chunkChecksum = UnsetCheckSum;
        return chunkData;
      }

      set
      {
        // Assigning the same array is a no-op and keeps the cached checksum.
        if (chunkData == value)
          return;
        // An open reader's MemoryStream is built over chunkData itself, so changing the data here
        // would alter what the reader sees.
        if (readerStream != null)
          throw new BaseInvalidOperationException("AcpChunk.ChunkData: This chunk is currently locked!");
        if (value == null)
          chunkData = null;
        else if (chunkData != null && chunkData.Length == value.Length)
          value.CopyTo(chunkData, 0);
        else
        {
          chunkData = new byte[value.Length];
          value.CopyTo(chunkData, 0);
        }
        chunkChecksum = UnsetCheckSum;
      }   //eo set
    }   //eo property ChunkData

    //---------------------------
    /// <summary>
    /// Gets the file offset of this chunk.
    /// </summary>
    public uint FileOffset
    {
      get { return chunkOffset; }
    }   //eo property FileOffset

    //---------------------------
    /// <summary>
    /// Gets the sub-chunks list of this AcpChunk.
    /// </summary>
    /// <remarks>The value could be null
    /// if this AcpChunk doesn't contain into sub-chunks! </remarks>
    public List<AcpChunk> SubChunks
    {
      get { return subChunks; }
    }   //eo property SubChunks

    //--------------------------
    /// <summary>
    /// Gets the checksum of the chunk.
    /// </summary>
    public uint CheckSum
    {
      get
      {
        if (chunkChecksum == UnsetCheckSum)
          update_checksum();
        return chunkChecksum;
      }
    }   //eo property CheckSum
    #endregion
    #region Sub-Class Methods
    //---------------------------
    /// <summary>
    /// Reads chunks from the specified stream if the stream could be a valid chunk
    /// </summary>
    /// <param name="br">data stream for reading chunks</param>
    /// <returns>true - the chunk were successfully read.</returns>
    public bool Read(BinaryReader br)
    {
      if (br == null || br.BaseStream == null)
        throw new BaseArgumentNullException("AcpChunk.Read(): br must not be null!");
      if (readerStream != null)
        throw new BaseInvalidOperationException("AcpChunk.Read(): This chunk is currently locked!");
      
      //-------------------------
      // try to read the chunk from the stream
      long streamPos = br.BaseStream.Position;

      /* a chunk needs min. 3 DWORDS (id, payloadAddress, payloadSize), followed by its checkSum */
      if (streamPos + 3 * sizeof(uint) > br.BaseStream.Length)
        return false;
      
      try
      {
        //----------------------
        // read chunk- items
        uint cID = br.ReadUInt32();
        uint cAddr = br.ReadUInt32();
        uint cSize = br.ReadUInt32();
        uint cCheckSum = br.ReadUInt32();

        //-----------------------
        // read chunk data
        long oPos = br.BaseStream.Position;
        // The payload address counts from the start of the stream, not from this header.
        br.BaseStream.Position = cAddr;

        List<AcpChunk> vSubChunks = null;
        byte[] cData = null;
        if (isKnownCombinedChunkID(cID))
        {
          // A combined chunk's payload starts with the number of sub-chunk headers that follow;
          // its size field is not used.
          int subChunkNumber = br.ReadInt32();
          long headerBytesLeft = br.BaseStream.Length - br.BaseStream.Position;
          // Every sub-header needs 16 bytes, so the count may not exceed the remaining bytes / 16.
          // Example: 100 bytes left allows at most 6. This stops a corrupt count from allocating a
          // huge list.
          if (subChunkNumber < 0 || subChunkNumber > headerBytesLeft / (4 * sizeof(uint)))
          {
            br.BaseStream.Position = streamPos;
            return false;
          }   //eo if (subChunkNumber < 0 || ...)
          vSubChunks = new List<AcpChunk>(subChunkNumber);
          for (int i = 0; i < subChunkNumber; i++)
          {
            // Sub-chunks recurse through Read; on a too-deep nesting this throws, the catch below
            // logs it and Read returns false.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            AcpChunk subChunk = new AcpChunk();
            // Each sub-chunk restores the position to just after its own header, so the headers
            // are read one after another.
            if (!subChunk.Read(br))
            {
              // On failure the stream returns to this chunk's header, and this instance's fields
              // stay untouched because they are assigned only after success.
              br.BaseStream.Position = streamPos;
              return false;
            }   //eo if (!subChunk.Read(br))
            vSubChunks.Add(subChunk);
          }   //eo for i
        }   //eo if (isKnownCombinedChunkID(cID))
        else
        {
          int readSize = (int)cSize;
          long bytesLeft = Math.Max(0L, br.BaseStream.Length - br.BaseStream.Position);
          // A truncated payload is clipped to the bytes left. Example: size 100 with 40 bytes
          // remaining gives ChunkData of 40 bytes.
          if (readSize > bytesLeft)
            readSize = (int)bytesLeft;
          // A size of 0 gives null data; an address at or past the end gives an empty array.
          cData = (cSize > 0) ? br.ReadBytes(readSize) : null;
        }   //eo else
        
        //-----------------------
        // store internal data
        this.chunkID = cID;
        this.chunkData = cData;
        // The checksum from the file is stored without being checked against the data.
        this.chunkChecksum = cCheckSum;
        this.chunkOffset = cAddr;
        this.subChunks = vSubChunks;

        //-------------------
        // try to leave the stream position unchanged
        br.BaseStream.Position = oPos;

        return true;  //all is OK!
      }   //eo try
      catch (Exception e)
      {
        // Any read error is logged, and the stream is rewound to this chunk's header.
        Logging.Log(this, "Read(BinaryReader)", e, LoggingType.Error);
        br.BaseStream.Position = streamPos;
        return false;
      }   //eo catch
    }   //eo method Read

    //--------------------------
    /// <summary>
    /// Opens a reader for this AcpChunk input stream. The caller has to call
    /// <see cref="Close">AcpChunk.Close</see> after closing the <see cref="BinaryReader"/>.
    /// </summary>
    /// <returns>A new opened BinaryReader for reading the chunk</returns>
    public BinaryReader OpenRead(Encoding enc)
    {
      // While the reader is open the chunk is locked: Read, the ChunkData setter and another
      // OpenRead all throw until Close is called.
      if (readerStream != null)
        throw new BaseInvalidOperationException("AcpChunk.OpenRead(): This chunk is already open!");
      Stream rs = Open(false);
      this.readerStream = new BinaryReader(rs, enc);
      return this.readerStream;
    }   //eo method OpenRead
    public BinaryReader OpenRead()
    {
      // Encoding.Default is the system's ANSI code page on the .NET Framework.
      return OpenRead(Encoding.Default);
    }   //eo method OpenRead

    //--------------------------
    /// <summary>
    /// Closes an open AcpChunk.
    /// </summary>
    public void Close()
    {
      if (readerStream == null)
        return;
      readerStream.Close();
      readerStream = null;
    }   //eo method Close
    #endregion
    #region Private Methods
    private Stream Open(bool canWrite)
    {
      if (readerStream != null)
        throw new BaseInvalidOperationException("AcpChunk.Open(): This chunk is already open!");
      Stream s;
      // The MemoryStream wraps chunkData without copying; with canWrite false it is read-only and
      // its buffer is not exposed.
      if (chunkData != null)
        s = new MemoryStream(chunkData, 0, chunkData.Length, canWrite, canWrite);
      else
        s = new MemoryStream();
      return s;
    }   //eo method Open

    private void update_checksum() { 
      // CRC over the whole payload; null data is treated as length 0.
      chunkChecksum = Crc32.Encode(chunkData, (uint)((chunkData == null) ? 0 : chunkData.Length)); }   //eo method update_checksum
    #endregion
    #region Helper
    //--------------
    /// <summary>
    /// Returns true if the passed chunkID is known as a ID for combined chunks.
    /// </summary>
    /// <param name="chunkID">chunk id of checking a chunk</param>
    /// <returns>true if the chunk contains sub-chunks.</returns>
    private static bool isKnownCombinedChunkID(uint chunkID)
    {
      // Only these ids are parsed as lists of sub-chunks. Any other id is read as raw payload, so
      // a combined id missing here would have its sub-headers returned as plain bytes.
      switch (chunkID)
      {
        case 0x00040000:
        case 0x00040010:
        case 0x00040020:
        case 0x00040030:
        case 0x00040040:
        case 0x00040050:
        case 0x00040060:
        case 0x00040070:
        case 0x00040080:
        case 0x00040090:
          {
            return true;
          }
      }   //eo switch
      return false;
    }   //eo method isKnownCombinedChunkID
    #endregion
  }   //eo class AcpChunk
}   //eo namespace AcpDialogs
