// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// How an area is filled: style, colours, hatch pattern or image.
	/// </summary>
	[Serializable]
	public class FillProperties : CyDialogData, ICyDialogDefaultsProvider
	{
		private FillStyle fillStyle = FillStyle.Solid;
		private Color fillColor = Color.White;
		private Color backColor = Color.White;
		private HatchStyle hatchStyle = HatchStyle.BackwardDiagonal;
		private Image image;

		public FillProperties()
		{
		}

		public FillProperties(FillStyle fillStyle, Color fillColor)
		{
			this.fillStyle = fillStyle;
			this.fillColor = fillColor;
		}

		public FillProperties(FillProperties source) : base(source)
		{
			source.CopyValuesTo(this);
		}

		protected FillProperties(SerializationInfo info, StreamingContext context)
		{
			fillStyle = (FillStyle)info.GetValue("FillStyle", typeof(FillStyle));
			fillColor = (Color)info.GetValue("FillColor", typeof(Color));
			backColor = (Color)info.GetValue("BackColor", typeof(Color));
			hatchStyle = (HatchStyle)info.GetValue("HatchStyle", typeof(HatchStyle));
			// Absent from files saved before it was written (the sample project): no picture then.
			foreach (SerializationEntry entry in info)
				if (entry.Name == "ImagePath")
					ImagePath = (string)entry.Value;
		}

		/// <summary>The direction of a gradient fill.</summary>
		public System.Drawing.Drawing2D.LinearGradientMode LinearGradientMode { get; set; }

		public FillStyle FillStyle
		{
			get { return fillStyle; }
			set { fillStyle = value; }
		}

		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public HatchStyle HatchStyle
		{
			get { return hatchStyle; }
			set { hatchStyle = value; }
		}

		/// <summary>The file of the image the area is filled with, or null.</summary>
		public string ImagePath { get; set; }

		/// <summary>Width to height of the fill's image (the file of ImagePath, relative to the image default paths, else as given; else Image); 1 without an image.</summary>
		public double GetImageAspectRatio()
		{
			string path = string.IsNullOrEmpty(ImagePath) ? null : IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetAbsolutePath(ImagePath);
			if (path != null && System.IO.File.Exists(path))
			{
				using (Image file = Image.FromFile(path))
					return file.Height > 0 ? (double)file.Width / file.Height : 1.0;
			}
			return image != null && image.Height > 0 ? (double)image.Width / image.Height : 1.0;
		}

		/// <summary>An image drawn instead of the fill (not serialized).</summary>
		public Image Image
		{
			get { return image; }
			set { image = value; }
		}

		/// <summary>The brush of this fill; null for <see cref="Drawing.FillStyle.Empty"/>.</summary>
		public Brush CreateBrush()
		{
			switch (fillStyle)
			{
				case FillStyle.Solid:
					return new SolidBrush(fillColor);
				case FillStyle.Hatch:
					return new HatchBrush(hatchStyle, fillColor, backColor);
				default:
					return null;
			}
		}

		/// <summary>The brush for filling <paramref name="bounds"/>; an image is tiled from its corner.</summary>
		public Brush CreateBrush(Rectangle bounds)
		{
			if (image != null && fillStyle != FillStyle.Empty)
			{
				TextureBrush brush = new TextureBrush(image);
				brush.TranslateTransform(bounds.Left, bounds.Top);
				return brush;
			}
			return CreateBrush();
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			FillProperties fill = destination as FillProperties;
			if (fill == null)
			{
				throw new BaseArgumentException("Parameter has not type 'FillProperties'.", "destination");
			}
			fill.fillStyle = fillStyle;
			fill.fillColor = fillColor;
			fill.backColor = backColor;
			fill.hatchStyle = hatchStyle;
			fill.image = image;
			fill.ImagePath = ImagePath;
		}

		public override object Clone()
		{
			return new FillProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FillStyle", fillStyle);
			info.AddValue("FillColor", fillColor);
			info.AddValue("BackColor", backColor);
			info.AddValue("HatchStyle", hatchStyle);
			info.AddValue("ImagePath", ImagePath);
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = Category(eventArgs);
			if (category == null)
			{
				return false;
			}
			fillStyle = category.GetValue("FillStyle", FillStyle.Solid);
			fillColor = category.GetValue("FillColor", Color.White);
			backColor = category.GetValue("BackColor", Color.White);
			hatchStyle = category.GetValue("HatchStyle", HatchStyle.BackwardDiagonal);
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = Category(eventArgs);
			if (category == null)
			{
				return false;
			}
			category.SetValue("FillStyle", fillStyle);
			category.SetValue("FillColor", fillColor);
			category.SetValue("BackColor", backColor);
			category.SetValue("HatchStyle", hatchStyle);
			return category.Configuration != null && category.Configuration.PersistChanges();
		}

		private CyConfigCategory Category(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (GlobalConfig.IsEmbeddedCategory(category, this))
			{
				category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
			}
			return category;
		}

		public override bool Equals(object obj)
		{
			FillProperties fill = obj as FillProperties;
			return fill != null && fill.fillStyle == fillStyle && fill.fillColor == fillColor && fill.backColor == backColor
				&& fill.hatchStyle == hatchStyle && fill.image == image;
		}

		public override int GetHashCode()
		{
			return fillStyle.GetHashCode() ^ fillColor.GetHashCode() ^ backColor.GetHashCode() ^ hatchStyle.GetHashCode();
		}

		public static bool operator ==(FillProperties a, FillProperties b)
		{
			return ReferenceEquals(a, b) || ((object)a != null && a.Equals(b));
		}

		public static bool operator !=(FillProperties a, FillProperties b)
		{
			return !(a == b);
		}
	}
}
