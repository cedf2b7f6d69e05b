using System;
using System.ComponentModel;
using System.Drawing;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;



namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// Creates a new SketchProfile Control that outlines the specified profile
	/// </summary>
	//===========================================================================
	public class SketchProfile : SketchDynamic
	{
		//----- delegates ------------------------------------------------------

		public	event		EventHandler	HotSpotClicked;

		//----- constants ------------------------------------------------------

		static	readonly	Color	DEF_COLOR_SPOT			= Color.FromArgb(128, Color.Salmon);
		static	readonly	Color	DEF_COLOR_SPOTSELECTED	= Color.FromArgb(192, Color.Red);

		//----- attributes -----------------------------------------------------

		protected	Profile2				profile			= null;
		protected	Color					colorSpotSel	= DEF_COLOR_SPOTSELECTED;
		protected	readonly	Vector2List	hotSpots		= new Vector2List();
		private		readonly	Vector2		hotSpot			= new Vector2();
		private		Color					colorBounds		= Color.LightGray;
		private		Color					colorFilling	= Color.PowderBlue;
		private		Color					colorOutline	= Color.Black;
		private		Color					colorSpot		= DEF_COLOR_SPOT;

		//----- consructors ----------------------------------------------------

		/// <summary>
		/// Profile sketch.
		/// </summary>
		//---------------------------------------------------------------------------
		public SketchProfile()
		{
			InitializeComponent();
		}


		override protected void OnItemClicked(SketchItem item)
		{
			base.OnItemClicked (item);
	
			// Only items tagged with a Vector2 are hot spots; other items fall through after the
			// base handling.
			Vector2	pos		= item.Tag as Vector2;
			if (pos != null)
			{
				// Copied into the existing instance because hotSpots holds that same object and
				// Redraw compares against it.
				hotSpot.CopyValuesFrom(pos);
				Redraw();
				FireClickedEvent();
			}
		}

		//----- properties -----------------------------------------------------

		/// <summary>The profile to be displayed in this sketch, includes Size and Origin points</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(null)]
		public virtual Profile2 Profile
		{
			get
			{
				return profile;
			}
			set
			{
				profile		= value;
				if (profile != null)
				{
					// The hot spot moves to the profile origin before the list is rebuilt, so the
					// origin comes first.
					HotSpot		= profile.origin;
					RebuildHotSpots();
					Redraw();
				}
			}
		}


		/// <summary>This is the designated hot spot, This is similar to a bookmark</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(null)]
		public Vector2 HotSpot
		{
			get
			{
				return hotSpot;
			}
			set
			{
				if (value != null) hotSpot.CopyValuesFrom(value);
			}
		}


		/// <summary>The Pen used to display the bounding box around the profile</summary>
		[Browsable(true)]
		[Category("Sketch")]
		[DefaultValue(typeof(Color), "LightGray")]
		public Color ColorBounds
		{
			get
			{
				return colorBounds;
			}
			set
			{
				colorBounds = value;
			}
		}

		/// <summary>The Pen used to draw the hotspots</summary>
		[Browsable(true)]
		[Category("Sketch")]
		public Color ColorSpot
		{
			get
			{
				return colorSpot;
			}
			set
			{
				colorSpot = value;
			}
		}

		/// <summary>The Pen used to draw the current hotspot</summary>
		[Browsable(true)]
		[Category("Sketch")]
		public Color ColorSpotSelected
		{
			get
			{
				return colorSpotSel;
			}
			set
			{
				colorSpotSel = value;
			}
		}
		/// <summary>The color used to fill the profile</summary>
		[Browsable(true)]
		[Category("Sketch")]
		[DefaultValue(typeof(Color), "PowderBlue")]
		public Color ColorFilling
		{
			get
			{
				return colorFilling;
			}
			set
			{
				colorFilling = value;
			}
		}

		/// <summary>The Pen used to draw the sketch outline</summary>
		[Browsable(true)]
		[Category("Sketch")]
		[DefaultValue(typeof(Color), "Black")]
		public Color ColorOutline
		{
			get
			{
				return colorOutline;
			}
			set
			{
				colorOutline = value;
			}
		}

		/// <summary>
		/// Resets the value of ColorSpot to its default value
		/// </summary>
		//---------------------------------------------------------------------------
		public void ResetColorSpot()
		{
			colorSpot = DEF_COLOR_SPOT;
		}

		/// <summary>
		///	Determines if the ColorSpot value should be serialized
		/// </summary>
		//---------------------------------------------------------------------------
		public bool ShouldSerializeColorSpot()
		{
			return (colorSpot != DEF_COLOR_SPOT);
		}

		/// <summary>
		/// Resets the value of ColorSpotSelected to its default value
		/// </summary>
		//---------------------------------------------------------------------------
		public void ResetColorSpotSelected()
		{
			colorSpotSel = DEF_COLOR_SPOTSELECTED;
		}

		/// <summary>
		///	Determines if the ColorSpotSelected value should be serialized
		/// </summary>
		//---------------------------------------------------------------------------
		public bool ShouldSerializeColorSpotSelected()
		{
			return (colorSpotSel != DEF_COLOR_SPOTSELECTED);
		}

		//----- protected and private methods ----------------------------------

		/// <summary>
		/// Call this to fire the HotSpotClicked event.
		/// </summary>
		//---------------------------------------------------------------------------
		protected void FireClickedEvent()
		{
			// Sent with null event args.
			if (HotSpotClicked != null) HotSpotClicked(this, null);
		}

		/// <summary>
		/// Builds the list of hot spots corresponding to the points within the profile.
		/// </summary>
		//---------------------------------------------------------------------------
		protected	virtual	void	RebuildHotSpots()
		{
			if (profile == null) return;

			hotSpots.Clear();

			BBox2	bbox	= profile.GetBBox();

			// An empty or missing box leaves the list empty, so no spots are drawn.
			if (bbox == null || bbox.IsEmpty) return;

			// The selected spot object itself is added, so later changes to hotSpot show up in the
			// list.
			hotSpots.Add(hotSpot);

			Vector2	center	= bbox.GetCenter();
			hotSpots.Add(center);

			Poly2	poly2	= profile.profile as Poly2;

			if (poly2 != null)
			{
				hotSpots.Add(poly2.GetCentroid());
			}

			if (poly2 != null)
				hotSpots.AddRange(poly2.Points);

			// Corners and edge midpoints of the box, going round it; duplicates with profile
			// points are removed below.
			hotSpots.Add(new Vector2(bbox.min.x, bbox.min.y));
			hotSpots.Add(new Vector2(bbox.min.x, center.y));
			hotSpots.Add(new Vector2(bbox.min.x, bbox.max.y));
			hotSpots.Add(new Vector2(center.x, bbox.max.y));
			hotSpots.Add(new Vector2(bbox.max.x, bbox.max.y));
			hotSpots.Add(new Vector2(bbox.max.x, center.y));
			hotSpots.Add(new Vector2(bbox.max.x, bbox.min.y));
			hotSpots.Add(new Vector2(center.x, bbox.min.y));
			hotSpots.RemoveDuplicates();
		}

		/// <summary>
		/// Updates the view with a new drawing of the profile and the hot spots
		/// </summary>
		//---------------------------------------------------------------------------
		protected virtual void Redraw()
		{
			// All primitives are cleared first, so with no profile the view is left empty.
			Clear(true);

			if (profile == null) return;

			try
			{
				BBox2	bbox			= profile.GetBBox();

				// Ten percent margin so the border and spot circles are not cut off at the edges.
				double	width			= bbox.Width	* 1.1;
				double	height			= bbox.Height	* 1.1;

				WorldWidth				= width;
				WorldHeight				= height;
				WorldOrigin				= new Vector2(bbox.min.x + bbox.Width * 0.5, bbox.min.y + bbox.Height * 0.5);

				//----- Border ---------------------------------------------

				SketchLine	ln1		= new SketchLine(this, new Line2(bbox.min.x, bbox.min.y, bbox.min.x, bbox.max.y));
				ln1.LineProps.LineColor		= colorBounds;
				ln1.LineProps.PenStyle		= PenStyle.Dash;
				AddPrimitive(ln1);

				SketchLine	ln2		= new SketchLine(this, new Line2(bbox.min.x, bbox.max.y, bbox.max.x, bbox.max.y));
				ln2.LineProps.LineColor		= colorBounds;
				ln2.LineProps.PenStyle		= PenStyle.Dash;
				AddPrimitive(ln2);

				SketchLine	ln3		= new SketchLine(this, new Line2(bbox.max.x, bbox.min.y, bbox.max.x, bbox.max.y));
				ln3.LineProps.LineColor		= colorBounds;
				ln3.LineProps.PenStyle		= PenStyle.Dash;
				AddPrimitive(ln3);

				SketchLine	ln4		= new SketchLine(this, new Line2(bbox.min.x, bbox.min.y, bbox.max.x, bbox.min.y));
				ln4.LineProps.LineColor		= colorBounds;
				ln4.LineProps.PenStyle		= PenStyle.Dash;
				AddPrimitive(ln4);

				//----- Profile & Hotspots ---------------------------------

				Poly3			poly3		= profile.GetPoly3(false);

				if (poly3 != null)
				{
					SketchPolygon	sketch = new SketchPolygon(this, poly3);
					sketch.Filling.FillStyle			= FillStyle.Solid;
					sketch.Filling.FillColor			= colorFilling;
					sketch.LineProps.LineColor			= colorOutline;
					AddPrimitive(sketch);
				}

				// Spot radius is 3 percent of the larger box side, e.g. 4 for a box of 100 by 60
				// gives 3.
				double		cx			= 0.03 * Util.Max(bbox.Width, bbox.Height);

				foreach (Vector2 pos in hotSpots)
				{
					Circle2	circ	= new Circle2(pos, cx);
					SketchPolygon	sketch = new SketchPolygon(this, circ.Discretize(16));
					sketch.Filling.FillStyle			= FillStyle.Solid;
					// The selected spot is found by near-equal position, so a matching corner spot
					// also shows as selected.
					sketch.Filling.FillColor			= pos.NearEqual(hotSpot) ? colorSpotSel : colorSpot;
					sketch.LineProps.LineStyle			= LineStyle.Empty;
					// The position is passed as the item tag, which OnItemClicked reads back.
					AddPrimitive(sketch, pos);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Redraw", ex);
			}
		}

		/// <summary>
		/// Sets up the layout of the control.
		/// </summary>
		//---------------------------------------------------------------------------
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScroll			= true;
			this.AutoScrollMinSize	= new System.Drawing.Size(200, 240);
			this.Size				= new System.Drawing.Size(200, 240);
			this.ResumeLayout(false);
		}
	}
}
