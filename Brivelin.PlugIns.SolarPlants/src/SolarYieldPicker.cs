/*
 * An interactive map control: the user pans by left-dragging, zooms with the wheel, gets tooltips
 * for the tool icons and map regions, and double-clicks a coloured region to raise
 * SolarYieldPicked. The region under the cursor is found by reading the on-screen pixel colour at
 * that point and matching it, within a per-channel tolerance, against a colour-to-yield table
 * loaded from configuration for the locale. viewRect is the part of the source image that is
 * stretched over the whole client area, and both zoom and pan work by changing it. Setting Locale
 * loads the image and the table, so nothing is drawn until it has been set.
 */
using System.ComponentModel;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brivelin.PlugIns.SolarPlants
{
	internal class SolarYieldPicker : Control
	{
		public delegate void SolarYieldPickedEventHandler(object sender, SolarYieldEventArgs eventArgs);
		/// <summary>
		/// Gap in pixels between the control's edge and the icons, and between icons stacked down
		/// the left side.
		/// </summary>
		private const int IconMargin = 4;

		/// <summary>
		/// Change in zoomFactor per wheel event; a larger factor means a larger viewRect, so more
		/// of the map is shown at a smaller scale.
		/// </summary>
		private const float ZoomStep = 0.1f;

		private const float MinZoomFactor = 0.1f;

		private string locale = "DE";

		private Image mapImage;

		/// <summary>
		/// Source rectangle in image pixels; it can start at negative coordinates or extend past
		/// the image when the map is smaller than the view on an axis.
		/// </summary>
		private Rectangle viewRect;

		private readonly ToolTip toolTip;

		private string currentToolTipText;

		/// <summary>
		/// Starts off the control at (-1,-1) and is the only position a double-click has to work
		/// with.
		/// </summary>
		private Point lastMousePosition = new Point(-1, -1);

		private readonly Image selectImage;

		private readonly Image panImage;

		private readonly Image zoomImage;

		private readonly Rectangle selectRect;

		private readonly Rectangle panRect;

		private readonly Rectangle zoomRect;

		/// <summary>
		/// The view is a square whose side is zoomFactor times the image height, because its width
		/// is divided by the aspect ratio set in InitZoom.
		/// </summary>
		private float zoomFactor = 1f;

		private float maxZoomFactor = 3f;

		private float aspectRatio = 1f;

		/// <summary>
		/// A colour listed twice in configuration makes Add throw; LoadColorYields logs the error
		/// and keeps the entries added so far.
		/// </summary>
		private readonly Dictionary<Color, SolarYield> colorYields = new Dictionary<Color, SolarYield>();

		private bool isPanning;

		/// <summary>
		/// Drag anchor in image coordinates: the mouse-down point plus the view offset at that
		/// moment.
		/// </summary>
		private Point panStart;

		private bool disposed;

		[Description("Occurs when the user double-clicks at a valid position on the map.")]
		public event SolarYieldPickedEventHandler SolarYieldPicked;

		public SolarYieldPicker()
		{
			// Double buffering with all painting in WM_PAINT keeps the many Refresh calls made
			// during panning from flickering.
			SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value: true);
			toolTip = new ToolTip();
			toolTip.InitialDelay = 0;
			toolTip.ShowAlways = true;
			// Only a starting value; every map load replaces it through InitZoom.
			viewRect = ClientRectangle;
			selectImage = Brivelin.PlugIns.SolarPlants.Resources.Images.imgSelect;
			panImage = Brivelin.PlugIns.SolarPlants.Resources.Images.imgPan;
			zoomImage = Brivelin.PlugIns.SolarPlants.Resources.Images.imgZoom;
			// Icons stack down the left edge in the order select, pan, zoom; a missing image keeps
			// an empty rectangle and takes no space.
			int iconTop = IconMargin;
			if (selectImage != null)
			{
				selectRect = new Rectangle(IconMargin, iconTop, selectImage.Width, selectImage.Height);
				iconTop += selectImage.Height + IconMargin;
			}
			if (panImage != null)
			{
				panRect = new Rectangle(IconMargin, iconTop, panImage.Width, panImage.Height);
				iconTop += panImage.Height + IconMargin;
			}
			if (zoomImage != null)
			{
				zoomRect = new Rectangle(IconMargin, iconTop, zoomImage.Width, zoomImage.Height);
			}
			DoubleClick += OnMapDoubleClick;
			MouseDown += OnMapMouseDown;
			MouseMove += OnMapMouseMove;
			MouseUp += OnMapMouseUp;
			MouseWheel += OnMapMouseWheel;
			Resize += OnMapResize;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (mapImage != null)
			{
				e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
				// Stretches the viewRect part of the image over the full client area; for an
				// 800x400 map at maximum zoom the view is 800x800, so bands above and below the
				// map show no image.
				e.Graphics.DrawImage(mapImage, ClientRectangle, viewRect, GraphicsUnit.Pixel);
				e.Graphics.DrawImage(selectImage, selectRect);
				e.Graphics.DrawImage(panImage, panRect);
				e.Graphics.DrawImage(zoomImage, zoomRect);
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
			}
			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!disposed)
				{
					if (disposing)
					{
						selectImage?.Dispose();
						panImage?.Dispose();
						zoomImage?.Dispose();
					}
					// The disposed flag makes sure the handlers are detached only once, even if
					// Dispose is called again.
					DoubleClick -= OnMapDoubleClick;
					MouseDown -= OnMapMouseDown;
					MouseMove -= OnMapMouseMove;
					MouseUp -= OnMapMouseUp;
					MouseWheel -= OnMapMouseWheel;
					Resize -= OnMapResize;
				}
				disposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		public void ClosingControl()
		{
			if (toolTip.Active)
			{
				toolTip.Hide(this);
			}
		}

		public string Locale
		{
			get
			{
				return locale;
			}
			set
			{
				// A null map forces a reload even for the same locale, which is how the first
				// assignment of the default "DE" locale loads anything at all.
				if (!locale.Equals(value) || mapImage == null)
				{
					locale = value;
					if (mapImage != null)
					{
						mapImage.Dispose();
					}
					mapImage = SolarResources.ReadMap(locale);
					// The table is reloaded for the new locale and the zoom is reset to the widest
					// view; InitZoom does nothing when ReadMap returned null.
					LoadColorYields();
					InitZoom();
				}
			}
		}

		private void OnMapDoubleClick(object sender, EventArgs e)
		{
			// DoubleClick carries no coordinates, so the last position recorded by MouseMove is
			// used.
			Brivelin.PlugIns.SolarPlants.SolarYield solarYield = GetSolarYieldAt(lastMousePosition.X, lastMousePosition.Y);
			if (Brivelin.CyMath.Util.NearZero(solarYield.Mid()))
			{
				// A double-click off any known region zooms back out to the widest view instead of
				// picking.
				zoomFactor = maxZoomFactor;
				OnMapResize(this, EventArgs.Empty);
			}
			else
			{
				RaiseSolarYieldPicked(new SolarYieldEventArgs(solarYield));
			}
		}

		private void OnMapMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				isPanning = true;
				// Example: view at (100,50) and a press at (10,10) gives an anchor of (110,60);
				// dragging to (30,10) then sets the view X to 80, so the map follows the cursor.
				panStart = new Point(e.Location.X + viewRect.Location.X, e.Location.Y + viewRect.Location.Y);
				Cursor = Cursors.SizeAll;
			}
		}

		private void OnMapMouseMove(object sender, MouseEventArgs e)
		{
			// Mouse tracking does nothing unless the map is a Bitmap.
			if (!(mapImage is Bitmap))
			{
				return;
			}
			int left;
			int top;
			if (isPanning)
			{
				if (toolTip.Active)
				{
					toolTip.Hide(this);
				}
				int x;
				// An axis follows the drag only when the image covers the view on that axis;
				// otherwise that offset stays as it is.
				if (mapImage.Width >= viewRect.Width)
				{
					Point point = panStart;
					x = point.X;
					point = e.Location;
					x -= point.X;
				}
				else
				{
					Point point = viewRect.Location;
					x = point.X;
				}
				left = x;
				int y;
				if (mapImage.Height >= viewRect.Height)
				{
					Point point = panStart;
					y = point.Y;
					point = e.Location;
					y -= point.Y;
				}
				else
				{
					Point point = viewRect.Location;
					y = point.Y;
				}
				top = y;
				Point viewLocation = viewRect.Location;
				// No redraw when the drag leaves the offset unchanged.
				if (left == viewLocation.X)
				{
					viewLocation = viewRect.Location;
					if (top == viewLocation.Y)
					{
						return;
					}
				}
				viewRect.Location = new Point(left, top);
				viewLocation = viewRect.Location;
				// The offset is clamped into the image. Where the image is smaller than the view
				// the later checks centre it instead: a 400-high image in an 800-high view gets Y
				// = (400-800)/2 = -200.
				if (viewLocation.X < 0)
				{
					viewRect.Location = new Point(0, viewRect.Location.Y);
				}
				viewLocation = viewRect.Location;
				if (viewLocation.Y < 0)
				{
					viewRect.Location = new Point(viewRect.Location.X, 0);
				}
				viewLocation = viewRect.Location;
				if (viewLocation.X > mapImage.Width - viewRect.Width)
				{
					if (mapImage.Width < viewRect.Width)
					{
						viewRect.Location = new Point((mapImage.Width - viewRect.Width) / 2, viewRect.Location.Y);
					}
					else
					{
						viewRect.Location = new Point(mapImage.Width - viewRect.Width, viewRect.Location.Y);
					}
				}
				viewLocation = viewRect.Location;
				if (viewLocation.Y > mapImage.Height - viewRect.Height)
				{
					if (mapImage.Height < viewRect.Height)
					{
						viewRect.Location = new Point(viewRect.Location.X, (mapImage.Height - viewRect.Height) / 2);
					}
					else
					{
						viewRect.Location = new Point(viewRect.Location.X, mapImage.Height - viewRect.Height);
					}
				}
				Refresh();
			}
			else
			{
				// Hover work runs only when the cursor has actually moved.
				if (e.Location == lastMousePosition)
				{
					return;
				}
				lastMousePosition = e.Location;
				string text = null;
				// Icon tooltips win over the map region beneath the icons.
				if (selectRect.Contains(e.Location))
				{
					text = Brivelin.PlugIns.SolarPlants.Resources.Strings.msgTipSelect;
				}
				else if (panRect.Contains(e.Location))
				{
					text = Brivelin.PlugIns.SolarPlants.Resources.Strings.msgTipPan;
				}
				else if (zoomRect.Contains(e.Location))
				{
					text = Brivelin.PlugIns.SolarPlants.Resources.Strings.msgTipZoom;
				}
				else
				{
					Brivelin.PlugIns.SolarPlants.SolarYield solarYield = GetSolarYieldAt(e.X, e.Y);
					if (!Brivelin.CyMath.Util.NearZero(solarYield.Mid()))
					{
						text = solarYield.ToolTipText();
					}
				}
				// The tooltip changes only when its text changes: empty old and new text does
				// nothing, equal text keeps the current tip, and empty new text hides it.
				if (!string.IsNullOrEmpty(currentToolTipText) || !string.IsNullOrEmpty(text))
				{
					if (!string.IsNullOrEmpty(currentToolTipText) && !string.IsNullOrEmpty(text) && currentToolTipText.Equals(text))
					{
						return;
					}
					currentToolTipText = text;
					if (string.IsNullOrEmpty(text))
					{
						toolTip.Hide(this);
					}
					else
					{
						// Offset so that the tip does not sit under the cursor.
						toolTip.Show(text, this, e.X + 16, e.Y + 4);
					}
				}
			}
		}

		private void OnMapMouseUp(object sender, MouseEventArgs e)
		{
			isPanning = false;
			Cursor = Cursors.Default;
		}

		private void OnMapMouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta != 0)
			{
				// Scrolling down raises the factor, up to maxZoomFactor, and shows more map.
				// Scrolling up lowers it to no less than 0.1. Each event moves it by one step
				// whatever the delta, so two down events take 1.0 to 1.2.
				if (e.Delta < 0)
				{
					zoomFactor = Brivelin.CyMath.Util.Min(zoomFactor + ZoomStep, maxZoomFactor);
				}
				if (e.Delta > 0)
				{
					zoomFactor = Brivelin.CyMath.Util.Max(zoomFactor - ZoomStep, MinZoomFactor);
				}
				// Rebuilding the view centres it on the image centre, which drops any pan offset.
				OnMapResize(null, EventArgs.Empty);
			}
		}

		private void OnMapResize(object sender, EventArgs e)
		{
			if (mapImage != null)
			{
				// Example: an 800x400 image has an aspect of 2; at zoom 2 the width is 2*800/2 =
				// 800 and the height is 2*400 = 800.
				float viewWidth = zoomFactor * (float)mapImage.Width / aspectRatio;
				float viewHeight = zoomFactor * (float)mapImage.Height;
				// The offset is half the difference between image and view size, so the view is
				// centred: (0,-200) for the example above.
				viewRect = new Rectangle((int)(0.5f * ((float)mapImage.Width - viewWidth)), (int)(0.5f * ((float)mapImage.Height - viewHeight)), (int)viewWidth, (int)viewHeight);
				Refresh();
			}
		}

		private void InitZoom()
		{
			if (mapImage != null)
			{
				// maxZoomFactor is the width/height ratio for wide images and 1 otherwise, so the
				// widest view always shows the whole image width and height.
				aspectRatio = (float)mapImage.Width / (float)mapImage.Height;
				maxZoomFactor = Math.Max(aspectRatio, 1f);
				zoomFactor = maxZoomFactor;
				OnMapResize(this, EventArgs.Empty);
			}
		}

		private SolarYield GetSolarYieldAt(int x, int y)
		{
			// Reads the colour actually shown on screen, so the match depends on the scaled and
			// interpolated drawing and on anything painted over it, such as the icons.
			Color pixelColor = GetPixelColor(x, y);
			if (pixelColor == Color.Empty)
			{
				return SolarYield.Empty;
			}
			// The first entry within tolerance wins, so overlapping colours are resolved by the
			// dictionary's enumeration order.
			foreach (KeyValuePair<Color, SolarYield> item in colorYields)
			{
				if (ColorsMatch(pixelColor, item.Key))
				{
					return item.Value;
				}
			}
			return SolarYield.Empty;
		}

		private Color GetPixelColor(int x, int y)
		{
			Color result = Color.Empty;
			try
			{
				IntPtr handle = Handle;
				// Uses this window's device context, so x and y are client coordinates; it is
				// released right after the single pixel read.
				IntPtr dC = User32Api.GetDC(handle);
				result = ColorTranslator.FromWin32(Gdi32Api.GetPixel(dC, x, y));
				User32Api.ReleaseDC(handle, dC);
			}
			catch (Exception ex)
			{
				// A failed read is logged and gives Color.Empty, which GetSolarYieldAt treats as
				// no region.
				Logging.Log(this, ex);
			}
			return result;
		}

		private void RaiseSolarYieldPicked(SolarYieldEventArgs e)
		{
			if (this.SolarYieldPicked != null)
			{
				this.SolarYieldPicked(this, e);
			}
		}

		private static bool ColorsMatch(Color first, Color second)
		{
			// Colours match when red, green and blue each differ by less than 12, and alpha is
			// ignored. (200,100,50) matches (210,95,61), but a red value of 212 would not.
			if (ComponentsMatch(first.R, second.R) && ComponentsMatch(first.G, second.G))
			{
				return ComponentsMatch(first.B, second.B);
			}
			return false;
		}

		private static bool ComponentsMatch(int first, int second)
		{
			return Math.Abs(first - second) < 12;
		}

		private void LoadColorYields()
		{
			try
			{
				if (GlobalConfig.SolarConfig == null)
				{
					// Without a solar configuration the current table is kept, because this return
					// comes before Clear.
					return;
				}
				colorYields.Clear();
				CyConfigCategory localeCategory = GlobalConfig.SolarConfig.Categories[locale];
				if (localeCategory == null)
				{
					Logging.Log(null, string.Format("No category found in 'solarConfig' for locale '{0}'", locale));
					return;
				}
				CyConfigCategory mapValues = localeCategory.Categories["MapValues"];
				if (mapValues == null || mapValues.Categories.Count == 0)
				{
					Logging.Log(null, string.Format("No map values found in 'solarConfig' for locale '{0}'", locale));
					return;
				}
				foreach (CyConfigCategory category in mapValues.Categories)
				{
					// Missing keys give Color.Empty and a range of 0 to 0; the values are stored
					// as float.
					Color color = category.GetValue("Color", Color.Empty);
					double minYield = category.GetValue("Min", 0.0);
					double maxYield = category.GetValue("Max", 0.0);
					colorYields.Add(color, new SolarYield((float)minYield, (float)maxYield));
				}
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex);
			}
		}
	}
}
