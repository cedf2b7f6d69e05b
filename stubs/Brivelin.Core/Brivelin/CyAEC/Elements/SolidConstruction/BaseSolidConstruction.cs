// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CySolid.Csg;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>
	/// A solid element built from the construction tree of its properties; the tree's root carries the
	/// element's placement, so the element's transformation and the root's are kept equal.
	/// </summary>
	[Serializable]
	public class BaseSolidConstruction : AECElement
	{
		public BaseSolidConstruction()
		{
			Solids = new SolidCollList();
		}

		protected BaseSolidConstruction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			Solids = new SolidCollList();
		}

		/// <summary>An element with copies of the properties of the list.</summary>
		public BaseSolidConstruction(Document doc, IList props)
			: this(doc, props, false)
		{
		}

		/// <summary>An element with copies of the properties of the list (<paramref name="preview"/> for a tool's cursor).</summary>
		public BaseSolidConstruction(Document doc, IList props, bool preview)
			: base(doc)
		{
			Solids = new SolidCollList();
			foreach (BaseProperties properties in props)
			{
				objectProps.Add((BaseProperties)properties.Clone());
			}
		}

		/// <summary>A part of a composite solid: the subtree under the root's child <paramref name="leafIndex"/>.</summary>
		public BaseSolidConstruction(Document doc, BaseSolidConstruction source, int leafIndex)
			: this(doc, source, source.SolidProps.SolidTree.Root.Leaves[leafIndex])
		{
		}

		/// <summary>An element of the source's properties whose tree is a copy of <paramref name="node"/>.</summary>
		public BaseSolidConstruction(Document doc, BaseSolidConstruction source, CsgTreeNode node)
			: base(doc)
		{
			foreach (BaseProperties properties in source.Properties)
			{
				objectProps.Add((BaseProperties)properties.Clone());
			}
			SolidProps.SolidTree.Root = (CsgTreeNode)node.Clone();
		}

		public SolidConstructionProperties SolidProps
		{
			get { return Properties.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties; }
		}

		/// <summary>Builds the element's solid from its tree (placed by the root's transformation).</summary>
		public override void ConstructSolidGeometry()
		{
			SolidCollList solids = new SolidCollList();
			SolidProperties props = SolidProps;
			if (props != null)
			{
				Solid solid = props.SolidTree.CreateSolid(new Matrix4());
				if (solid != null)
				{
					solids.Add(solid);
				}
			}
			Solids = solids;
		}

		/// <summary>The properties edited in its dialog taken: the solid is built anew from the changed tree.</summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
		}

		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			Matrix4 result = Transformation.Matrix * matrix;
			Transformation.Matrix.CopyValuesFrom(result);
			SolidProperties props = SolidProps;
			if (props != null && props.SolidTree.Root != null)
			{
				props.SolidTree.Root.Transformation.PostConcat(matrix);
			}
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			Transform(Matrix4.Translation(translation), createUndoEntry);
		}

		/// <summary>The materials of the views; the stand-in has no views to draw in.</summary>
		public void CreateVisuMaterials()
		{
		}
	}
}
