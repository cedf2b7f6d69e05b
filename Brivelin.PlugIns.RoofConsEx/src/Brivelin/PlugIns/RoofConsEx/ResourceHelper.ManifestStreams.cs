using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Brivelin.CyUtil;
using Brivelin.PlugIns.RoofConsEx;

namespace Brivelin.PlugIns.RoofConsEx
{
	/// <summary>
	/// Strings come from the generated Resources class. Bitmaps and text come from manifest streams
	/// under _ressourcePath.
	/// </summary>
	public class ResourceHelper
	{
		#region resource string loading
		
		/// <summary>
		/// Prefix for manifest names. For example, "EditElements.DialogBarTrim16.png" is read as
		/// "Brivelin.PlugIns.RoofConsEx.Resources.EditElements.DialogBarTrim16.png". The
		/// constructor's toolbar images are read from Images instead.
		/// </summary>
		static string _ressourcePath = "Brivelin.PlugIns.RoofConsEx.Resources.";

		/// <summary>
		/// Loads a string from the string list
		/// </summary>
		/// <param name="name">Name of the string. Typically without namespace</param>
		/// <returns>The requested string</returns>
		public static string GetString(string name )
		{
			// ResourceManager returns null for an unknown key and falls back to neutral resources
			// for a missing culture.
			return Resources.ResourceManager.GetString(name, System.Globalization.CultureInfo.CurrentCulture);
		}


		#endregion

		#region resource loading
		#region Bitmap

		/// <summary>
		/// Loads a bitmap from the assembly resources and scales it to the requested size.
		/// </summary>
		/// <param name="bitmapFileName">File name of the bitmap. The name will be extended by the resource path prefix.</param>
		/// <param name="bitmapSize">Size suffix of the bitmap.</param>
		/// <returns>The bitmap, or null if it was not found.</returns>
		public static System.Drawing.Bitmap LoadBitmap(string bitmapFileName, int bitmapSize)
		{
			System.Drawing.Bitmap bitmap=null;
			bitmap = LoadBitmap(bitmapFileName);
			double widthRatio = 1;
			double heightRatio = 1;
			double ratio = 1;
			if(bitmap != null)
			{
				System.Drawing.Size size = bitmap.Size;
				//scale image if it is not standard bitmap size (16 or 32)
				if((size.Width != bitmapSize)  || (size.Height != bitmapSize))
				{
					// The smaller ratio is used, so the image fits the square and keeps its
					// aspect. For example, 48x24 asked at 16 gives ratios 0.333 and 0.667; using
					// 0.333 yields 16x8. 20x30 asked at 16 gives 0.533, so the result is 10x16
					// after truncation.
					widthRatio = (double)bitmapSize / size.Width; 
					heightRatio = (double)bitmapSize / size.Height; 
					if(widthRatio != heightRatio)
					{
						if(widthRatio > heightRatio)
							ratio = heightRatio;
						else
							ratio = widthRatio;
					}
					else
						ratio = widthRatio;
					// A very wide or tall source can truncate one side to 0, which the Bitmap
					// constructor rejects with ArgumentException. That exception is not caught
					// here.
					return new System.Drawing.Bitmap(bitmap, (int)(size.Width * ratio), (int)(size.Height * ratio));
				}
			}
			// Null when the resource is missing or cannot be decoded. Otherwise the original image
			// is returned when it is already bitmapSize square.
			return bitmap;
		}

		
		/// <summary>
		/// Loads images which are in the assembly manifest.
		/// </summary>
		/// <param name="imageName">Name of image</param>
		/// <returns></returns>
		public static System.Drawing.Bitmap LoadBitmap(string imageName)
		{
			System.Drawing.Bitmap image = null;
			StreamReader streamReader = LoadImageStream(imageName);
			if(streamReader != null)
			{
				try
				{
					// The stream is left open, because Bitmap(Stream) needs it for the life of the
					// image.
					image = new System.Drawing.Bitmap(streamReader.BaseStream);
				}
				catch (Exception Ex)
				{
					// A decode failure is logged by message, and the method returns null.
					Logging.Log((Object) "", Ex.Message, LoggingType.Error);
				}
			}
			return image;
		}


		/// <summary>
		/// Loads stream to images which are in the assembly manifest.
		/// </summary>
		/// <param name="imageName">Name of image</param>
		/// <returns></returns>
		public static StreamReader LoadImageStream(string imageName)
		{
			Assembly CurAss = Assembly.GetExecutingAssembly();
      
			System.IO.StreamReader textStreamReader = null;
			System.IO.Stream s = null;
			// GetManifestResourceStream returns null for an unknown name, and null is then
			// returned to the caller.
			s = CurAss.GetManifestResourceStream(_ressourcePath + imageName);
			if (s != null)
			{
				// Wrapped in a reader, though callers read the binary BaseStream.
				textStreamReader = new System.IO.StreamReader(s); 
			}
			return textStreamReader;
		}

		#endregion

		#region Text

      /// <summary>
      /// Loads stream to text which are in the assembly manifest.
      /// </summary>
      /// <param name="textName">Name of text</param>
      /// <returns></returns>
      public static StreamReader LoadTextStream(string textName) {
          Assembly CurAss = Assembly.GetExecutingAssembly();

          System.IO.StreamReader textStreamReader = null;
          System.IO.Stream s = null;
          // Uses the same Resources prefix as images; null when the name is not found.
          s = CurAss.GetManifestResourceStream(_ressourcePath + textName);
          if (s != null) {
              textStreamReader = new System.IO.StreamReader(s);
          }
          return textStreamReader;
      }

		#endregion
		#endregion
	}
}
