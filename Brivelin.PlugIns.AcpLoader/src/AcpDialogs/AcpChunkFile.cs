/*
 * Reads a chunked binary project file into a list of AcpChunk objects and offers static helpers
 * that decode the fields inside those chunks. Read(string) opens the file, Read(Stream) checks
 * that more than a header's worth of data remains and wraps it in a BinaryReader, and
 * Read(BinaryReader) checks the header signature and then reads header.cntChunks chunks in
 * sequence. Every Read overload reports failure by returning false. Read(BinaryReader) also puts
 * the stream back at its starting position on failure. The static helpers decode flags, strings,
 * vectors, colors, fonts, polygons and matrices, and map stored codes to drawing enums. A
 * per-chunk table of valid record sizes lets polygon reads resynchronise after an unexpected size
 * field. After Dispose the chunk list is null.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Model;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;
using AcpImport;

namespace AcpDialogs {
	internal class AcpChunkFile: IDisposable {
			/// <summary>
			/// Chunk identifiers and bit values, several of which key validRecordSizes. Names
			/// ending in "b" repeat an earlier value: Code65536 and Code65536b are both 65536, and
			/// Code16b equals Code16. Comparing against either name of a pair gives the same
			/// result.
			/// </summary>
			internal const uint Code16 = 16u;
			internal const uint Code0 = 0u;
			internal const uint Code65536 = 65536u;
			internal const uint Code67584 = 67584u;
			internal const uint Code69632 = 69632u;
			internal const uint Code131072 = 131072u;
			internal const uint Code196608 = 196608u;
			internal const uint Code262144 = 262144u;
			internal const uint Code327680 = 327680u;
			internal const uint Code393216 = 393216u;
			internal const uint Code524288 = 524288u;
			internal const uint Code589824 = 589824u;
			internal const uint Code655360 = 655360u;
			internal const uint Code720896 = 720896u;
			internal const uint Code786432 = 786432u;
			internal const uint Code1048576 = 1048576u;
			internal const uint Code1114112 = 1114112u;
			internal const uint Code1179648 = 1179648u;
			internal const uint Code1245184 = 1245184u;
			internal const uint Code1310720 = 1310720u;
			internal const uint Code1376256 = 1376256u;
			internal const uint Code1441792 = 1441792u;
			internal const uint Code1507328 = 1507328u;
			internal const uint Code1572864 = 1572864u;
			internal const uint Code1638400 = 1638400u;
			internal const uint Code1703936 = 1703936u;
			internal const uint Code1769472 = 1769472u;
			internal const uint Code1835008 = 1835008u;
			internal const uint Code1900544 = 1900544u;
			internal const uint Code1966080 = 1966080u;
			internal const uint Code2031616 = 2031616u;
			internal const uint Code2097152 = 2097152u;
			internal const uint Code2162688 = 2162688u;
			internal const uint Code2228224 = 2228224u;
			internal const uint Code2293760 = 2293760u;
			internal const uint Code2359296 = 2359296u;
			internal const uint Code2424832 = 2424832u;
			internal const uint Code2490368 = 2490368u;
			internal const uint Code2555904 = 2555904u;
			internal const uint Code2621440 = 2621440u;
			internal const uint Code2686976 = 2686976u;
			internal const uint Code2752512 = 2752512u;
			internal const uint Code2818048 = 2818048u;
			internal const uint Code2883584 = 2883584u;
			internal const uint Code2949120 = 2949120u;
			internal const uint Code3014656 = 3014656u;
			internal const uint Code3080192 = 3080192u;
			internal const uint Code3145728 = 3145728u;
			internal const uint Code3211264 = 3211264u;
			internal const uint Code3276800 = 3276800u;
			internal const uint Code3342336 = 3342336u;
			internal const uint Code3407872 = 3407872u;
			internal const uint Code3538942 = 3538942u;
			internal const uint Code3604480 = 3604480u;
			internal const uint Code3670016 = 3670016u;
			internal const uint Code3735553 = 3735553u;
			internal const uint Code3801078 = 3801078u;
			internal const uint Code3866624 = 3866624u;
			internal const uint Code3932160 = 3932160u;
			internal const uint Code3997696 = 3997696u;
			internal const uint Code4063232 = 4063232u;
			internal const uint Code4128757 = 4128757u;
			internal const uint Code4194304 = 4194304u;
			internal const uint Code5242880 = 5242880u;
			internal const uint Code6291456 = 6291456u;
			internal const uint Code7340032 = 7340032u;
			internal const uint Code8323072 = 8323072u;
			internal const uint Code8388608 = 8388608u;
			internal const uint Code8454144 = 8454144u;
			internal const uint Code8519680 = 8519680u;
			internal const uint Code268435456 = 268435456u;
			internal const uint Code805306367 = 805306367u;
			internal const uint Code65536b = 65536u;
			internal const uint Code131072b = 131072u;
			internal const uint Code196608b = 196608u;
			internal const uint Code262144b = 262144u;
			internal const uint Code327680b = 327680u;
			internal const uint Code393216b = 393216u;
			internal const uint Code458752 = 458752u;
			internal const uint Code524288b = 524288u;
			internal const uint Code589824b = 589824u;
			internal const uint Code589825 = 589825u;
			internal const uint Code589826 = 589826u;
			internal const uint Code589827 = 589827u;
			internal const uint Code589828 = 589828u;
			internal const uint Code655360b = 655360u;
			internal const uint Code720896b = 720896u;
			internal const uint Code786432b = 786432u;
			internal const uint Code851968 = 851968u;
			internal const uint Code917504 = 917504u;
			internal const uint Code983040 = 983040u;
			internal const uint Code4096 = 4096u;
			internal const uint Code8192 = 8192u;
			internal const uint Code1 = 1u;
			internal const uint Code1b = 1u;
			internal const uint Code2 = 2u;
			internal const uint Code4 = 4u;
			internal const uint Code8 = 8u;
			internal const uint Code16b = 16u;
			internal const uint Code32 = 32u;
			internal const uint Code64 = 64u;
			internal const uint Code128 = 128u;
			internal const uint Code256 = 256u;
			internal const uint Code512 = 512u;
			internal const uint Code1024 = 1024u;
			internal const uint Code2048 = 2048u;
			internal const uint Code4096b = 4096u;
			internal const uint Code8192b = 8192u;
		private bool disposed;
		/// <summary>
		/// Filled by Read(BinaryReader) through ReadHeader. After a signature mismatch, every field
		/// except Id is zeroed or null.
		/// </summary>
		protected ACP_HEADER header;
		/// <summary>
		/// Disposes each chunk and then drops the list. After this, Chunks returns null, and
		/// LocateChunk and LocateChunks can no longer iterate it. The disposed flag stops a second
		/// call from touching the already nulled list.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!disposed) {
				if (disposing) {
					// Each slot is cleared before its chunk is disposed, so the list never holds a
					// reference to a disposed chunk.
					for (int index = 0; index < chunks.Count; index++) {
						AcpChunk chunk = chunks[index];
						chunks[index] = null;
						chunk.Dispose();
					}
					chunks.Clear();
					chunks = null;
				}
			}
			// Set outside the disposing branch, so a call with disposing false also marks the
			// object as disposed without releasing the chunks.
			disposed = true;
		}
		public void Dispose() {
			Dispose(true);
		}
		/// <summary>
		/// Owned by this object. Read clears it before reading and fills it in file order, and
		/// Dispose disposes its entries.
		/// </summary>
		private List<AcpChunk> chunks = new List<AcpChunk>();
		public List<AcpChunk> Chunks {
			get { return chunks; }
		}
		/// <summary>
		/// Reads the header and then exactly header.cntChunks chunks. It returns false, rather than
		/// throwing, for a wrong signature, a chunk that fails to read, a stream that ends early,
		/// or any exception. A null reader is the one case that throws.
		/// </summary>
		public virtual bool Read(BinaryReader br) {
			if (br == null || br.BaseStream == null) {
				throw new BaseArgumentNullException("AcpChunkFile.Read(): br must not be null!");
			}
			// Remembered so that every failure path can rewind the stream. A caller can then try
			// another format from the same position.
			long pos = br.BaseStream.Position;
			chunks.Clear();
			try {
				if (!ReadHeader(br, out header)) {
					br.BaseStream.Position = pos;
					return false;
				}
				// cntChunks is unsigned and comes from the file, so the loop runs as many times as
				// the header claims. The end-of-stream check makes an overstated count fail
				// instead of reading past the data.
				for (int i = 0; i < header.cntChunks; i++) {
					// The exception is caught below, so a truncated file rewinds the stream and
					// returns false.
					if (br.BaseStream.Position >= br.BaseStream.Length) throw new EndOfStreamException();
					AcpChunk chunk = new AcpChunk();
					if (!chunk.Read(br)) {
						br.BaseStream.Position = pos;
						return false;
					}
					chunks.Add(chunk);
				}
				return true;
			} catch (Exception x) {
				Logging.Log(this, "Read(BinaryReader)", x, LoggingType.Error);
				br.BaseStream.Position = pos;
				return false;
			}
		}
		/// <summary>
		/// Wraps the stream in a BinaryReader that uses Encoding.Default, which governs every
		/// ReadChars call in the helpers. Closing the reader in finally also closes inStream, so
		/// the caller cannot reuse the stream afterwards, whether or not the read succeeded.
		/// </summary>
		public bool Read(Stream inStream) {
			if (inStream == null) {
				throw new BaseArgumentNullException("AcpChunkFile.Read(): inStream must not be null!");
			}
			// The header is 100 bytes (16 + 2 + 2 + 4 × 4 + 64). Data that is no longer than a
			// header, counted from the current position, is rejected before any read.
			if (inStream.Position + 100 >= inStream.Length) {
				return false;
			}
			BinaryReader reader = null;
			try {
				reader = new BinaryReader(inStream, Encoding.Default);
				if (!Read(reader)) return false;
				return true;
			} catch (Exception x) {
				Logging.Log(this, "Read(Stream)", x, LoggingType.Error);
				return false;
			} finally {
				if (reader != null) reader.Close();
			}
		}
		/// <summary>
		/// Opens the file read-only with read sharing. A missing file returns false without
		/// logging. An empty or null name throws.
		/// </summary>
		public virtual bool Read(string fileName) {
			if (fileName == null || fileName.Length == 0) {
				throw new BaseArgumentNullException("AcpChunkFile.Read(): fileName must not be null!");
			}
			Stream stream = null;
			try {
				if (!File.Exists(fileName)) {
					return false;
				}
				// Read(Stream) has already closed the stream through its reader. The extra Close
				// is a harmless second close.
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				bool ok = Read(stream);
				stream.Close();
				return ok;
			} catch (Exception x) {
				Logging.Log(this, "Read(string)", x, LoggingType.Error);
				if (stream != null) {
					stream.Close();
				}
				return false;
			}
		}
		/// <summary>
		/// Returns the first chunk in file order whose ChunkID matches, or null if none does.
		/// </summary>
		public AcpChunk LocateChunk(uint chunkID) {
			foreach (AcpChunk aChunk in chunks) {
				if (aChunk.ChunkID == chunkID) {
					return aChunk;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns every matching chunk in file order. The result is a new list, which is empty
		/// when nothing matches.
		/// </summary>
		public List<AcpChunk> LocateChunks(uint chunkID) {
			List<AcpChunk> list = new List<AcpChunk>();
			foreach (AcpChunk aChunk in chunks) {
				if (aChunk.ChunkID == chunkID) {
					list.Add(aChunk);
				}
			}
			return list;
		}
		/// <summary>
		/// Reads the 16-byte signature and compares it as text, one character per byte, with a
		/// fixed signature string. Only on a match does it read the remaining 84 header bytes, in
		/// the field order of ACP_HEADER.
		/// </summary>
		public static bool ReadHeader(BinaryReader br, out ACP_HEADER header) {
			header.Id = br.ReadBytes(16);
			StringBuilder idText = new StringBuilder();
			for (int i = 0; i < 16; i++) {
				idText.Append((char)header.Id[i]);
			}
			if (String.Compare(idText.ToString(), "ArCon - Projekt") != 0) {
				// An out struct must be fully assigned before returning, so every field gets a
				// neutral value even on the failure path.
				header.versionMinor = 0;
				header.versionMajor = 0;
				header.fileLen = 0;
				header.loadSteps = 0;
				header.cntChunks = 0;
				header.checksumChunks = 0;
				header.reserve = null;
				return false;
			}
			header.versionMinor = br.ReadUInt16();
			header.versionMajor = br.ReadUInt16();
			header.fileLen = br.ReadUInt32();
			header.loadSteps = br.ReadUInt32();
			header.cntChunks = br.ReadUInt32();
			header.checksumChunks = br.ReadUInt32();
			header.reserve = br.ReadBytes(64);
			return true;
		}
		/// <summary>
		/// Decodes a preview block: a stored name and up to two embedded images. Images in 8-bit
		/// indexed format are replaced by 24-bit copies. An empty stored name falls back to
		/// defaultName. Any exception is logged and the method returns null.
		/// </summary>
		public static PreviewInfo ReadPreviewInfo(BinaryReader br, string defaultName) {
			if (br == null || br.BaseStream == null || !br.BaseStream.CanRead) {
				return null;
			}
			string name = String.Empty;
			Bitmap firstImage = null;
			Bitmap secondImage = null;
			try {
				// Skips 16 bytes in total: a 4-byte read whose value is discarded, then 12 bytes
				// by moving the position.
				br.ReadInt32();
				br.BaseStream.Position += 12;
				uint nameLength = br.ReadUInt32();
				uint firstImageLength = br.ReadUInt32();
				uint secondImageLength = br.ReadUInt32();
				// A name of length 0 or 1 is skipped rather than decoded, so defaultName is used
				// in that case. nameLength counts characters in the reader's encoding.
				if (nameLength > 1) {
					name = new string(br.ReadChars((int)nameLength));
				} else {
					br.BaseStream.Position += nameLength;
				}
				if (firstImageLength > 0) {
					// The bytes are copied into their own MemoryStream because a Bitmap built from
					// a stream needs that stream to stay open for the Bitmap's lifetime.
					MemoryStream imageStream = new MemoryStream(br.ReadBytes((int)firstImageLength), 0, (int)firstImageLength, false, true);
					firstImage = new Bitmap(imageStream);
					if (firstImage.PixelFormat == PixelFormat.Format8bppIndexed) {
						Bitmap converted = ConvertTo24bpp(firstImage);
						if (converted != null) {
							firstImage.Dispose();
							firstImage = converted;
							// The stream is closed only when the Bitmap built from it has been
							// replaced by the independent 24-bit copy. If the conversion fails,
							// the original Bitmap is kept and the stream stays open.
							imageStream.Close();
						}
					}
				}
				if (secondImageLength > 0) {
					MemoryStream imageStream = new MemoryStream(br.ReadBytes((int)secondImageLength), 0, (int)secondImageLength, false, true);
					secondImage = new Bitmap(imageStream);
					if (secondImage.PixelFormat == PixelFormat.Format8bppIndexed) {
						Bitmap converted = ConvertTo24bpp(secondImage);
						if (converted != null) {
							secondImage.Dispose();
							secondImage = converted;
							imageStream.Close();
						}
					}
				}
			} catch (Exception x) {
				Logging.Log(null, "ReadPreviewInfo", x, LoggingType.Error);
				return null;
			}
			// This covers both a skipped name and a name that decoded to an empty string.
			if (String.IsNullOrEmpty(name)) {
				name = defaultName;
			}
			return new PreviewInfo(name, firstImage, secondImage);
		}
		/// <summary>
		/// Returns a reader that owns a newly opened read-only FileStream. The caller must close
		/// the reader, which also closes the file. A missing file or an open error gives null.
		/// </summary>
		public static BinaryReader OpenRead(string fileName) {
			if (fileName == null || fileName.Length == 0) {
				throw new BaseArgumentNullException("AcpChunkFile.OpenRead(string): fileName must be valid!");
			}
			Stream stream = null;
			try {
				if (!File.Exists(fileName)) {
					return null;
				}
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				return new BinaryReader(stream, Encoding.Default);
			} catch (Exception x) {
				Logging.Log(null, "AcpChunkFile.OpenRead(string)", x, LoggingType.Error);
				if (stream != null) {
					stream.Close();
				}
			}
			return null;
		}
		/// <summary>
		/// Booleans are stored as 4-byte integers, and any non-zero value counts as true.
		/// </summary>
		internal static bool ReadBool(BinaryReader br) {
			return (br.ReadInt32() != 0);
		}
		internal static string ReadFixedString(BinaryReader br, int numChars) {
			return new string(br.ReadChars(numChars));
		}
		/// <summary>
		/// Always consumes numChars characters and then cuts at the first NUL. For example,
		/// "Name\0\0\0" returns "Name". Text with no NUL is returned at full length.
		/// </summary>
		internal static string ReadTrimmedString(BinaryReader br, int numChars) {
			string text = new string(br.ReadChars(numChars));
			int i = text.IndexOf('\0');
			if (i >= 0) {
				return text.Substring(0, i);
			} else {
				return text;
			}
		}
		/// <summary>
		/// Reads two 4-byte floats, x then y, and passes each through Util.Round. That means 8
		/// bytes are consumed per vector.
		/// </summary>
		internal static Vector2 ReadVector2(BinaryReader br) {
			Vector2 vector2 = new Vector2();
			vector2.x = Util.Round(br.ReadSingle());
			vector2.y = Util.Round(br.ReadSingle());
			return vector2;
		}
		internal static Vector3 ReadVector3(BinaryReader br) {
			Vector3 vector3 = new Vector3();
			vector3.x = Util.Round(br.ReadSingle());
			vector3.y = Util.Round(br.ReadSingle());
			vector3.z = Util.Round(br.ReadSingle());
			return vector3;
		}
		/// <summary>
		/// Each channel is clamped to the range 0 to 1 and then scaled to 0–255. For example, 1.7
		/// clamps to 1 and becomes 255, and -0.2 becomes 0. The result is always fully opaque.
		/// </summary>
		internal static Color ReadColorFloats(BinaryReader br) {
			float red = Util.Min(Util.Max(0f, br.ReadSingle()), 1f) * 255f;
			float green = Util.Min(Util.Max(0f, br.ReadSingle()), 1f) * 255f;
			float blue = Util.Min(Util.Max(0f, br.ReadSingle()), 1f) * 255f;
			return Color.FromArgb(
				Util.RoundToInt(Util.Round(red)),
				Util.RoundToInt(Util.Round(green)),
				Util.RoundToInt(Util.Round(blue)));
		}
		/// <summary>
		/// The fourth byte stores opacity the other way round from alpha. A stored 0 gives alpha
		/// 255, which is opaque, and a stored 255 gives alpha 0, which is fully transparent.
		/// </summary>
		internal static Color ReadColor(BinaryReader br) {
			byte red = br.ReadByte();
			byte green = br.ReadByte();
			byte blue = br.ReadByte();
			byte opacity = br.ReadByte();
			return Color.FromArgb(255 - opacity, red, green, blue);
		}
		/// <summary>
		/// For callers that only need the font data. The rotation angle is read and then discarded.
		/// </summary>
		internal static TextData ReadTextDataSimple(BinaryReader br) {
			double angle;
			return ReadTextData(br, out angle);
		}
		/// <summary>
		/// Reads a font record with this layout: height, then 12 skipped bytes, weight, three style
		/// bytes, 5 skipped bytes, a 32-character face name, a 4-byte color and an escapement code.
		/// It builds a TextData from the record and returns the rotation through angle.
		/// </summary>
		internal static TextData ReadTextData(BinaryReader br, out double angle) {
			TextData result = new TextData();
			int height = br.ReadInt32();
			br.BaseStream.Position += 4; // width
			br.BaseStream.Position += 4; // hook
			br.BaseStream.Position += 4; // position
			int weight = br.ReadInt32();
			byte italic = br.ReadByte();
			byte underline = br.ReadByte();
			byte strikeOut = br.ReadByte();
			br.BaseStream.Position += 1; // charset
			br.BaseStream.Position += 1; // out_precision
			br.BaseStream.Position += 1; // clip_precision
			br.BaseStream.Position += 1; // quality
			br.BaseStream.Position += 1; // pitchAndFamily
			// The height's sign is dropped. For example, a height of -32 gives 32 / 96 × 72 = 24,
			// and 24 / 3.2 = 7.5 is stored as Height.
			float textHeightMM = (Math.Abs(height) / 96f) * 72f; // 1 Pixel = 1/96 inch, 1 inch = 72 pt, 1 pt = 0.3528 mm
			result.Height = textHeightMM / 3.2f;
			result.Style = FontStyle.Regular;
			// Weights above 400 count as bold. A weight of exactly 400 stays regular.
			if (weight > 400) result.Style |= FontStyle.Bold;
			if (italic > 0) result.Style |= FontStyle.Italic;
			if (underline > 0) result.Style |= FontStyle.Underline;
			if (strikeOut > 0) result.Style |= FontStyle.Strikeout;
			// FamilyName is set only if an installed font family matches this name, ignoring case.
			// Otherwise it keeps the value TextData was created with.
			string face = ReadTrimmedString(br, 32);
			System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
			foreach (var family in fonts.Families) {
				string familyName = family.Name.Trim();
				if (String.Compare(familyName, face, true) == 0) {
					result.FamilyName = familyName;
					break;
				}
			}
			result.Color = ReadColor(br);
			// Escapement codes 1, 2 and 3 become 90°, 180° and 270°, expressed in radians. For
			// example, code 2 gives π. Every other code gives 0.
			int escapement = br.ReadInt32(); // angle
			angle = 0.0;
			if (escapement == 1) {
				angle = 90.0 / 180 * Math.PI;
			} else if (escapement == 2) {
				angle = 180.0 / 180 * Math.PI;
			} else if (escapement == 3) {
				angle = 270.0 / 180 * Math.PI;
			}
			return result;
		}
		/// <summary>
		/// Reads a polygon record: a size field, a version, a color, a line style, a point count,
		/// and then that many Vector2 points. Color and pen style are copied into lineProperties
		/// only when one is supplied. The polygon is always marked closed.
		/// </summary>
		internal static Poly2 ReadPoly2(BinaryReader br, LineProperties lineProperties) {
			if (br == null || br.BaseStream == null || !br.BaseStream.CanRead) {
				return null;
			}
			long posStart = br.BaseStream.Position;
			//	small headers
			int recSize = br.ReadInt32();
			br.ReadInt32(); // version
			// Polygon records are checked under key 1, whose only valid size is 20. If the size is
			// wrong, the search moves forward from posStart one byte at a time to find a valid
			// size.
			if (!IsValidRecordSize(recSize, 1)) {
				int foundSize = SearchValidRecordSize(br, posStart, 1);
				if (foundSize < 0) {
					return null;
				}
				recSize = foundSize;
				// After a successful search the stream sits just past the found size field. This
				// read consumes the version that follows it, so the color is read from the correct
				// offset.
				br.ReadInt32();
			}
			Color color = ReadColor(br);
			int linestyle = br.ReadInt32();
			int numPoints = br.ReadInt32();
			if (lineProperties != null) {
				lineProperties.LineColor = color;
				lineProperties.PenStyle = GetPenStyle(linestyle);
			}
			Poly2 poly = new Poly2();
			poly.Closed = true;
			// A zero or negative count yields a closed polygon with no points.
			for (int i = 0; i < numPoints; i++) {
				poly.AddPoint(ReadVector2(br));
			}
			return poly;
		}
		/// <summary>
		/// Reads 28 bytes: a Vector3 scale, a single angle, and a Vector3 translation. It builds a
		/// scaling matrix, combines it with a rotation about Z by the negated angle, and then
		/// applies the translation.
		/// </summary>
		internal static Matrix4 ReadMatrix4(BinaryReader br) {
			Vector3 scale = ReadVector3(br);
			double angle = Util.Round(br.ReadSingle());
			Vector3 translation = ReadVector3(br);
			Matrix4 content = Matrix4.Scaling(scale.x, scale.y, scale.z);
			content.PostConcat(Matrix4.RotationZ(-angle));
			content.PostTranslate(translation);
			return content;
		}
		/// <summary>
		/// Skips 8 bytes per point, as two 4-byte values. For example, 3 points skip 24 bytes.
		/// </summary>
		internal static void SkipDoubles(BinaryReader br, int nPoints) {
			SkipBytes(br, nPoints * 2 * 4);
		}
		internal static void SkipInt32s(BinaryReader br, int nPoints) {
			SkipBytes(br, nPoints * 4);
		}
		internal static void SkipFloats(BinaryReader br, int nPoints) {
			SkipBytes(br, nPoints * 4);
		}
		internal static void SkipFloatRecords(BinaryReader br, int nPoints) {
			SkipFloats(br, nPoints);
		}
		internal static void SkipEightBytes(BinaryReader br) {
			SkipBytes(br, 2 * 4);
		}
		internal static void SkipTwelveBytes(BinaryReader br) {
			SkipBytes(br, 3 * 4);
		}
		/// <summary>
		/// Like the other fixed-size skips, this goes through SkipBytes. It therefore leaves the
		/// position unchanged when fewer bytes remain than requested.
		/// </summary>
		internal static void SkipFortySevenBytes(BinaryReader br) {
			SkipBytes(br, 47);
		}
		internal static void SkipSixtyEightBytes(BinaryReader br) {
			SkipBytes(br, 68);
		}
		internal static void SkipTwentyEightBytes(BinaryReader br) {
			SkipBytes(br, 28);
		}
		/// <summary>
		/// Redraws the image pixel for pixel onto a new 24-bit RGB bitmap. SourceCopy and
		/// nearest-neighbour sampling are used so that no blending or smoothing alters the colors.
		/// It returns null on failure, in which case the caller keeps the original image.
		/// </summary>
		protected static Bitmap ConvertTo24bpp(System.Drawing.Image srcImage) {
			try {
				Bitmap bitmap = new Bitmap(srcImage.Width, srcImage.Height, PixelFormat.Format24bppRgb);
				Graphics g = Graphics.FromImage(bitmap);
				g.CompositingMode = CompositingMode.SourceCopy;
				g.CompositingQuality = CompositingQuality.AssumeLinear;
				g.InterpolationMode = InterpolationMode.NearestNeighbor;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.PageUnit = GraphicsUnit.Pixel;
				g.SmoothingMode = SmoothingMode.None;
				g.DrawImageUnscaled(srcImage, 0, 0, srcImage.Width, srcImage.Height);
				g.Dispose();
				return bitmap;
			} catch (Exception x) {
				Logging.Log(null, "ConvertTo24bpp", x, LoggingType.Error);
			}
			return null;
		}
		/// <summary>
		/// Maps a stored line-style code to a PenStyle: 1 is Invisible, 2 is Dash, 3 is Dot and 4
		/// is DashDot. Every other value, including 0, gives Solid.
		/// </summary>
		protected static PenStyle GetPenStyle(int gdiValue) {
			switch (gdiValue) {
				case (2):
					return PenStyle.Dash;
				case (3):
					return PenStyle.Dot;
				case (4):
					return PenStyle.DashDot;
				case (1):
					return PenStyle.Invisible;
				default:
					return PenStyle.Solid;
			}
		}
		/// <summary>
		/// Code 6 gives Solid and 7 gives Empty. Every other code is treated as a hatch.
		/// </summary>
		protected static FillStyle GetFillStyle(int gdiValue) {
			switch (gdiValue) {
				case 6:
					return FillStyle.Solid;
				case 7:
					return FillStyle.Empty;
				default:
					return FillStyle.Hatch;
			}
		}
		/// <summary>
		/// Codes 0 to 5 map to the six hatch patterns named beside them. Any other code gives
		/// BackwardDiagonal, the same pattern as code 3.
		/// </summary>
		protected static HatchStyle GetHatchStyle(int gdiValue) {
			switch (gdiValue) {
				case 0: // HS_HORIZONTAL
					return HatchStyle.Horizontal;
				case 1: // HS_VERTICAL
					return HatchStyle.Vertical;
				case 2: // HS_FDIAGONAL
					return HatchStyle.ForwardDiagonal;
				case 3: // HS_BDIAGONAL
					return HatchStyle.BackwardDiagonal;
				case 4: // HS_CROSS
					return HatchStyle.Cross;
				case 5: // HS_DIAGCROSS
					return HatchStyle.DiagonalCross;
			}
			return HatchStyle.BackwardDiagonal;
		}
		/// <summary>
		/// Translates stored bits into RoomLabelFlags one bit at a time. For example, 9 (1 + 8)
		/// gives AreaShort | Height. Bits with no mapping, such as 2, 16, 256 and 1024, are
		/// dropped.
		/// </summary>
		protected static RoomLabelProperties.RoomLabelFlags GetRoomLabelFlags(int acpValue) {
			int flags = 0;
			if (FlagSet.AnyFlagsSet(acpValue, 1)) flags |= (int)RoomLabelProperties.RoomLabelFlags.AreaShort;
			if (FlagSet.AnyFlagsSet(acpValue, 4)) flags |= (int)RoomLabelProperties.RoomLabelFlags.AreaLong;
			if (FlagSet.AnyFlagsSet(acpValue, 8)) flags |= (int)RoomLabelProperties.RoomLabelFlags.Height;
			if (FlagSet.AnyFlagsSet(acpValue, 32)) flags |= (int)RoomLabelProperties.RoomLabelFlags.CoolingLoad;
			if (FlagSet.AnyFlagsSet(acpValue, 64)) flags |= (int)RoomLabelProperties.RoomLabelFlags.HeatingLoad;
			if (FlagSet.AnyFlagsSet(acpValue, 128)) flags |= (int)RoomLabelProperties.RoomLabelFlags.AreaUnit;
			if (FlagSet.AnyFlagsSet(acpValue, 512)) flags |= (int)RoomLabelProperties.RoomLabelFlags.PowerPerVolume;
			if (FlagSet.AnyFlagsSet(acpValue, 2048)) flags |= (int)RoomLabelProperties.RoomLabelFlags.PowerPerArea;
			if (FlagSet.AnyFlagsSet(acpValue, 4096)) flags |= (int)RoomLabelProperties.RoomLabelFlags.VolumeUnit;
			return (RoomLabelProperties.RoomLabelFlags)flags;
		}
		/// <summary>
		/// Moves forward only when at least nBytes remain. Otherwise the position stays where it
		/// was and nothing is reported. A null reader is ignored.
		/// </summary>
		protected static void SkipBytes(BinaryReader reader, int nBytes) {
			if (reader == null || reader.BaseStream == null) {
				return;
			}
			try {
				if (nBytes <= reader.BaseStream.Length - reader.BaseStream.Position) {
					reader.BaseStream.Position += nBytes;
				}
			} catch (Exception x) {
				Logging.Log(null, "SkipBytes", x, LoggingType.Error);
			}
		}
		/// <summary>
		/// Looks the size up in validRecordSizes under the chunk ID. An ID with no entry always
		/// gives false.
		/// </summary>
		protected static bool IsValidRecordSize(int recSize, uint chunkID) {
			if (!validRecordSizes.ContainsKey(chunkID)) {
				return false;
			}
			return validRecordSizes[chunkID].Contains(recSize);
		}
		/// <summary>
		/// Probes the 4-byte integer at each byte offset from inPos + 1 up to inPos + 64, stopping
		/// at the first value listed for chunkID. On success the stream sits just after that
		/// integer. Running off the end of the stream, an unknown chunk ID, or no match all return
		/// -1.
		/// </summary>
		protected static int SearchValidRecordSize(BinaryReader reader, long inPos, uint chunkID) {
			if (reader == null || reader.BaseStream == null || !reader.BaseStream.CanRead) {
				return -1;
			}
			if (!validRecordSizes.ContainsKey(chunkID)) {
				return -1;
			}
			List<int> sizes = validRecordSizes[chunkID];
			bool found;
			int recSize;
			long offset = 0;
			try {
				do {
					offset++;
					reader.BaseStream.Position = inPos + offset;
					recSize = reader.ReadInt32();
					found = sizes.Contains(recSize);
				} while (!found && offset < 64);
			} catch (Exception x) {
				Logging.Log(null, x);
				return -1;
			}
			if (!found) {
				return -1;
			}
			return recSize;
		}
		/// <summary>
		/// A linear search of a caller-supplied list of sizes. An empty array always gives false.
		/// </summary>
		protected static bool IsValidRecordSize(int recSize, int[] recLengths) {
			foreach (int recLength in recLengths) {
				if (recSize == recLength) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Works like SearchValidRecordSize, but it starts from the current position and uses
		/// caller-supplied sizes and a caller-supplied limit. The do-while always probes offset 1,
		/// even when seekLimit is 1 or less.
		/// </summary>
		protected static int SeekValidRecordSize(BinaryReader reader, int[] recLengths, int seekLimit) {
			if (reader == null || reader.BaseStream == null || !reader.BaseStream.CanRead) {
				return -1;
			}
			long startPos = reader.BaseStream.Position;
			int recSize;
			long offset = 0;
			try {
				bool found;
				do {
					offset++;
					reader.BaseStream.Position = startPos + offset;
					recSize = reader.ReadInt32();
					found = IsValidRecordSize(recSize, recLengths);
				} while (!found && offset < seekLimit);
				if (!found) {
					return -1;
				}
			} catch (Exception x) {
				Logging.Log(null, x);
				return -1;
			}
			return recSize;
		}
		/// <summary>
		/// Builds the table of valid record sizes per chunk ID. Key 1 holds the polygon record size
		/// that ReadPoly2 relies on.
		/// </summary>
		private static SortedDictionary<uint, List<int>> BuildValidRecordSizes() {
			SortedDictionary<uint, List<int>> result = new SortedDictionary<uint, List<int>>();
			List<int> polySizes = new List<int>(1);
			polySizes.Add(20);
			result.Add(1, polySizes);
			List<int> sizes1 = new List<int>(2);
			sizes1.Add(20);
			sizes1.Add(24);
			result.Add(Code1441792, sizes1);
			List<int> sizes2 = new List<int>(4);
			sizes2.Add(96);
			sizes2.Add(124);
			sizes2.Add(128);
			sizes2.Add(160);
			result.Add(Code1179648, sizes2);
			List<int> sizes3 = new List<int>(1);
			sizes3.Add(12);
			result.Add(Code1310720, sizes3);
			// Both keys share the same list instance, so a change made through one key also shows
			// under the other.
			result.Add(Code3014656, sizes3);
			return result;
		}
		/// <summary>
		/// Static and mutable. Every reader of the table sees any change made to these lists.
		/// </summary>
		internal static SortedDictionary<uint, List<int>> validRecordSizes = BuildValidRecordSizes();
		/// <summary>
		/// Field order and sizes follow the 100-byte on-disk header layout that ReadHeader reads in
		/// sequence.
		/// </summary>
		internal struct ACP_HEADER {
			internal byte[] Id;
			internal ushort versionMinor;
			internal ushort versionMajor;
			internal uint fileLen;
			internal uint loadSteps;
			internal uint cntChunks;
			internal uint checksumChunks;
			internal byte[] reserve;
		}
	}
}
