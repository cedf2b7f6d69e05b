// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// A control that draws sketch primitives. The world box (WorldOrigin as its centre, WorldWidth
	/// and WorldHeight; without an origin the box of the primitives) is fitted into the control. A
	/// click on a primitive (the topmost, by its select polygon of the last drawing) selects it and
	/// calls <see cref="OnItemClicked"/>.
	/// </summary>
	public class SketchDynamic : UserControl, ISketchDynamic
	{
		private readonly List<SketchItem> itemList = new List<SketchItem>();
		private Size virtualSize;

		public SketchDynamic()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			WorldWidth = 1.0;
			WorldHeight = 1.0;
			UnitFactor = 1.0;
			UnitName = "m";
			DecimalPlaces = 2;
		}

		public List<SketchItem> ItemList
		{
			get { return itemList; }
		}

		public SketchPrimitive BaseSketch
		{
			get { return itemList.Count > 0 ? itemList[0].Primitive : null; }
		}

		public Size VirtualSize
		{
			get { return virtualSize.IsEmpty ? ClientSize : virtualSize; }
			set { virtualSize = value; }
		}

		public double WorldWidth { get; set; }

		public double WorldHeight { get; set; }

		public Vector2 WorldOrigin { get; set; }

		public double UnitFactor { get; set; }

		public string UnitName { get; set; }

		public int DecimalPlaces { get; set; }

		/// <summary>The transformation from world to control pixels for the current size and world box.</summary>
		public SketchTransformation ViewTransformation
		{
			get
			{
				Vector2 min, max;
				if (WorldOrigin != null)
				{
					min = new Vector2(WorldOrigin.x - WorldWidth * 0.5, WorldOrigin.y - WorldHeight * 0.5);
					max = new Vector2(WorldOrigin.x + WorldWidth * 0.5, WorldOrigin.y + WorldHeight * 0.5);
				}
				else
				{
					BBox2 box = new BBox2();
					foreach (SketchItem item in itemList)
					{
						BBox2 itemBox = item.Primitive.GetBox();
						if (itemBox != null)
						{
							box.Add(itemBox);
						}
					}
					if (box.IsEmpty)
					{
						box = new BBox2(0.0, 0.0, WorldWidth, WorldHeight);
					}
					min = box.min;
					max = box.max;
				}
				Size size = ClientSize.IsEmpty ? VirtualSize : ClientSize;
				return new SketchTransformation(new Rectangle(Point.Empty, size), min, max, false);
			}
		}

		/// <summary>Fits the view to the sketch's items, with a margin of that many pixels.</summary>
		public void ZoomAll(double margin)
		{
			WorldOrigin = null;
			if (itemList.Count > 0)
				itemList[0].Primitive.Transformation = ViewTransformation;
			Invalidate();
		}

		public void AddPrimitive(SketchPrimitive primitive)
		{
			AddPrimitive(primitive, null);
		}

		/// <summary>Adds the primitive with a tag and the index of the object it shows.</summary>
		public void AddPrimitive(SketchPrimitive primitive, object tag, int index)
		{
			AddPrimitive(primitive, tag);
			itemList[itemList.Count - 1].Index = index;
		}

		public void AddPrimitive(SketchPrimitive primitive, object tag)
		{
			itemList.Add(new SketchItem(primitive, tag));
			if (itemList.Count == 1)
			{
				primitive.Transformation = ViewTransformation;
			}
			Invalidate();
		}

		/// <summary>Removes (and disposes) all primitives; repaints when <paramref name="redraw"/> is set.</summary>
		public void Clear(bool redraw)
		{
			foreach (SketchItem item in itemList)
			{
				item.Primitive.Dispose();
			}
			itemList.Clear();
			if (redraw)
			{
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			SketchTransformation transformation = ViewTransformation;
			foreach (SketchItem item in itemList)
			{
				item.Primitive.Draw(e.Graphics, transformation);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Vector2 point = new Vector2(e.X, e.Y);
			for (int i = itemList.Count - 1; i >= 0; i--)
			{
				SketchPrimitive primitive = itemList[i].Primitive;
				if (primitive.Selectable && primitive.SelectPoly.Points.Count >= 3 && primitive.SelectPoly.IsPointInside(point))
				{
					OnItemClicked(itemList[i]);
					return;
				}
			}
		}

		/// <summary>Selects the clicked primitive and deselects the others.</summary>
		protected virtual void OnItemClicked(SketchItem item)
		{
			foreach (SketchItem other in itemList)
			{
				other.Primitive.Selected = other == item;
			}
			Invalidate();
		}
	}
}
