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

		public virtual bool GetBoxParameter(out Matrix34 toWorld, out Vector3 dim)
		{
			toWorld = default;
			dim = default;
			return default(bool);
		}

		public virtual bool IsPiercing(Line3 bl, ref Vector3 cvpoint)
		{
			return default(bool);
		}

		public AECNcNodeElement()
		{
		}

		public AECNcNodeElement(Document doc, BaseSteelGirderProperties properties, bool boolean)
			: base(doc)
		{
			objectProps.Add(properties);
		}

		public AECNcNodeElement(AECNcNodeElement src)
			: base(src)
		{
		}

		public AECNcNodeElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public virtual void AddReferenceTo(BaseNcJoint iJoint)
		{
		}

		public virtual void TransformCoordinates(Matrix4 matrix)
		{
		}

		/// <summary>Solids computed outside the NC tree, which then replace its result (none unless set).</summary>
		protected Brivelin.CyNcStruct.SolidObjCollection mExternResultObjs;

		/// <summary>Whether the user set the flag's values of the element by hand (its properties' ManuelStatus).</summary>
		public virtual bool IsManuel(ComponentManuelFlags flag)
		{
			AECNcNodeElementProperties props = GetAECProperties as AECNcNodeElementProperties;
			return props != null && (props.ManuelStatus & (int)flag) != 0;
		}

		/// <summary>The element's material: the one copied in, else the first of its properties' materials.</summary>
		public virtual AECMaterial Material
		{
			get
			{
				AECNcNodeElementProperties props = GetAECProperties as AECNcNodeElementProperties;
				return material ?? (props != null && props.Materials.Count > 0 ? props.Materials[0] as AECMaterial : null);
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
