using FenviVan.MelvaTix.Elements.Common;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Beams;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	[Serializable]
	public class BaseNcBeam : AECNcNodeElement, IBarNcBaseElement
	{
		/// <summary>The beam's node as its roof's structure tree takes it: named as the beam, with its length and section (LX, WY, HZ) and its material.</summary>
		NcNode IBarNcBaseElement.Bough
		{
			get
			{
				NcNode node = Bough;
				if (node != null && BeamProperties != null)
				{
					node.Name = DialogTitle;
					node.SetParaDouble("LX", BeamProperties.Length);
					node.SetParaDouble("WY", BeamProperties.Width);
					node.SetParaDouble("HZ", BeamProperties.Height);
					node.Attributes.Set(new NcAttribute("Material", Material != null ? Material.Name : string.Empty, false));
				}
				return node;
			}
			set { Bough = value; }
		}

		/// <summary>A roof's beam is laid by its roof, not by a 3D tool.</summary>
		Brivelin.CyCore.Tools.Tool IBarNcBaseElement.Tool3D
		{
			get { return null; }
		}

		/// <summary>The beam's frame on the axis from <paramref name="org"/> to <paramref name="end"/> (x along the axis, y horizontal, z up).</summary>
		public virtual Matrix34 GetMatrixFromAxis(Vector3 org, Vector3 end)
		{
			return Matrix34.FromTwoPoints(org, end);
		}

		/// <summary>
		/// A node on the roof edge: its axis runs from the edge's start to its end (at level zero), with the section
		/// of <paramref name="props"/> and the edge's length; null for a missing or zero-length edge.
		/// </summary>
		protected static NcNode CreateEdgeNode(CyRoofEdge rfe, AECNcNodeElementProperties props, out Line3 edge)
		{
			edge = null;
			if (rfe == null || rfe.P2 == null)
				return null;
			Vector3 p1 = new Vector3(rfe);
			Vector3 p2 = new Vector3(rfe.P2);
			double length = (p2 - p1).Length;
			if (length < 1e-6)
				return null;
			NcNode node = new NcNode(null);
			node.Name = props != null && props.Bough != null ? props.Bough.Name : null;
			node.Matrix = Matrix34.FromTwoPoints(p1, p2);
			node.SetParaDouble("LX", length);
			if (props != null)
			{
				node.SetParaDouble("WY", props.Width);
				node.SetParaDouble("HZ", props.Height);
			}
			edge = new Line3(p1, p2);
			return node;
		}

		public BaseNcBeam()
		{
		}

		/// <summary>A beam on the node its properties carry: the node's frame places it.</summary>
		public BaseNcBeam(Document doc, BaseNcBeamProperties properties)
			: base(doc)
		{
			objectProps.Add(properties);
			BeamProperties = properties;
			NcNode node = properties.Bough as NcNode;
			Bough = node;
			if (node != null && node.Matrix != null)
				Transformation.Matrix = new Matrix4(node.ComputeGlobalMatrix());
		}

		protected BaseNcBeam(Document doc)
			: base(doc)
		{
		}

		/// <summary>A copy of the beam: its properties are the copy of the source's among the copied properties.</summary>
		public BaseNcBeam(BeamTrimmerJoint src)
			: base(src)
		{
			int index = src.Properties.IndexOf(src.BeamProperties);
			BeamProperties = index >= 0 ? (BaseNcBeamProperties)Properties[index] : src.BeamProperties;
		}

		/// <summary>Whether the user set the flag's values of the beam by hand (its properties' ManuelStatus).</summary>
		public override bool IsManuel(ComponentManuelFlags flag)
		{
			return BeamProperties != null ? (BeamProperties.ManuelStatus & (int)flag) != 0 : base.IsManuel(flag);
		}

		/// <summary>Marks the flag's values of the beam as set by hand (in its beam properties' ManuelStatus, else its element properties').</summary>
		public override void SetManuel(ComponentManuelFlags flag)
		{
			if (BeamProperties != null)
				BeamProperties.ManuelStatus |= (int)flag;
			else
				base.SetManuel(flag);
		}

		public virtual BaseNcBeamProperties BeamProperties { get; set; }

		/// <summary>Whether the beam refers to <paramref name="repEle"/> (its Guid is among the beam's references).</summary>
		public virtual bool HasReferenceTo(AECElement repEle)
		{
			return repEle != null && ReferencedGuids.Contains(repEle.ObjectGuid);
		}

		public virtual void RemoveReferenceTo(AECElement repEle)
		{
			if (repEle != null)
				ReferencedGuids.Remove(repEle.ObjectGuid);
		}

		public virtual void AddReferenceTo(AECElement repEle)
		{
			if (repEle != null && !ReferencedGuids.Contains(repEle.ObjectGuid))
				ReferencedGuids.Add(repEle.ObjectGuid);
		}

		/// <summary>The Guids of the elements (chimneys, roof windows) the beam is placed for.</summary>
		public virtual List<Guid> ReferencedGuids
		{
			get { return referencedGuids ?? (referencedGuids = new List<Guid>()); }
			set { referencedGuids = value; }
		}

		private List<Guid> referencedGuids;

		public BaseNcBeam(Document document, Matrix34 beamTrans, double length, BaseNcBeamProperties beamProp)
			: base(document)
		{
			objectProps.Add(beamProp);
			Transformation.Matrix = new Matrix4(beamTrans);
			// The beam's node holds its axis frame, its properties the length along it.
			BeamProperties = beamProp;
			beamProp.Length = length;
			Bough = new NcBough(null) { Matrix = beamTrans };
			beamProp.Bough = Bough;
		}

		/// <summary>The beam stands for the replacement element <paramref name="parentAECElement"/> alone: its references become that element.</summary>
		public virtual void SetReferenceToReplacement(AECElement parentAECElement)
		{
			if (parentAECElement == null)
				return;
			ReferencedGuids.Clear();
			AddReferenceTo(parentAECElement);
		}

		/// <summary>
		/// The wood of a trimmer joint set into <paramref name="ele"/>: a copy of the beam properties the element
		/// carries, else a free timber's defaults. Trimmers on every side (<paramref name="location"/>) take the same wood.
		/// </summary>
		public static BaseNcBeamProperties getBeamTrimmerJointWood(AECElement ele, eTrimmerLocation location)
		{
			BaseNcBeamProperties own = ele != null ? ele.Properties.GetTypedObject(typeof(BaseNcBeamProperties)) as BaseNcBeamProperties : null;
			return own != null ? new BaseNcBeamProperties(own)
				: new BaseNcBeamProperties(typeof(BeamTrimmerJoint), eNcBeamTypes.FreeTimber, true);
		}

		public BaseNcBeam(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
