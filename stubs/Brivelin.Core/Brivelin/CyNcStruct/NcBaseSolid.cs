// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// An NC solid: parameters and a material, from which <see cref="CreateSolid"/> builds its solid.
	/// </summary>
	[Serializable]
	public abstract class NcBaseSolid : NcBaseObj
	{
		protected int mMatID;
		[NonSerialized]
		protected SolidObj mSolid;

		protected NcBaseSolid(NcBaseNode parent) : base(parent)
		{
		}

		protected NcBaseSolid(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mMatID = info.GetInt32("matID");
		}

		public override int MaterialID
		{
			get { return mMatID; }
			set { mMatID = value; }
		}

		/// <summary>The solid built by the last successful <see cref="CreateSolid"/>.</summary>
		public SolidObj SolidObject { get { return mSolid; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("matID", mMatID);
		}

		public override void Copy(NcBaseObj source)
		{
			base.Copy(source);
			NcBaseSolid solid = source as NcBaseSolid;
			if (solid != null)
			{
				mMatID = solid.mMatID;
			}
		}

		/// <summary>Builds the solid placed by <paramref name="globMatrix"/>; false when it cannot be built.</summary>
		public abstract bool CreateSolid(Matrix34 globMatrix);

		/// <summary>Changes the length at one end by <paramref name="len"/>; not supported by this solid.</summary>
		internal virtual bool ChangeLength(bool end, double len)
		{
			return false;
		}
	}
}
