// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CySolid.Csg;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>The properties of a solid element: its construction tree, started from one primitive.</summary>
	[Serializable]
	public abstract class SolidProperties : BaseProperties
	{
		private CsgTree solidTree;

		protected SolidProperties(Type objectType, PrimitiveType primitiveType)
			: base(objectType, (int)primitiveType)
		{
			PrimitiveType = primitiveType;
			solidTree = new CsgTree(CreateRoot(primitiveType));
		}

		protected SolidProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			PrimitiveType = (PrimitiveType)info.GetInt32("PrimitiveType");
			solidTree = (CsgTree)info.GetValue("SolidTree", typeof(CsgTree));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("PrimitiveType", (int)PrimitiveType);
			info.AddValue("SolidTree", solidTree);
		}

		public PrimitiveType PrimitiveType { get; private set; }

		public CsgTree SolidTree
		{
			get { return solidTree; }
		}

		/// <summary>The node whose page is shown.</summary>
		public CsgTreeNode SelectedNode { get; set; }

		/// <summary>Builds the tree's solid once, so that its nodes know their bounds.</summary>
		public void CreatePreviewObject()
		{
			solidTree.CreateSolid(new Brivelin.CyMath.Matrix4());
		}

		/// <summary>A copy with its own construction tree.</summary>
		public override object Clone()
		{
			SolidProperties clone = (SolidProperties)base.Clone();
			clone.solidTree = (CsgTree)solidTree.Clone();
			clone.SelectedNode = null;
			return clone;
		}

		/// <summary>Properties of a solid take the edited copy's name and a copy of its construction tree.</summary>
		public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			SolidProperties target = destination as SolidProperties;
			if (target != null && target != this)
				target.solidTree = (CsgTree)solidTree.Clone();
		}

		/// <summary>The default primitive of the type, one metre in each direction.</summary>
		private static CsgTreeNode CreateRoot(PrimitiveType primitiveType)
		{
			switch (primitiveType)
			{
				case PrimitiveType.Sphere: return new CsgNodeSphere(1.0);
				case PrimitiveType.Torus: return new CsgNodeTorus(1.0, 0.25);
				case PrimitiveType.Cone: return new CsgNodeCone(1.0, 1.0);
				case PrimitiveType.Cylinder: return new CsgNodeCylinder(1.0, 1.0);
				case PrimitiveType.Wedge: return new CsgNodeWedge(1.0, 1.0, 1.0);
				case PrimitiveType.Pyramid: return new CsgNodePyramid(1.0, 1.0, 1.0);
				case PrimitiveType.Extrusion: return new CsgNodeExtrusion(1.0);
				case PrimitiveType.Rotation: return new CsgNodeRotation();
				case PrimitiveType.Sweep: return new CsgNodeSweep(0.1, 0.1);
				case PrimitiveType.Plane: return new CsgNodePlane();
				default: return new CsgNodeBox(1.0, 1.0, 1.0);
			}
		}
	}
}
