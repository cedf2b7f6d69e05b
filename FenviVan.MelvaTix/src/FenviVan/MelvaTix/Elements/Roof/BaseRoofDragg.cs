using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// A verge overhang of a crease (the verge tool makes it): the stretch of its eaves from P1 to P2, reaching out to P3
	/// beside P1, as its properties hold them. It hangs under its crease, whose battens keep clear of its contour.
	/// </summary>
	[Serializable]
	public class BaseRoofDragg : AECRoofElement
	{
		protected BaseRoofDragg(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BaseRoofDragg()
		{
		}

		public BaseRoofDragg(Document document, RoofDraggMainProperties props)
			: base(document)
		{
			DraggProps = props;
			objectProps.Add(props);
		}

		public BaseRoofDragg(BaseRoofDragg source)
			: base(source)
		{
			DraggProps = (RoofDraggMainProperties)objectProps.GetTypedObject(typeof(RoofDraggMainProperties));
		}

		public override object Clone()
		{
			return new BaseRoofDragg(this);
		}

		public virtual RoofDraggMainProperties DraggProps { get; set; }

		/// <summary>
		/// Creates the verge overhang from the reference edge (p1, p2) out to p3 on the surface's crease (a copy of the
		/// properties with these points and their overhang) and rebuilds the surface's roof, with an undo entry of the roof.
		/// False where the surface belongs to no crease of a roof.
		/// </summary>
		public static bool CreateAndInsert(Vector3 p1, Vector3 p2, Vector3 p3, Document doc, BFoil foil, string undoText, BaseRoofSurface surface, RoofDraggMainProperties props)
		{
			BaseRoofCrease crease = surface == null ? null : surface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
			BaseRoofShape roof = crease == null ? null : crease.ParentRoofShape;
			if (roof == null)
				return false;
			RoofDraggMainProperties own = (RoofDraggMainProperties)props.Clone();
			own.P1 = new Vector3(p1);
			own.P2 = new Vector3(p2);
			own.P3 = new Vector3(p3);
			doc.DocUndoManager.AddOneEntry(UndoManager.UndoType.eModify, roof, undoText);
			crease.AddChildElement(new BaseRoofDragg(doc, own), false);
			roof.UpdateTree(Document.UndoMode.NoUndo, null, false, true, true);
			return true;
		}

		/// <summary>The overhang's contour (P1, P2, P2 and P3 beside them) in the crease's frame, in its plane; null without points.</summary>
		public static Poly2 GetContourPoly(RoofDraggMainProperties props, BaseRoofCrease candidate, bool boolean)
		{
			if (props == null || props.P1 == null || props.P2 == null || props.P3 == null)
				return null;
			Matrix34 toCrease = Matrix34.Invert(candidate.GetGlobalMatrix());
			Vector3 offset = props.P3 - props.P1;
			Poly2 contour = new Poly2();
			foreach (Vector3 point in new[] { props.P1, props.P2, props.P2 + offset, props.P3 })
				contour.Points.Add(new Vector2(toCrease.MultPoint(point)));
			contour.Closed = true;
			return contour;
		}
	}
}
