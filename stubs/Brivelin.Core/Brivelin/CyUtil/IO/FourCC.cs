// Stand-in for the program's missing core framework.
using System;
using System.Text;

namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// A four-character code that names a chunk of a chunk file.
	/// </summary>
	[Serializable]
	public class FourCC
	{
		private readonly string code;

		public FourCC(string code)
		{
			if (code == null)
				throw new BaseArgumentNullException("code");
			// Codes are always four characters: shorter ones are padded with blanks.
			this.code = code.PadRight(4).Substring(0, 4);
		}

		public FourCC(byte[] bytes) : this(Encoding.ASCII.GetString(bytes, 0, 4)) { }

		public byte[] ToBytes()
		{
			return Encoding.ASCII.GetBytes(this.code);
		}

		public override string ToString()
		{
			return this.code;
		}

		public override bool Equals(object obj)
		{
			FourCC other = obj as FourCC;
			return (object)other != null && other.code == this.code;
		}

		public override int GetHashCode()
		{
			return this.code.GetHashCode();
		}

		public static bool operator ==(FourCC left, FourCC right)
		{
			if (object.ReferenceEquals(left, right))
				return true;
			if ((object)left == null || (object)right == null)
				return false;
			return left.code == right.code;
		}

		public static bool operator !=(FourCC left, FourCC right)
		{
			return !(left == right);
		}
	}
}
