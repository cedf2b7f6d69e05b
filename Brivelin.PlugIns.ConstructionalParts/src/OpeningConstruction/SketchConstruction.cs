/*
 * Draws a 2D sketch of an opening construction: the outer frame, the casements and their frames,
 * the infills with bar arrangements, the casement type symbols, and dimension lines for the
 * construction's parameters. Assigning ConstructionProps triggers Redraw, which clears the sketch
 * and computes the geometry if needed, using the width and height held in the properties. It then
 * fits the world area to the box from ComputeBoundingBox and adds one primitive per polygon or
 * line. When the parent is a ConstructionControl, element, infill and parameter primitives are
 * added with that control's AElement, AInfill or AParams and an index. Clicking the casement combo
 * enables a context menu whose single item calls the parent's EditBars with the selected casement
 * index.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyUtil;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath.Arrangements;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Sketch component to show the construction details of an opening
	/// </summary>
	public class SketchConstruction : SketchDynamic
	{
		#region Fields (8)

		/// <summary>
		/// Holds the construction and its target width and height; when it is null, or has no
		/// construction, Redraw stops right after clearing.
		/// </summary>
		private OpeningConstructionProperties constructionProps;
		/// <summary>
		/// Built once in the constructor, and assigned to ContextMenu only while the last clicked
		/// item is the casement combo.
		/// </summary>
		private ContextMenu casementContextMenu;
		/// <summary>
		/// The colors are read only by Redraw. Changing one has no visible effect until Redraw runs
		/// again, and in this class that happens only when ConstructionProps is assigned.
		/// </summary>
		private Color colorBar = Color.Brown;
		private Color colorFrame = Color.DimGray;
		private Color colorCasement = Color.LightSteelBlue;
		private Color colorFilling = Color.PowderBlue;
		private Color colorOutline = Color.Black;
		/// <summary>
		/// Holds the index chosen in the casement combo at the last click, or -1 when the last
		/// clicked item was anything else; OnEditBarsClicked ignores the menu on -1.
		/// </summary>
		private int selectedCasementIndex = -1;

		#endregion Fields 


		#region Constructors (1)

		/// <summary>
		/// Creates a SketchConstruction
		/// </summary>
		public SketchConstruction()
		{
			// Sizes are set before the menu is built; the menu stays detached until OnItemClicked
			// attaches it.
			InitializeSketch();
			casementContextMenu = new ContextMenu();
			casementContextMenu.MenuItems.Add(ResourceHelper.GetString("strEditBars"), OnEditBarsClicked);
		}

		#endregion Constructors 


		#region Properties (6)

		/// <summary>
		/// The component gets his properties from an OpeningConstructionProperties object
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public OpeningConstructionProperties ConstructionProps
		{
			get { return constructionProps; }
			set
			{
				constructionProps = value;
				// Assigning null, or props without a construction, stores the value but does not
				// redraw.
				if (constructionProps != null && constructionProps.Construction != null)
				{
					Redraw();
				}
			}
		}

		#region Category Sketch (5)

		/// <summary>
		/// Color for the bar sketches
		/// </summary>
		[Browsable(true)]
		[Category("Sketch")]
		[DefaultValue(typeof(Color), "Brown")]
		public Color ColorBar
		{
			get { return colorBar; }
			set { colorBar = value; }
		}

		/// <summary>
		/// Color for the frame sketches
		/// </summary>
		[Browsable(true)]
		[Category("Sketch")]
		[DefaultValue(typeof(Color), "DimGray")]
		public Color ColorFrame
		{
			get { return colorFrame; }
			set { colorFrame = value; }
		}

		/// <summary>
		/// Color for the casement sketches
		/// </summary>
		[Browsable(true)]
		[Category("Sketch")]
		[DefaultValue(typeof(Color), "LightSteelBlue")]
		public Color ColorCasement
		{
			get { return colorCasement; }
			set { colorCasement = value; }
		}

		/// <summary>
		/// Color for the infill sketches
		/// </summary>
		[Browsable(true)]
		[DefaultValue(typeof(Color), "PowderBlue")]
		[Category("Sketch")]
		public Color ColorFilling
		{
			get { return colorFilling; }
			set { colorFilling = value; }
		}

		/// <summary>
		/// Color for the outline sketches
		/// </summary>
		[Browsable(true)]
		[DefaultValue(typeof(Color), "Black")]
		[Category("Sketch")]
		public Color ColorOutline
		{
			get { return colorOutline; }
			set { colorOutline = value; }
		}
		#endregion

		#endregion Properties 


		#region Methods (5)

		// Protected Methods (1) 

		protected override void OnItemClicked(SketchItem item)
		{
			base.OnItemClicked(item);
			// Only an item whose control is named cboCasement enables the menu. Any other click
			// removes the menu and resets the index to -1, so the menu cannot act on a stale
			// selection.
			if (item.Control != null &&
				item.Control.Name == "cboCasement")
			{
				// show the context menu, because the casement combo was clicked
				ContextMenu = casementContextMenu;
				selectedCasementIndex = item.ControlSelectedIndex;
			}
			else
			{
				ContextMenu = null;
				selectedCasementIndex = -1;
			}
		}


		// Private Methods (4) 

		private void OnEditBarsClicked(object sender, EventArgs eventArgs)
		{
			// -1 means the last click was not on the casement combo.
			if (selectedCasementIndex < 0)
			{
				// not our combobox
				return;
			}
			// EditBars lives on the hosting ConstructionControl; with any other parent the click
			// does nothing.
			var frame = Parent as ConstructionControl;
			if (frame == null)
			{
				return;
			}
			frame.EditBars(selectedCasementIndex);
		}

		private void InitializeSketch()
		{
			// Layout is suspended while the scroll minimum, control size and virtual size are all
			// set to 200 x 240, then resumed without forcing an immediate layout pass.
			SuspendLayout();

			AutoScroll = true;
			AutoScrollMinSize = new Size(200, 240);
			Size = new Size(200, 240);
			VirtualSize = new Size(200, 240);

			ResumeLayout(false);
		}

		private void Redraw()
		{
			Clear(true);
			if (constructionProps == null ||
				constructionProps.Construction == null)
			{
				return;
			}
			// Geometry is computed only when needed. Width and Height are copied from the
			// properties before ComputeGeometry, so the geometry is computed for the size held
			// there.
			if (!constructionProps.Construction.IsComputed)
			{
				constructionProps.Construction.Width = constructionProps.Width;
				constructionProps.Construction.Height = constructionProps.Height;
				constructionProps.Construction.ComputeGeometry();
			}
			var control = Parent as ConstructionControl;
			try
			{
				// The world area is the bounding box enlarged by 10 percent and centred on it,
				// leaving a 5 percent margin on each side; for example, a box from (0,0) to
				// (1000,1200) gives a 1100 x 1320 world with its origin at (500,600).
				BBox2 bbox2 = ComputeBoundingBox();
				WorldWidth = bbox2.Width * 1.1;
				WorldHeight = bbox2.Height * 1.1;
				WorldOrigin = new Vector2(bbox2.min.x + 0.5 * bbox2.Width, bbox2.min.y + 0.5 * bbox2.Height);

				// Frame outlines are filled in the frame color. The frame elements are added with
				// the control's AElement and GetElementIndex when the sketch is hosted in a
				// ConstructionControl.
				Poly3List solidOutlines = constructionProps.Construction.Frame.CreateSolidOutlines(PlaneType.zPlane0);
				if (solidOutlines != null)
				{
					foreach (Poly3 outline in solidOutlines)
					{
						SketchPolygon borderPoly = new SketchPolygon(this, outline);
						borderPoly.Filling.FillStyle = FillStyle.SolidFilling;
						borderPoly.Filling.FillColor = colorFrame;
						borderPoly.LineProps.LineColor = colorOutline;
						AddPrimitive(borderPoly);
						foreach (ElementBase frameElement in constructionProps.Construction.Frame.Elements)
						{
							SketchPolygon elementPoly = new SketchPolygon(this, frameElement.CreateOutlinePoly2(0));
							elementPoly.Filling.FillStyle = FillStyle.SolidFilling;
							elementPoly.Filling.FillColor = colorFrame;
							elementPoly.LineProps.LineColor = colorOutline;
							if (control != null)
								AddPrimitive(elementPoly, control.AElement, control.GetElementIndex(frameElement));
							else
								AddPrimitive(elementPoly);
						}
					}
				}

				// Null casements are skipped but keep their index, so i stays aligned with the
				// Casements list and with the index passed alongside AInfill.
				for (int i = 0; i < constructionProps.Construction.Casements.Count; i++)
				{
					Casement cas = constructionProps.Construction.Casements[i];
					if (cas == null)
					{
						continue;
					}
					// A casement's own frame outline is drawn only when CreateFrame is set; its
					// elements are drawn either way.
					if (cas.CreateFrame)
					{
						Poly3List solidOutlines2 = cas.CreateSolidOutlines(PlaneType.zPlane0);
						if (solidOutlines2 != null)
						{
							foreach (Poly3 outline in solidOutlines2)
							{
								SketchPolygon borderPoly = new SketchPolygon(this, outline);
								borderPoly.Filling.FillStyle = FillStyle.SolidFilling;
								borderPoly.Filling.FillColor = colorCasement;
								borderPoly.LineProps.LineColor = colorOutline;
								AddPrimitive(borderPoly);
							}
						}
					}
					foreach (ElementBase casementElement in cas.Elements)
					{
						SketchPolygon elementPoly = new SketchPolygon(this, casementElement.CreateOutlinePoly2(0));
						elementPoly.Filling.FillStyle = FillStyle.SolidFilling;
						elementPoly.Filling.FillColor = colorCasement;
						elementPoly.LineProps.LineColor = colorOutline;
						if (control != null)
							AddPrimitive(elementPoly, control.AElement, control.GetElementIndex(casementElement));
						else
							AddPrimitive(elementPoly);
					}
					if (cas.Filling != null)
					{
						// The infill is shaded diagonally from the control's BackColor to
						// colorFilling.
						SketchPolygon infillPoly = new SketchPolygon(this, cas.Filling.Shape.Contour);
						infillPoly.Filling.FillStyle = FillStyle.HorizontalGradient;
						infillPoly.Filling.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
						infillPoly.Filling.FillColor = BackColor;
						infillPoly.Filling.BackColor = colorFilling;
						infillPoly.LineProps.LineColor = colorOutline;
						if (control != null)
							AddPrimitive(infillPoly, control.AInfill, i);
						else
							AddPrimitive(infillPoly);
						// Bars are drawn only once their arrangement has been computed: first the
						// contours, filled with no outline, then the bar edges as separate lines.
						if (cas.Filling.BarArrangement != null && cas.Filling.BarArrangement.IsComputed)
						{
							foreach (Poly2 barContour in cas.Filling.BarArrangement.BarContours)
							{
								SketchPolygon barPoly = new SketchPolygon(this, barContour);
								barPoly.Filling.FillStyle = FillStyle.SolidFilling;
								barPoly.Filling.FillColor = colorBar;
								barPoly.LineProps.LineStyle = LineStyle.NoLine;
								AddPrimitive(barPoly);
							}
							foreach (Line2 barEdge in cas.Filling.BarArrangement.BarEdges)
							{
								SketchLine barLine = new SketchLine(this, barEdge);
								AddPrimitive(barLine);
							}
						}
					}
					// The casement's type symbol is drawn as plain lines; a null or empty list
					// adds nothing.
					Line2List symbol = cas.CreateTypeSymbol();
					if (symbol != null &&
						symbol.Count > 0)
					{
						foreach (Line2 symbolLine in symbol)
						{
							SketchLine symbolLine2 = new SketchLine(this, symbolLine);
							AddPrimitive(symbolLine2);
						}
					}
				}

				// Null parameters are skipped but j still advances, so the index passed with
				// AParams matches the position in Parameters.
				for (int j = 0; j < constructionProps.Construction.Parameters.Count; j++)
				{
					Parameter par = constructionProps.Construction.Parameters[j];
					if (par != null)
					{
						SketchMeasureLength parLength = new SketchMeasureLength(this, par.CreateBaseLine(), par.Distance);
						if (control != null)
							AddPrimitive(parLength, control.AParams, j);
						else
							AddPrimitive(parLength);
					}
				}
			}
			catch (Exception exception)
			{
				// Any exception while building primitives is logged and ends the redraw there
				// without being rethrown.
				Logging.Log(this, "Redraw", exception, LoggingType.Error);
			}
		}

		/// <summary>
		/// Starts from the frame shape's bounding box and widens it by each parameter's box, so
		/// dimension lines lying outside the frame still fall inside the world area. Repeats
		/// Redraw's on-demand geometry step before reading Frame.Shape.
		/// </summary>
		private BBox2 ComputeBoundingBox()
		{
			if (constructionProps == null ||
				constructionProps.Construction == null)
			{
				// Without a construction, a default-constructed box is returned.
				return new BBox2();
			}
			if (!constructionProps.Construction.IsComputed)
			{
				constructionProps.Construction.Width = constructionProps.Width;
				constructionProps.Construction.Height = constructionProps.Height;
				constructionProps.Construction.ComputeGeometry();
			}
			// Construction sketch bounding box
			BBox2 bbox2 = constructionProps.Construction.Frame.Shape.GetBBox();
			foreach (Parameter par in constructionProps.Construction.Parameters)
			{
				bbox2.AddBounds(par.GetBBox());
			}
			return bbox2;
		}

		#endregion Methods 
	}
}
