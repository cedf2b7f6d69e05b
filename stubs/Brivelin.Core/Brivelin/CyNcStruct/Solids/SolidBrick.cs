// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.Solids
{
	/// <summary>A box-shaped CNC solid (a beam's raw body).</summary>
	[System.Serializable]
	public class SolidBrick : NcBaseSolid
	{
		protected SolidBrick(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public SolidBrick(NcBaseNode parent) : base(parent)
		{
		}

		public override NcBaseObj Clone(object parentObj)
		{
			SolidBrick clone = new SolidBrick(parentObj as NcBaseNode);
			clone.Copy(this);
			return clone;
		}

		/// <summary>Builds the box's solid; that needs the solid kernel, so the stand-in builds none (false).</summary>
		public override bool CreateSolid(Matrix34 globMatrix)
		{
			return false;
		}
	}
}
