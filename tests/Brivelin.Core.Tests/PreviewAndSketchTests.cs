/*
 * Exercises the preview controls that open a properties dialog when clicked, and the sketch
 * controls that lay out primitives in a hosted window. Small subclasses expose protected members
 * so tests can act as the user: OnClick for the previews, the text field of SketchMeasureLength,
 * and OnMouseClick for SketchProfile. Each test hosts the control at a fixed size and either works
 * a dialog or adds primitives. It then paints the control to a bitmap and checks pixel colours,
 * the sizes of the selection polygons, or the events that were raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Xunit;

namespace Brivelin.Core.Tests
{
	/// <summary>
	/// Part 021: property previews and sketches.
	/// </summary>
	public class PreviewAndSketchTests : DataFolderTest
	{
		private class LinePreview : LinePropertiesPreview
		{
			/// <summary>
			/// Raises the click as the user would, which opens the line properties dialog.
			/// </summary>
			public void UserClick() { OnClick(EventArgs.Empty); }
		}

		private class FillPreview : SimpleFillPropertiesPreview
		{
			public void UserClick() { OnClick(EventArgs.Empty); }
		}

		private class Measure : SketchMeasureLength
		{
			public Measure(ISketchDynamic parent, Line2 line, int distance) : base(parent, line, distance) { }

			/// <summary>
			/// Exposes the dimension text the measure built from its line and the sketch's unit
			/// settings.
			/// </summary>
			public string Text { get { return text; } }
		}

		private class Profile : SketchProfile
		{
			public void UserClick(Point point) { OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0)); }
		}

		/// <summary>
		/// Scans one pixel row from left to right and reports whether any pixel has exactly the
		/// given colour, compared as ARGB.
		/// </summary>
		private static bool RowHasColor(Bitmap bitmap, int y, Color color)
		{
			for (int x = 0; x < bitmap.Width; x++)
			{
				if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
				{
					return true;
				}
			}
			return false;
		}

		[Fact]
		public void LinePreviewClickEditsTheLineAndShowsIt()
		{
			LinePreview preview = new LinePreview();
			preview.LineProperties = new LineProperties();
			int changes = 0;
			// Counts PropertiesChanged events; exactly one is expected once the dialog is
			// confirmed.
			preview.PropertiesChanged += delegate { changes++; };
			using (Ui.Host(preview, 120, 30))
			{
				Ui.Script(preview.UserClick, () =>
				{
					LinePropertiesDialog dialog = Ui.Open<LinePropertiesDialog>();
					if (dialog == null) return false;
					// The dialog's controls are set directly, and the colour is taken from the
					// colour button's BackColor.
					Ui.Find<NumericUpDown>(dialog, "numWidth").Value = 0.7M;
					Ui.Find<UserPenStyleComboBox>(dialog, "cmbPenStyle").SelectedItem = PenStyle.Dash;
					Ui.Find<Button>(dialog, "btnColor").BackColor = Color.Red;
					Ui.Click(dialog, "btnOK");
					return true;
				});
				Assert.Equal(1, changes);
				Assert.Equal(0.7f, preview.LineProperties.Width);
				Assert.Equal(PenStyle.Dash, preview.LineProperties.PenStyle);
				using (Bitmap shown = Ui.Paint(preview))
				{
					// Row 15 is the middle of the 30-pixel-high preview, where the red line is
					// expected.
					Assert.True(RowHasColor(shown, 15, Color.Red));
				}
			}
		}

		[Fact]
		public void FillPreviewClickEditsTheFillAndShowsIt()
		{
			FillPreview preview = new FillPreview();
			preview.FillProperties = new FillProperties(FillStyle.Solid, Color.White);
			using (Ui.Host(preview, 60, 30))
			{
				Ui.Script(preview.UserClick, () =>
				{
					FillPropertiesDialog dialog = Ui.Open<FillPropertiesDialog>();
					if (dialog == null) return false;
					Ui.Find<Button>(dialog, "btnFillColor").BackColor = Color.Blue;
					Ui.Click(dialog, "btnOK");
					return true;
				});
				Assert.Equal(Color.Blue.ToArgb(), preview.FillProperties.FillColor.ToArgb());
				using (Bitmap shown = Ui.Paint(preview))
				{
					// Pixel 30, 15 is the centre of the 60 by 30 preview, inside the blue fill.
					Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(30, 15).ToArgb());
				}
			}
		}

		[Fact]
		public void SketchDrawsPolygonAndDimensionLineWithItsText()
		{
			SketchDynamic sketch = new SketchDynamic();
			// UnitFactor scales world units to the shown unit: the 2-unit line reads 2 * 1000 =
			// 2000 mm, with no decimal places.
			sketch.UnitFactor = 1000;
			sketch.UnitName = "mm";
			sketch.DecimalPlaces = 0;
			using (Ui.Host(sketch, 200, 100))
			{
				SketchPolygon polygon = new SketchPolygon(sketch, new Rect2(0, 0, 2, 1).CreatePolygon());
				polygon.Filling.FillStyle = FillStyle.Solid;
				polygon.Filling.FillColor = Color.Green;
				sketch.AddPrimitive(polygon);
				// Distance 10 offsets the dimension line from the measured bottom edge of the
				// polygon.
				Measure measure = new Measure(sketch, new Line2(0, 0, 2, 0), 10);
				sketch.AddPrimitive(measure);
				using (Bitmap shown = Ui.Paint(sketch))
				{
					// The sketch centre, 100, 50, lies inside the green polygon.
					Assert.Equal(Color.Green.ToArgb(), shown.GetPixel(100, 50).ToArgb());
				}
				Assert.Equal("2000 mm", measure.Text);
				// The polygon fills the sketch: 2 x 1 world units in 200 x 100 pixels.
				Assert.Equal(2.0, polygon.GetBox().Width);
				BBox2 selected = polygon.SelectPoly.GetBBox();
				// Selection polygons are in pixels: 2 by 1 units at 100 pixels per unit give 200
				// by 100.
				Assert.Equal(200, selected.Width, 0);
				Assert.Equal(100, selected.Height, 0);
				// The dimension line's selection area is at least as wide as the 200-pixel edge it
				// measures.
				Assert.True(measure.SelectPoly.GetBBox().Width >= 200);
			}
		}

		[Fact]
		public void CopiedDimensionLineStaysOnTheLeft()
		{
			SketchDynamic sketch = new SketchDynamic();
			using (Ui.Host(sketch, 200, 100))
			{
				sketch.AddPrimitive(new SketchPolygon(sketch, new Rect2(0, 0, 2, 1).CreatePolygon()));
				// A negative distance puts the dimension line on the left of the measured line.
				Measure measure = new Measure(sketch, new Line2(0, 0, 2, 0), -10);
				SketchMeasureLength copy = (SketchMeasureLength)measure.Clone();
				// Clone keeps the side: the copy's Direction is Left because the distance was
				// negative.
				Assert.Equal(MoveDirection.Left, copy.Direction);
			}
		}

		[Fact]
		public void ClickOnAProfileHotSpotRaisesHotSpotClicked()
		{
			Profile profile = new Profile();
			int clicks = 0;
			profile.HotSpotClicked += delegate { clicks++; };
			using (Ui.Host(profile, 200, 240))
			{
				// A 100 by 60 rectangle, whose centre 50, 30 is a hot spot.
				profile.Profile = new Profile2(Poly2.CreateShapeRectangular(100, 60));
				// The profile is painted once before the clicks; the hot spot's centre then lies
				// at the centre of the 200 by 240 control, 100, 120.
				Ui.Paint(profile).Dispose();
				// The centre of the box is a hot spot, drawn at the centre of the sketch.
				profile.UserClick(new Point(100, 120));
				Assert.Equal(1, clicks);
				// HotSpot holds the clicked spot in profile coordinates, not its pixel position.
				Assert.True(profile.HotSpot.NearEqual(new Vector2(50, 30)));
				// A click beside the profile hits no hot spot.
				profile.UserClick(new Point(2, 2));
				// The count stays at 1, so a click that misses raises nothing.
				Assert.Equal(1, clicks);
			}
		}
	}
}
