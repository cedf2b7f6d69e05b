using System;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PlugIns.PlanComposition.Plan;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	/// A view placed on a plan sheet: a frame from p1 to p2 on the sheet (kept in its
	/// PlanChildProperties) that shows the child's own view map inside ChildRect.
	/// </summary>
	[Serializable]
	public abstract class BPlanChild : BaseObject
	{
		[NonSerialized]
		protected ViewMapPlan viewMapPlan;
		[NonSerialized]
		protected ViewMap2D viewMapChild;
		protected V2DPlanChild v2dPlanChild;
		protected string vpName;
		protected Guid viewManPlanChildGuid;
		protected Guid viewFoilGuid;
		protected Guid activeFoilGuid;

		public Geom2D geometry2D;
		public Vector3 frameCorner1;
		public Vector3 frameCorner2;
		public BView childFoil;
		public ViewMan childViewManager;

		protected BPlanChild(Document doc, Vector3 p1, Vector3 p2, ViewMapPlan viewMapPlan)
			: base(doc)
		{
			this.viewMapPlan = viewMapPlan;
			PlanChildProperties props = new PlanChildProperties();
			props.P1 = p1;
			props.P2 = p2;
			objectProps.Add(props);
		}

		protected BPlanChild(BPlanChild source)
			: base(source)
		{
			viewMapPlan = source.viewMapPlan;
			vpName = source.vpName;
		}

		protected BPlanChild(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			vpName = info.GetString("ViewPortName");
			viewManPlanChildGuid = (Guid)info.GetValue("ViewManGuid", typeof(Guid));
			viewFoilGuid = (Guid)info.GetValue("ViewFoilGuid", typeof(Guid));
			activeFoilGuid = (Guid)info.GetValue("ActiveFoilGuid", typeof(Guid));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The ids are taken before the base writes the fields, so that they are written with them.
			if (viewMapChild != null)
			{
				viewManPlanChildGuid = viewMapChild.ViewMan.ViewManGuid;
				viewFoilGuid = viewMapChild.ViewFoil != null ? viewMapChild.ViewFoil.ObjectGuid : Guid.Empty;
				activeFoilGuid = viewMapChild.ActiveFoil != null ? viewMapChild.ActiveFoil.ObjectGuid : Guid.Empty;
			}
			base.GetObjectData(info, context);
			info.AddValue("ViewPortName", vpName);
			info.AddValue("ViewManGuid", viewManPlanChildGuid);
			info.AddValue("ViewFoilGuid", viewFoilGuid);
			info.AddValue("ActiveFoilGuid", activeFoilGuid);
		}

		/// <summary>A child read from a file is placed on its sheet's view again (a document read shows its views before their objects finish reading).</summary>
		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			viewMapPlan = ((BView)Foil).View.ViewMap as ViewMapPlan;
		}

		public PlanChildProperties PlanChildProps
		{
			get { return objectProps.GetTypedObject(typeof(PlanChildProperties)) as PlanChildProperties; }
		}

		/// <summary>First corner of the frame on the sheet.</summary>
		protected Vector3 p1
		{
			get { return PlanChildProps.P1; }
		}

		/// <summary>Opposite corner of the frame on the sheet.</summary>
		protected Vector3 p2
		{
			get { return PlanChildProps.P2; }
		}

		public Vector3 PCMin
		{
			get { return new Vector3(Math.Min(p1.x, p2.x), Math.Min(p1.y, p2.y), Math.Min(p1.z, p2.z)); }
		}

		public Vector3 PCMax
		{
			get { return new Vector3(Math.Max(p1.x, p2.x), Math.Max(p1.y, p2.y), Math.Max(p1.z, p2.z)); }
		}

		/// <summary>The sheet's view map the child is placed on.</summary>
		public ViewMapPlan PlanView
		{
			get { return viewMapPlan; }
		}

		/// <summary>The view map that shows the child's view inside the frame.</summary>
		public ViewMap2D ViewMapChild
		{
			get { return viewMapChild; }
		}

		public ViewMan ChildViewMan
		{
			get { return viewMapChild != null ? viewMapChild.ViewMan : null; }
		}

		/// <summary>The foil of the child's view.</summary>
		protected BView viewFoilChild
		{
			get { return viewMapChild != null ? viewMapChild.ViewFoil : null; }
		}

		/// <summary>The frame in the sheet window's device coordinates.</summary>
		public Rectangle ChildRect
		{
			get
			{
				if (viewMapPlan == null)
				{
					return Rectangle.Empty;
				}
				Point a = viewMapPlan.WCtoDC(p1);
				Point b = viewMapPlan.WCtoDC(p2);
				return new Rectangle(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
			}
		}

		/// <summary>The frame as a polygon in the view manager's coordinates; without one, the frame's lines on the sheet (open: the core's detection finds the child on them, a click inside goes to the sheet).</summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			if (viewMan == null)
				return new Poly2(new[] { new Vector2(PCMin.x, PCMin.y), new Vector2(PCMax.x, PCMin.y), new Vector2(PCMax.x, PCMax.y), new Vector2(PCMin.x, PCMax.y), new Vector2(PCMin.x, PCMin.y) }) { Closed = false };
			Vector3 min = viewMan.WCtoViewManC(PCMin);
			Vector3 max = viewMan.WCtoViewManC(PCMax);
			return new Poly2(new[] { new Vector2(min.x, min.y), new Vector2(max.x, min.y), new Vector2(max.x, max.y), new Vector2(min.x, max.y) });
		}

		/// <summary>Sets the frame to the two corners.</summary>
		public void Init(Vector3 p1, Vector3 p2, bool addToUndo)
		{
			ChangePlanChildYardStick(p1, p2, addToUndo);
		}

		internal abstract void ChangePlanChildYardStick(Vector3 _p1, Vector3 _p2, bool addToUndo);
	}
}
