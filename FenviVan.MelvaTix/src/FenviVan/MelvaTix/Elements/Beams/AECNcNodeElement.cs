using FenviVan.MelvaTix.Elements.Common;
using System.Collections;
using Brivelin.CyAEC.Materials;
using System.Runtime.Serialization;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class AECNcNodeElement : AECElement
	{
		public virtual eBeamDrawingType BeamDrawingType { get; set; }

		public virtual double CrossSectionHeight { get; set; }

		public virtual double CrossSectionWidth { get; set; }

		public virtual Transform3D TextureTransform { get; set; }

		/// <summary>The element's node in its NC tree.</summary>
		public virtual Brivelin.CyNcStruct.NcNode Bough { get; set; }

		/// <summary>The element's box: its node's global frame and its size (length LX, width, height); false without a node.</summary>
		public virtual bool GetBoxParameter(out Matrix34 toWorld, out Vector3 dim)
		{
			Brivelin.CyNcStruct.NcNode node = Bough;
			toWorld = node != null && node.Matrix != null ? node.ComputeGlobalMatrix() : null;
			dim = toWorld != null ? new Vector3(node.GetParaDouble("LX"), CrossSectionWidth, CrossSectionHeight) : null;
			return toWorld != null;
		}

		/// <summary>
		/// Whether the line <paramref name="bl"/> passes through the element's box, and where it enters it
		/// (written into <paramref name="cvpoint"/>). The box lies in the node's global frame: x along the
		/// axis from 0 to the node's length LX, y across the width about the axis, z down by the height from
		/// the axis (the axis runs on the beam's top, as the structure's bottom heights take it).
		/// </summary>
		public virtual bool IsPiercing(Line3 bl, ref Vector3 cvpoint)
		{
			Brivelin.CyNcStruct.NcNode node = Bough;
			if (bl == null || node == null || node.Matrix == null)
				return false;
			Matrix34 frame = node.ComputeGlobalMatrix();
			Matrix34 toLocal = Matrix34.Invert(frame);
			Vector3 a = toLocal.MultPoint(bl.p1);
			Vector3 d = toLocal.MultPoint(bl.p2) - a;
			double[] lo = { 0.0, -CrossSectionWidth * 0.5, -CrossSectionHeight };
			double[] hi = { node.GetParaDouble("LX"), CrossSectionWidth * 0.5, 0.0 };
			double[] pa = { a.x, a.y, a.z };
			double[] pd = { d.x, d.y, d.z };
			double tIn = double.NegativeInfinity, tOut = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(pd[i]) < 1e-12)
				{
					if (pa[i] < lo[i] || pa[i] > hi[i])
						return false;
					continue;
				}
				double t1 = (lo[i] - pa[i]) / pd[i], t2 = (hi[i] - pa[i]) / pd[i];
				tIn = Math.Max(tIn, Math.Min(t1, t2));
				tOut = Math.Min(tOut, Math.Max(t1, t2));
			}
			if (tIn > tOut || hi[0] <= lo[0])
				return false;
			Vector3 hit = frame.MultPoint(a + d * tIn);
			cvpoint.x = hit.x;
			cvpoint.y = hit.y;
			cvpoint.z = hit.z;
			return true;
		}

		public AECNcNodeElement()
		{
		}

		public AECNcNodeElement(Document doc, BaseSteelGirderProperties properties, bool boolean)
			: base(doc)
		{
			objectProps.Add(properties);
		}

		/// <summary>A copy of the element: its section, drawing, texture, material and node.</summary>
		public AECNcNodeElement(AECNcNodeElement src)
			: base(src)
		{
			BeamDrawingType = src.BeamDrawingType;
			CrossSectionHeight = src.CrossSectionHeight;
			CrossSectionWidth = src.CrossSectionWidth;
			TextureTransform = src.TextureTransform;
			Bough = src.Bough;
			material = src.material;
		}

		public AECNcNodeElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>Refers the element to the joint (its Guid among the element's joint references).</summary>
		public virtual void AddReferenceTo(BaseNcJoint iJoint)
		{
			if (iJoint != null && !jointReferences.Contains(iJoint.ObjectGuid))
				jointReferences.Add(iJoint.ObjectGuid);
		}

		private readonly List<Guid> jointReferences = new List<Guid>();

		/// <summary>Moves the element, and its node where that is a root of its tree, by the model matrix.</summary>
		public virtual void TransformCoordinates(Matrix4 matrix)
		{
			Transformation.Matrix = Transformation.Matrix * matrix;
			Brivelin.CyNcStruct.NcNode node = Bough;
			if (node != null && node.Matrix != null && !(node.Parent is Brivelin.CyNcStruct.NcNode))
				node.Matrix = node.Matrix * matrix.GetMatrix34();
		}

		/// <summary>Solids computed outside the NC tree, which then replace its result (none unless set).</summary>
		[NonSerialized]
		protected Brivelin.CyNcStruct.SolidObjCollection mExternResultObjs;

		/// <summary>Marks the flag's values of the element as set by hand (in its properties' ManuelStatus).</summary>
		public virtual void SetManuel(ComponentManuelFlags flag)
		{
			AECNcNodeElementProperties props = GetAECProperties as AECNcNodeElementProperties;
			if (props != null)
				props.ManuelStatus |= (int)flag;
		}

		/// <summary>Whether the user set the flag's values of the element by hand (its properties' ManuelStatus).</summary>
		public virtual bool IsManuel(ComponentManuelFlags flag)
		{
			AECNcNodeElementProperties props = GetAECProperties as AECNcNodeElementProperties;
			return props != null && (props.ManuelStatus & (int)flag) != 0;
		}

		/// <summary>The element's material: the one copied in, else its properties' material.</summary>
		public virtual AECMaterial Material
		{
			get
			{
				AECNcNodeElementProperties props = GetAECProperties as AECNcNodeElementProperties;
				return material ?? (props != null ? props.Material : null);
			}
			set { material = value; }
		}

		private AECMaterial material;

		public virtual void CopyMaterialFrom(AECMaterial mat)
		{
			Material = mat;
		}

		public AECNcNodeElement(Document doc)
			: base(doc)
		{
		}
	}
}
