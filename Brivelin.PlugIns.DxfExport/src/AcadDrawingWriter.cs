using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Xml;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using TeighaX;
namespace Brivelin.PlugIns.DxfExport
{
	/// <summary>
	/// Writes a Brivelin drawing document out to a single Autocad DWG/DXF file.
	/// </summary>
	public class AcadDrawingWriter : IGraphics2DWriter
	{
		private readonly FileTypeDescriptionList				mSupportedFileTypes;
		private readonly WriterOptions							mWriterOptions;
		private AcadExportData							mExportData;                // Export info for non-batch export
		private BatchExportData							mBatchExportData;           // Export info for batch export
		private IAcadDocument							mIAcadDocument;				// the new document
		private IAcadLayer              				mIAcadLayer;				// the current layer

		private const string kAcadTextNewLineFormatInline                       = "\\A";
		private const string kAcadTextDefaultFontFormat                         = "\\f";
		private const string kAcadTextHeightFormatInline                        = "\\H";
		private const string kAcadTextStackedFormatInline                       = "\\S";
		private const string kAcadLinetypeContinuous                            = "CONTINUOUS";
		private const string kAcadLinetypeDashDot                               = "ACAD_ISO10W100";
		private const string kAcadLinetypeDash                                  = "ACAD_ISO02W100";
		private const string kAcadLinetypeDot                                   = "ACAD_ISO07W100";
		private const string kAcadLinetypeDashDotDot                            = "ACAD_ISO12W100";

		private static readonly String[]				kInvalidChars           = new String[] {"<", ">", "/", "\\", ":", ";", "?", ",", "*", "|", "=", "'"};
		private static readonly char					kReplaceChar			= '_';


		/// <summary>
		/// Constructor
		/// </summary>
		public AcadDrawingWriter()
		{
			// List all acceptable file formats
			mSupportedFileTypes = new FileTypeDescriptionList(1);
			mSupportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strAcadFileDescription") // Autocad Drawing Files
				, 2));
			mSupportedFileTypes[0].Extensions[0] = ".dxf";
			mSupportedFileTypes[0].Extensions[1] = ".dwg";
		}


		#region MEMBER: IWriter

		string IWriter.Name					{ get { return "DXF/DWG File Writer"; }}
		FileTypeDescriptionList IWriter.SupportedFileTypes{ get { return mSupportedFileTypes; } }
		WriterOptions IWriter.WriterOptions	{ get { return mWriterOptions; } }
		/// <summary>
		/// Writes out the visible elements of the given foil viewed within the given viewport to an Acad file.  
		/// </summary>
		/// <param name="v2dObjects">The foils to export.</param>
		/// <param name="fileName">The explicit name of the file name.</param>
		/// <returns></returns>
		public virtual bool Write(V2DObjectList v2dObjects, string fileName)
		{
			try
			{
				// A null document ends the export with false; the finally block then has nothing
				// to close.
				mIAcadDocument = ((IAcadApplication)DxfExport.TeighaApplication).Documents.Add(null);
				if (mIAcadDocument == null)
					return false;
				
				// Create custom linetypes
				CreateAndInitializeDocumentLineStyles(mIAcadDocument);

				BFoil currentParentFoil = null;
				foreach(V2DObject v2dObj in v2dObjects)
				{
					if(v2dObj == null
					|| ! v2dObj.Visible
					|| v2dObj.DrawSelectedOnly
					|| v2dObj.Owner == null)
						continue;

					// try to get the foil that owns this v2dobject.  If null, try to treat the owner as the foil itself (e.g. point target or mesh)
					BFoil foil = v2dObj.Owner.Foil ?? v2dObj.Owner as BFoil;
					if (foil == null)
						continue;
					
					// If we are starting a new foil or if we don't currently have a layer
					if(! Object.ReferenceEquals(currentParentFoil,foil))
					{
						string layerName = foil.NameExtended;
						// The layer name is cleaned before the lookup so the search compares
						// against the name that is actually stored.
						layerName = CleanStrWithInvalidCharsForAcad(layerName,CurrentAcadFileFormat);				// Can't have invalid chars for layer names
						
						mIAcadLayer = null;
						// search to see if we already have that layer.
						foreach(IAcadLayer l in mIAcadDocument.Layers)
						{
							// Layer names are compared ignoring case, so two foils whose cleaned
							// names differ only by case share one layer.
							if(String.Compare(l.Name,layerName,true) == 0)
							{
								mIAcadLayer = l;
								break;
							}
						}
						// no layer of that name exists yet, so make one
						if(mIAcadLayer == null)
							mIAcadLayer = mIAcadDocument.Layers.Add(layerName);

						currentParentFoil = foil;
					}
					
					// write out the item
					try
					{
						// A failure on one object is logged and the loop moves to the next, so one
						// bad element does not stop the file from being saved.
						WriteV2DObject(v2dObj);
					}
					catch(Exception ex)
					{
						Logging.Log(this, "Write"
							, ex
							, LoggingType.Error);
					}

				} // next v2dobject

				// Write to the disk
				mIAcadDocument.SaveAs(fileName, CurrentAcadFileType, System.Reflection.Missing.Value);

				return true;
			}
			catch(Exception ex)
			{
				Logging.Log(this, "Write"
					, ex
					, LoggingType.Error);
				return false;
			}
			finally
			{
				// The document is closed on success, on failure and after an early return alike.
				if (mIAcadDocument != null)
					mIAcadDocument.Close();
			}
		}
		
		#endregion MEMBER: IWriter


		/// <summary>
		/// The Export Options object for the export data (either single or batch)
		/// </summary>
		private ExportOptions ExportOptions
		{
			get
			{
				if(mExportData != null)
					return mExportData.ExportOptions;

				if(mBatchExportData != null)
					return mBatchExportData.ExportOptions;

				return null;
			}
		}


		/// <summary>
		/// The file type description enum converted into a 
		/// corresponding Teigha file type for use with the write operation.
		/// </summary>
		private AcSaveAsType	CurrentAcadFileType					{ get { return (AcSaveAsType)CurrentAcadFileFormat; } }


		/// <summary>
		/// The file type for the current export (either single or batch)
		/// </summary>
		private AcadFileType	CurrentAcadFileFormat
		{
			get
			{
				if(mExportData != null)
					return mExportData.FileType;

				if(mBatchExportData != null)
					return mBatchExportData.FileType;

				// With no export data set, output falls back to R14 DXF.
				return AcadFileType.AcR14_dxf;
			}
		}


		/// <summary>
		/// True if we are exporting colored data (false if we are ignoring 
		/// external colors on export)
		/// </summary>
		private bool							WriteColors				{ get { return ! (ExportOptions == null) && ExportOptions.ExportColors; }}


		#region --- Attributes ---
		/// <summary>
		/// Exports data with this info (single file export)
		/// </summary>
		public AcadExportData ExportData
		{
			set{ mExportData = value; }
		}
		/// <summary>
		/// Exports data with this info (batch export)
		/// </summary>
		public BatchExportData BatchExportData
		{
			set{ mBatchExportData = value; }
		}

		private double ViewManScale
		{
			get
			{
				if(mExportData != null)
					return mExportData.ViewManScale;
				if(mBatchExportData != null && mBatchExportData.CurrentViewMan != null)
					return mBatchExportData.CurrentViewMan.Scale;
				// A view scale of 50 is used when no export data supplies one.
				return 50;
			}
		}
		private ViewMan2D CurrentViewMan
		{
			get
			{
				if(mExportData != null)
					return mExportData.ViewMan;
				if(mBatchExportData != null)
					return mBatchExportData.CurrentViewMan;
				return null;
			}
		}
		#endregion --- Attributes ---

		#region --- Methods ---
		/// <summary>
		/// Serialize the drawing element.
		/// </summary>
		private void WriteV2DObject(V2DObject v2dObject)
		{
			if (mIAcadDocument == null || mIAcadLayer == null || v2dObject == null)
				return;

			V2DLine v2dline = v2dObject as V2DLine;
			if (v2dline != null)
				WriteLine(v2dline.Line, v2dline.LineProps);

			V2DMeshObject v2dMesh = v2dObject as V2DMeshObject;
			if (v2dMesh != null)
			{
				// Don't try to draw the mesh if it's not visible lines.  We don't have a polymesh
				// in dxf so it would take forever to draw the individual lines like this.
				if (v2dMesh.LineProps.LineStyle == LineStyle.None)
					return;

				string foilName = CleanStrWithInvalidCharsForAcad(v2dMesh.Owner.GetToolTipInfoObjectText(), CurrentAcadFileFormat);
				// Duplicate names get " (1)", " (2)" and so on appended until no block of that
				// name exists, compared ignoring case.
				foilName = ReplaceDupBlockNames(mIAcadDocument, foilName);						// Avoid duplicate block names, since we're not adding any geometry to this block we don't need to catch any exception.
				foilName = CleanStrWithInvalidCharsForAcad(foilName,CurrentAcadFileFormat);	// Can't have invalid chars in block names
				// Mesh lines go into their own block at the origin, and the block is then inserted
				// once at the origin with unit scale and no rotation, so coordinates stay
				// unchanged.
				IAcadBlock block = mIAcadDocument.Database.Blocks.Add(GetAcadPoint3(Vector3.zeroVector), foilName);
				AcLineWeight lineWeight = ConvertToAcadLineWeight(v2dMesh.LineProps.Width);
				foreach(Line2 l in v2dMesh.MeshLines)
				{
					IAcadLine acLine = block.AddLine(GetAcadPoint(l.p1), GetAcadPoint(l.p2));
					acLine.Lineweight = lineWeight;
					acLine.Linetype = ConvertToAcadLineStyle(v2dMesh.LineProps.PenStyle);
					// Every segment takes the same linetype scale from the export options.
					acLine.LinetypeScale = ExportOptions.ScaleLineType;
					// The colour is first set to ByLayer, so when colours are not exported the
					// entity takes the layer's colour; a true colour overrides it only when
					// WriteColors is set.
					acLine.color = ACAD_COLOR.acByLayer;
					if (WriteColors)
						acLine.TrueColor = ConvertToAcadColor(v2dMesh.LineProps.LineColor);
					acLine.Layer = mIAcadLayer.Name;
				}
				mIAcadDocument.ModelSpace.InsertBlock(GetAcadPoint3(Vector3.zeroVector), block.Name, 1, 1, 1, 0, null);
				return;
			}
			V2DPolygon v2dPolyg = v2dObject as V2DPolygon;
			if (v2dPolyg != null)
				WritePoly(v2dPolyg.Poly, v2dPolyg.LineProps, v2dPolyg.FillProps);

			V2DPoint v2dPoint = v2dObject as V2DPoint;
			if (v2dPoint != null)
			{
				IAcadPoint acPt = mIAcadDocument.ModelSpace.AddPoint(GetAcadPoint(v2dPoint.Point));
				acPt.color = ACAD_COLOR.acByLayer;
				if (WriteColors)
					acPt.TrueColor = ConvertToAcadColor(v2dPoint.MarkerProps.MarkerColor);
				acPt.Layer = mIAcadLayer.Name;
				return;
			}

			V2DText v2dText = v2dObject as V2DText;
			if (v2dText != null && !String.IsNullOrEmpty(v2dText.Text))
			{
				double actHeight, actWidth;
				GetActTextHeightAndWidth(v2dText, ViewManScale, out actHeight, out actWidth);
				
				
				// We want to make the box size include the effects of the horizontal and 
				// vertical justifications.  We do that by first creating a little offset
				// vector that is moved away from double-width if right aligned, or moved 
				// towards double-width if not, and likewise for vert justification.
				Vector2 pos			= new Vector2(v2dText.Position);
				Vector2 offset		= new Vector2();

				// The nudge is a fifth of the text height, e.g. 2 units for height 10, pushed
				// inward from the anchored side. It is rotated with the text so it stays along the
				// text's own axes.
				if (v2dText.HAlign == HAlignment.Left)
					offset.x		+= 0.2*actHeight;
				else if (v2dText.HAlign == HAlignment.Right)
					offset.x		-= 0.2*actHeight;

				if (v2dText.VAlign == VAlignment.Top)
					offset.y		-= 0.2*actHeight;
				else if (v2dText.VAlign == VAlignment.Bottom)
					offset.y		+= 0.2*actHeight;

				offset.Rotate(v2dText.Angle);
				pos	+= offset;

				// Look for a view on this v2dobject
				IView view = v2dObject.Tag as IView;
				// Without a view tag the first view of the current view manager is used to resolve
				// the output text; with neither, the raw text is written.
				if (view == null && CurrentViewMan != null)
					view = CurrentViewMan[0].View;

				// Get the text for output in this view (convert if necessary)
				string theTextForViewOutput;
				if (view != null)
					theTextForViewOutput = V2DText.GetOutputText(v2dText.Text, view.Document, view);
				else
					theTextForViewOutput = v2dText.Text;
	
				IAcadMText	mt = mIAcadDocument.ModelSpace.AddMText(GetAcadPoint(pos), actWidth, theTextForViewOutput); // Wrap at this width
				mt.color = ACAD_COLOR.acByLayer;
				if (WriteColors)
					mt.TrueColor = ConvertToAcadColor(v2dText.FontColor);

				mt.Height			= actHeight;								// ...height specifies the height of the text
				mt.AttachmentPoint	= GetAcadAlignment(v2dText.HAlign, v2dText.VAlign);
				// The text string is set again here, wrapped in the font and modifier codes, after
				// height and attachment have been set.
				mt.TextString = FormatAcadTextString(theTextForViewOutput, v2dText.TheFont, v2dText.TextModifier); // ...text
				mt.Rotation			= v2dText.Angle;
				mt.Layer = mIAcadLayer.Name;
				return;
			} // end V2DText

			V2DMultiLines v2dMultLine = v2dObject as V2DMultiLines;
			if (v2dMultLine != null)
			{
				foreach (Line2 line in v2dMultLine.Lines)
					WriteLine(line, v2dMultLine.LineProps);
			}

			V2DPolyList v2dPolyList = v2dObject as V2DPolyList;
			if (v2dPolyList != null)
			{
				foreach (Poly2Ex poly in v2dPolyList.PolyList)
					WritePoly(poly, v2dPolyList.LineProps, v2dPolyList.FillProps);
			}
		} // end


		/// <summary>
		/// Write the line object to the dxf file
		/// </summary>
		private void WriteLine(Line2 line, LineProperties prop)
		{
			if (mIAcadDocument == null || mIAcadLayer == null || line == null || prop == null)
				return;

			// Draw a line if it's visible
			if (prop.LineStyle != LineStyle.None)
			{
				IAcadLine acLine = mIAcadDocument.ModelSpace.AddLine(GetAcadPoint(line.p1), GetAcadPoint(line.p2));
				acLine.Lineweight = ConvertToAcadLineWeight(prop.Width);
				acLine.Linetype = ConvertToAcadLineStyle(prop.PenStyle);
				acLine.LinetypeScale = ExportOptions.ScaleLineType;
				acLine.color = ACAD_COLOR.acByLayer;
				if (WriteColors)
					acLine.TrueColor = ConvertToAcadColor(prop.LineColor);
				acLine.Layer = mIAcadLayer.Name;
			}
		}


		/// <summary>
		/// Write the polygon object
		/// </summary>
		private void WritePoly(Poly2Ex poly, LineProperties prop, FillProperties fill)
		{
			if (mIAcadDocument == null || mIAcadLayer == null || poly == null || prop == null)
				return;

			IAcadHatch hatchObj = null;						// Set it up to hatch if our fill style is a hatch.
			if (fill.FillStyle != FillStyle.None)
			{
				// The hatch is created before any boundary exists; its loops are appended per
				// contour below.
				hatchObj = mIAcadDocument.ModelSpace.AddHatch(1, ConvertToAcadHatchPatternName(fill), true, null);
				SetHatchScaleAndRotation(hatchObj, fill, ExportOptions);
				hatchObj.color = ACAD_COLOR.acByLayer;
				if (WriteColors)
					hatchObj.TrueColor = ConvertToAcadColor(fill.FillColor);
				hatchObj.Layer = mIAcadLayer.Name;
			}

			for (int iCounter = 0; iCounter < poly.ContourCount; iCounter++)
			{
				IAcadPolyline polyline = null;
				if (prop.LineStyle != LineStyle.None)
				{
					polyline = mIAcadDocument.ModelSpace.AddPolyline(GetAcadPointList(poly.Contours[iCounter]));
					polyline.Closed = poly.Contours[0].Closed;
					polyline.Lineweight = ConvertToAcadLineWeight(prop.Width);
					polyline.Linetype = ConvertToAcadLineStyle(prop.PenStyle);
					polyline.LinetypeScale = ExportOptions.ScaleLineType;
					polyline.color = ACAD_COLOR.acByLayer;
					if (WriteColors)
						polyline.TrueColor = ConvertToAcadColor(prop.LineColor);
					polyline.Layer = mIAcadLayer.Name;
				}
				if (hatchObj != null)
				{
					// A hatch loop needs a boundary entity, so when the outline is not drawn an
					// invisible closed polyline is still created to carry the contour.
					if (polyline == null)
					{
						// This contour wasn't written out because the line style was invisible, so we need to
						// write out a contourdummy to store the borders of the hatch
						polyline = mIAcadDocument.ModelSpace.AddPolyline(GetAcadPointList(poly.Contours[iCounter]));
						polyline.Closed = true;
						// don't want to draw the poly line if the line style is invisible (we were using the 'invisible' layer, but that
						// doesn't seem to be working currently).  Instead, we need to set the polyline to be invisible.
						polyline.Lineweight = 0;
						polyline.Visible = false;

						polyline.Layer = mIAcadLayer.Name;
					}

					// The first contour is taken as the outer boundary and every later one as a
					// hole.
					if (iCounter == 0)
						hatchObj.AppendOuterLoop(polyline);
					else
						hatchObj.AppendInnerLoop(polyline);
				}
			}
		}
		#endregion --- Methods ---

		#region --- Accessors ---
		/// <summary>
		/// Converts a Vector2 into a double[] to be used as an Acad Point representation. Z-Value is always zero
		/// </summary>
		private static object GetAcadPoint(Vector2 point)
		{
			return new[]{point.x, point.y, 0.0};
		}


		/// <summary>
		/// Converts a Vector3 into a double[] to be used as an Acad Point representation
		/// </summary>
		private static object GetAcadPoint3(Vector3 point)
		{
			return new[]{ point.x, point.y, point.z };
		}


		/// <summary>
		/// Converts a poly into a list of points to be used as an Acad Polyline representation.
		/// This is necessary because Acad likes an array of (x1, y1, z1, x2, y2, z2, ..., zn).
		/// This function gets that list of points using the given Poly.
		/// </summary>
		private static object GetAcadPointList(Poly2 points)
		{
			int	count = points.PointCount;
			// For a closed contour the first point is repeated at the end. For example, 4 points
			// give 5 vertices, which is 15 doubles in x, y, z order.
			if (points.Closed)
				count++;
			double[] dl		= new double[count*3];
			int				index	= 0;
			for (int i = 0; i < points.PointCount; i++)
			{
				dl[index++] = points.Points[i].x;				// x
				dl[index++] = points.Points[i].y;				// y
				dl[index++] = 0.0;								// z
			}
			if (points.Closed)
			{
				dl[index++] = points.Points[0].x;				// x
				dl[index++] = points.Points[0].y;				// y
				// This is the last slot, so index is not advanced.
				dl[index]	= 0.0;								// z
			}
			return dl;
		}


		/// <summary>
		/// Converts a System.Drawing.Color into a TrueColor format for the given
		/// Teigha document.
		/// </summary>
		private static IAcadAcCmColor ConvertToAcadColor(Color color)
		{
			// A new colour object is made for every call; if the interface object cannot be
			// created, null is returned and assigned.
			IAcadAcCmColor		cmColor = ((IAcadApplication)DxfExport.TeighaApplication).GetInterfaceObject("TeighaX.AcadAcCmColor") as IAcadAcCmColor;
			if (cmColor != null)
			{
				cmColor.ColorMethod = AcColorMethod.acColorMethodByRGB;
				cmColor.SetRGB(color.R, color.G, color.B);
			}
			return cmColor;
		}


		/// <summary>
		/// Returns a known good block name.  ie, if we have the block called "machine" 
		/// and we request "machine", it'll return "machine (1)".
		/// Since we are only reading the Blocks collection, no exception to
		/// catch here.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		private static string ReplaceDupBlockNames(IAcadDocument document, string name)
		{
			// Initialize the return string
			string newBlockName = name;

			int newNumber = 1;
			while(HasBlockName(document, newBlockName))
			{
				newBlockName = String.Format("{0} ({1})", name, newNumber);
				newNumber++;
			}

			return newBlockName;
		}


		/// <summary>
		/// Returns true if a block of the given name exists in the document
		/// </summary>
		/// <param name="document"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		private static bool HasBlockName(IAcadDocument document, string name)
		{
			foreach(IAcadBlock block in document.Database.Blocks)
			{
				if (String.Compare(block.Name,name,true) == 0)
					return true;
			}
			return false;
		}


		/// <summary>
		/// Converts a known good fill pattern name to one that will work with the Acad file format
		/// </summary>
		/// <param name="fill"></param>
		/// <returns></returns>
		private static string ConvertToAcadHatchPatternName(FillProperties fill)
		{
			// Return nothing if we don't have a hatch style
			if (fill == null)
				return String.Empty;

			switch (fill.FillStyle)
			{
				case FillStyle.Solid:
					return "SOLID";
					//This requires customization in the Acad file.  Should use line as substitute for now.
                
				case FillStyle.Hatch:
					switch (fill.HatchStyle)
					{
						case HatchStyle.Horizontal:
							return "LINE";

						case HatchStyle.Vertical:
							return "LINE";

						case HatchStyle.ForwardDiagonal:
							return "LINE";

						case HatchStyle.BackwardDiagonal:
							return "LINE";

						case HatchStyle.Cross:
							return "NET";

						case HatchStyle.DiagonalCross:
							return "NET";

						case HatchStyle.Percent05:
							return "DOTS";

						case HatchStyle.Percent10:
							return "DOTS";

						case HatchStyle.Percent20:
							return "DOTS";

						case HatchStyle.Percent25:
							return "DOTS";

						case HatchStyle.Percent30:
							return "DOTS";

						case HatchStyle.Percent40:
							return "DOTS";

						case HatchStyle.Percent50:
							return "DOTS";

						case HatchStyle.Percent60:
							return "DOTS";

						case HatchStyle.Percent70:
							return "DOTS";

						case HatchStyle.Percent75:
							return "DOTS";

						case HatchStyle.Percent80:
							return "DOTS";

						case HatchStyle.Percent90:
							return "DOTS";

						case HatchStyle.LightDownwardDiagonal:
							return "LINE";

						case HatchStyle.LightUpwardDiagonal:
							return "LINE";

						case HatchStyle.DarkDownwardDiagonal:
							return "LINE";

						case HatchStyle.DarkUpwardDiagonal:
							return "LINE";

						case HatchStyle.WideDownwardDiagonal:
							return "LINE";

						case HatchStyle.WideUpwardDiagonal:
							return "LINE";

						case HatchStyle.LightVertical:
							return "LINE";

						case HatchStyle.LightHorizontal:
							return "LINE";

						case HatchStyle.NarrowVertical:
							return "LINE";

						case HatchStyle.NarrowHorizontal:
							return "LINE";

						case HatchStyle.DarkVertical:
							return "LINE";

						case HatchStyle.DarkHorizontal:
							return "LINE";

						case HatchStyle.DashedDownwardDiagonal:
							return "LINE";

						case HatchStyle.DashedUpwardDiagonal:
							return "LINE";

						case HatchStyle.DashedHorizontal:
							return "LINE";

						case HatchStyle.DashedVertical:
							return "LINE";

						case HatchStyle.SmallConfetti:	// not implemented in Gdi+
							return "LINE";

						case HatchStyle.LargeConfetti:	// not implemented in Gdi+
							return "LINE";

						case HatchStyle.ZigZag:			// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Wave:			// not implemented in Gdi+
							return "LINE";

						case HatchStyle.DiagonalBrick:	// not implemented in Gdi+
							return "LINE";

						case HatchStyle.HorizontalBrick:// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Weave:			// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Plaid:			// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Divot:			// not implemented in Gdi+
							return "LINE";

						case HatchStyle.DottedGrid:		// not implemented in Gdi+
							return "LINE";

						case HatchStyle.DottedDiamond:	// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Shingle:		// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Trellis:		// not implemented in Gdi+
							return "LINE";

						case HatchStyle.Sphere:			// not implemented in Gdi+
							return "LINE";

						case HatchStyle.SmallGrid:		// not implemented in Gdi+
							return "NET";

						case HatchStyle.SmallCheckerBoard:// not implemented in Gdi+
							return "LINE";

						case HatchStyle.LargeCheckerBoard:// not implemented in Gdi+
							return "LINE";

						case HatchStyle.OutlinedDiamond:// not implemented in Gdi+
							return "NET";
					}
					// Hatch styles not listed here fall back to "LINE".
					return "LINE";
			}

			// Return nothing if we didn't find a hatch style match...that's how we know it's not supported for Acad.
			return String.Empty;
		}


		/// <summary>
		/// Set the hatchObj's pattern angle and scale based on the hatch style they are using.
		/// </summary>
		/// <param name="hatchObj"></param>
		/// <param name="fill"></param>
		/// <param name="exportOptions"></param>
		private static void SetHatchScaleAndRotation(IAcadHatch hatchObj, FillProperties fill, ExportOptions exportOptions)
		{
			// Return if we don't have a good fill
			if (fill == null || fill.FillStyle != FillStyle.Hatch)
				return;

			// Return if we don't have a hatch style
			if (String.Compare(hatchObj.PatternName, "SOLID", true) == 0)
				return;

			switch (fill.HatchStyle)
			{
				//This requires customization in the Acad file.  Should use line as substitute for now.
                
				case HatchStyle.ForwardDiagonal:
					// This equals 135 * PI / 180, about 2.356 radians, the same value as the other
					// diagonal cases.
					hatchObj.PatternAngle = 135.0 * (((2*Math.PI))/360);		// ...angles are in radians
					hatchObj.PatternScale = exportOptions.ScaleNormal;
					break;
				case HatchStyle.LightDownwardDiagonal:
				case HatchStyle.DarkDownwardDiagonal:
                    hatchObj.PatternAngle = 135.0 * (Math.PI/180.0);		// ...angles are in radians
                    hatchObj.PatternScale = exportOptions.ScaleSmall;
                    break;
                case HatchStyle.Horizontal:
                    hatchObj.PatternAngle = 0;
                    hatchObj.PatternScale = exportOptions.ScaleNormal;
                    break;

                case HatchStyle.Vertical:
                    hatchObj.PatternAngle = 90.0 * (Math.PI/180.0);		// ...angles are in radians
                    hatchObj.PatternScale = exportOptions.ScaleNormal;
                    break;

                case HatchStyle.Cross:
                    hatchObj.PatternAngle = 0;
                    hatchObj.PatternScale = exportOptions.ScaleNormal;
                    break;

                case HatchStyle.DiagonalCross:
                    hatchObj.PatternAngle = 45.0 * (Math.PI/180.0);		// ...angles are in radians
                    hatchObj.PatternScale = exportOptions.ScaleNormal;
                    break;

                case HatchStyle.Percent05:
                    // Percent styles scale the dot pattern by ScaleNormal divided by a tenth of
                    // the percentage, so denser fills get tighter dots. For example, 50 % gives
                    // ScaleNormal / 5, and 5 % gives 1.5 times ScaleNormal.
                    hatchObj.PatternScale = 1.5 * exportOptions.ScaleNormal;
                    break;

                case HatchStyle.Percent10:
                    hatchObj.PatternScale = exportOptions.ScaleNormal;
                    break;

                case HatchStyle.Percent20:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 2.0;
                    break;

                case HatchStyle.Percent25:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 2.5;
                    break;

                case HatchStyle.Percent30:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 3.0;
                    break;

                case HatchStyle.Percent40:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 4.0;
                    break;

                case HatchStyle.Percent50:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 5.0;
                    break;

                case HatchStyle.Percent60:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 6.0;
                    break;

                case HatchStyle.Percent70:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 7.0;
                    break;

                case HatchStyle.Percent75:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 7.5;
                    break;

                case HatchStyle.Percent80:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 8.0;
                    break;

                case HatchStyle.Percent90:
                    hatchObj.PatternScale = exportOptions.ScaleNormal / 9.0;
                    break;

                case HatchStyle.LightUpwardDiagonal:
                case HatchStyle.DarkUpwardDiagonal:
                    hatchObj.PatternAngle = 45.0 * (Math.PI/180.0);		// ...angles are in radians
                    hatchObj.PatternScale = exportOptions.ScaleSmall;
                    break;

                case HatchStyle.LightVertical:
                case HatchStyle.DarkVertical:
                    hatchObj.PatternAngle = 90.0 * (Math.PI/180.0);		// ...angles are in radians
                    hatchObj.PatternScale = exportOptions.ScaleSmall;
                    break;

                case HatchStyle.LightHorizontal:
                case HatchStyle.DarkHorizontal:
                    hatchObj.PatternAngle = 0;
                    hatchObj.PatternScale = exportOptions.ScaleSmall;
                    break;

                case HatchStyle.SmallGrid:
                    hatchObj.PatternAngle = 0;
                    hatchObj.PatternScale = exportOptions.ScaleSmall;
                    break;

                // Every other hatch style gets a 45 degree pattern at normal scale.
                default:
                    hatchObj.PatternAngle = 45.0 * (Math.PI/180.0);		// ...angles are in radians
                    hatchObj.PatternScale = exportOptions.ScaleNormal;
                    break;
			}
		}


		/// <summary>
		/// Takes some given text, and converts it into a rich text format to be used by Acad.
		/// </summary>
		private static string FormatAcadTextString(string text, System.Drawing.Font theFont, V2DTextModifier modifier)
		{
			if (String.IsNullOrEmpty(text))
				return String.Empty;

			// Format string for text box output
			string formattedText = String.Format("{{{0}{1}|b{2}|i{3}|c{4}|p34;{5}}}"
				, kAcadTextDefaultFontFormat
				, theFont.Name
				, theFont.Bold ? 1 : 0
				, theFont.Italic ? 1 : 0
				, theFont.GdiCharSet
				, text);


			// Replace the modification strings
			if (modifier != null)
			{
				bool changeBaseline = false;
				// textInd is where the plain text starts inside the wrapper (it ends just before the
				// closing brace), so a modification's StartIndex, which counts from the start of the
				// plain text, is shifted by the length of the font prefix.
				int textInd = formattedText.Length - 1 - text.Length;

				// acc is a dumb class used to hold onto old text, new text, and start index
				List<ModificationAcc> acc = new List<ModificationAcc>(1);

				foreach (V2DTextModification thisMod in modifier.Modifications)
				{
					ModificationAcc	modAcc		= new ModificationAcc();
					// EndIndex is inclusive, so Start 2 and End 4 cover three characters.
					modAcc.Index				= textInd + thisMod.StartIndex;
					modAcc.Length				= thisMod.EndIndex - thisMod.StartIndex + 1;

					// Modifications starting past the end of the formatted string are dropped
					// rather than throwing from Substring.
					if (modAcc.Index < formattedText.Length)
					{
						modAcc.OldText	= formattedText.Substring(modAcc.Index, modAcc.Length);
						switch(thisMod.ModificationType)
						{
							case V2DTextModificationType.Character:
								// XmlConvert writes the scale with an invariant '.' decimal point
								// whatever the current culture, so the inline code reads the same
								// on every machine, e.g. 0.7 becomes "\H0.7x;".
								modAcc.NewText	= String.Format("{0}{1}x;{2}", kAcadTextHeightFormatInline, XmlConvert.ToString(thisMod.Scale), modAcc.OldText);
								break;

							case V2DTextModificationType.Superscript:
								// At full scale only the stack code is emitted; otherwise a
								// relative height code comes first so the raised text is also
								// shrunk.
								if (CyMath.Util.NearEqual(thisMod.Scale, 1.0))
									modAcc.NewText	= String.Format("{0}^{1};", kAcadTextStackedFormatInline, modAcc.OldText);
								else
									modAcc.NewText	= String.Format("{0}{1}x;{2}^{3};", kAcadTextHeightFormatInline, XmlConvert.ToString(thisMod.Scale), kAcadTextStackedFormatInline, modAcc.OldText);
								break;

							case V2DTextModificationType.Subscript:
								if (CyMath.Util.NearEqual(thisMod.Scale, 1.0))
									modAcc.NewText	= String.Format("{0}{1}^;", kAcadTextStackedFormatInline, modAcc.OldText);
								else
									modAcc.NewText	= String.Format("{0}{1}x;{2}{3}^;", kAcadTextHeightFormatInline, XmlConvert.ToString(thisMod.Scale), kAcadTextStackedFormatInline, modAcc.OldText);
								changeBaseline = true;
								break;
						}

						acc.Add(modAcc);
					}
				} // next thisMod

				// Replacements are applied from the last span back to the first, so each splices
				// NewText over an OldText span that no earlier splice has moved.
				acc.Sort((a, b) => b.Index.CompareTo(a.Index));
				for(int i = 0; i < acc.Count; i++)
				{
					int index	= acc[i].Index;
					int length	= acc[i].Length;

					// The text before the span and the text after it are kept; only the Length
					// characters at Index are swapped for NewText.
					formattedText = String.Format("{0}{1}{2}"
						, formattedText.Substring(0, index)
						, acc[i].NewText
						, formattedText.Substring(index + length, formattedText.Length - (index + length)));
				}

				// We need to alter the base line when we mess with sub-scripts
				if (changeBaseline)
					formattedText = String.Format("{0}1{1}", kAcadTextNewLineFormatInline, formattedText);
			}

			return formattedText;
		}


		/// <summary>
		/// Convert our internal align enum to a Acad attachment point enum
		/// </summary>
		private static AcAttachmentPoint	GetAcadAlignment(HAlignment hAlign, VAlignment vAlign)
		{
			if (hAlign == HAlignment.Center && vAlign == VAlignment.Top)
				return AcAttachmentPoint.acAttachmentPointTopCenter;

			if (hAlign == HAlignment.Left && vAlign == VAlignment.Top)
				return AcAttachmentPoint.acAttachmentPointTopLeft;

			if (hAlign == HAlignment.Right && vAlign == VAlignment.Top)
				return AcAttachmentPoint.acAttachmentPointTopRight;


			if (hAlign == HAlignment.Center && vAlign == VAlignment.Center)
				return AcAttachmentPoint.acAttachmentPointMiddleCenter;

			if (hAlign == HAlignment.Left && vAlign == VAlignment.Center)
				return AcAttachmentPoint.acAttachmentPointMiddleLeft;

			if (hAlign == HAlignment.Right && vAlign == VAlignment.Center)
				return AcAttachmentPoint.acAttachmentPointMiddleRight;


			if (hAlign == HAlignment.Center && vAlign == VAlignment.Bottom)
				return AcAttachmentPoint.acAttachmentPointBottomCenter;

			if (hAlign == HAlignment.Left && vAlign == VAlignment.Bottom)
				return AcAttachmentPoint.acAttachmentPointBottomLeft;

			if (hAlign == HAlignment.Right && vAlign == VAlignment.Bottom)
				return AcAttachmentPoint.acAttachmentPointBottomRight;

			return AcAttachmentPoint.acAttachmentPointTopLeft;
		}
		

		/// <summary>
		/// Get the actual text height and width (in drawing units for the brivelin space.
		/// </summary>
		private static void GetActTextHeightAndWidth(V2DText v2dText, double viewManScale, out double actHeight, out double actWidth)
		{
			actHeight = v2dText.WorldHeight;
			actWidth = v2dText.WorldWidth;

			// WorldHeight covers every line, so it is divided to get the height of one line. For
			// example, 6 over 2 lines gives 3; at scale 50 that is 150, and with a font factor of
			// 1.2 it becomes 125.
			if(v2dText.LineCount > 1)
				actHeight /= v2dText.LineCount;

			// Unscaled text is stored at view size and is multiplied by the view scale to reach
			// world units.
			if(! v2dText.Scaled)
			{
				actHeight *= viewManScale;
				actWidth *= viewManScale;
			}

			double	vertScale				= GetVertScaleOfFont(v2dText.TheFont);
			actHeight /= vertScale;

			if (v2dText.Scaled)
				actWidth *= 1.1;			// We're leaving about a little extra room on the right so the text doesn't wrap to the next line when it projects out here
			else
				actWidth *= 1.3;
		}


		/// <summary>
		/// Gets the 'interior' vertical scale of the font as compared to the maximum of its specified scale (including interlines and so forth).  
		/// Returns the scaling factor that is required to make the rendered interior part of the font fit within its specified height.
		/// </summary>
		private static double				GetVertScaleOfFont(System.Drawing.Font font)
		{
			if (font == null)
				return 1;
			
			int	height	= font.FontFamily.GetLineSpacing(font.Style);
			int	ascent	= font.FontFamily.GetCellAscent(font.Style);
			// Line spacing is never smaller than the ascent for a normal font, so the factor is at
			// least 1. For example, a spacing of 2400 and an ascent of 1900 give about 1.26, and
			// the height is divided by that.
			return (double)height / (double)ascent;
		}




		/// <summary>
		/// Takes a given string and replaces invalid chars for Acad with '_'.
		/// </summary>
		/// <param name="strWithInvalidChars"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		private static string CleanStrWithInvalidCharsForAcad(string strWithInvalidChars, AcadFileType format)
		{
			// Replace invalid characters
			foreach (string s in kInvalidChars)
			{
				// The search is run once per entry of kInvalidChars, so every listed character in
				// the name ends up as kReplaceChar, e.g. "A/B:C" becomes "A_B_C".
				int invlaidCharIndex = strWithInvalidChars.IndexOf(s);
				while (invlaidCharIndex >= 0)
				{
					// String.Replace swaps every occurrence of the found character at once, so
					// after one pass IndexOf returns -1 and the loop ends; the loop only repeats
					// when the replacement still leaves a match.
					strWithInvalidChars = strWithInvalidChars.Replace(strWithInvalidChars[invlaidCharIndex++], kReplaceChar);
					invlaidCharIndex = strWithInvalidChars.IndexOf(s);
				}
			}

			return strWithInvalidChars;
		}


		/// <summary>
		/// Converts our line-weight to the associated Acad equivilant.
		/// Ours=[0.01, 0.13, 0.18, 0.25, 0.35, 0.5, 0.7, 1.0, 1.4, 2.0]
		/// Acad =	 [0, 13, 18, 25, 35, 50, 70, 100, 140, 200, -2, -3]
		/// Any other width is written out as the default line weight (-3).
		/// </summary>
		/// <param name="width"></param>
		/// <returns></returns>
		private static AcLineWeight ConvertToAcadLineWeight(float width)
		{
			// Ours=[0.01, 0.13, 0.18, 0.25, 0.35, 0.5, 0.7, 1.0, 1.4, 2.0]
			// Acad =	 [0, 5, 13, 15, 18, 20, 25, 30, 35, 40, 50, 53, 60, 70, 80, 90, 100, 106, 140, 158, 200, 211, -2, -3]
			// Since it can only get the 'neat' list, we'll convert between the two neat lists
			// Acad =	[0, 13, 18, 25, 35, 50, 70, 100, 140, 200, -2, -3]
			if (width == 0.01f)
				return AcLineWeight.acLnWt000;

			// Widths are matched by exact float equality, so a width such as 0.5000001 falls
			// through to the default line weight.
			if (width == 0.13f)
				return AcLineWeight.acLnWt013;

			if (width == 0.18f)
				return AcLineWeight.acLnWt018;

			if (width == 0.25f)
				return AcLineWeight.acLnWt025;

			if (width == 0.35f)
				return AcLineWeight.acLnWt035;

			if (width == 0.50f)
				return AcLineWeight.acLnWt050;

			if (width == 0.70f)
				return AcLineWeight.acLnWt070;

			if (width == 1.00f)
				return AcLineWeight.acLnWt100;

			if (width == 1.40f)
				return AcLineWeight.acLnWt140;

			if (width == 2.00f)
				return AcLineWeight.acLnWt200;

			// Any width not in the list is written as the default line weight.
			return AcLineWeight.acLnWtByLwDefault;
		}


		/// <summary>
		/// Create a bunch of custom linetypes and add them to the document
		/// </summary>
		/// <param name="doc"></param>
		private static void CreateAndInitializeDocumentLineStyles(IAcadDocument doc)
		{
			if (doc == null)
				return;

			// Add Dash Dot type (ACAD_ISO10W100)
			if (! HasLinetype(doc, kAcadLinetypeDashDot))
			{
				IOdaLineType lt = doc.Database.Linetypes.Add(kAcadLinetypeDashDot) as IOdaLineType;

				if (lt != null)
				{
					lt.Description = ResourceHelper.GetString("strPenStyleDashDot");	//Description to be shown in dropdown
					// Positive lengths are dashes, negative ones are gaps, and zero is a dot. The
					// pattern length is the sum of the absolute values: 12 + 3 + 0 + 3 = 18.
					lt.NumDashes = 4;							//Count of dash elements
					lt.PatternLength = 18.0;					//Cycle length
					lt.set_DashLengthAt(0, (12.0));				//Line element
					lt.set_DashLengthAt(1, (-3.0));				//Space element
					lt.set_DashLengthAt(2, (0.0));				//Dot element
					lt.set_DashLengthAt(3, (-3.0));				//Space element
				}
			}


			// Add Dash type (ACAD_ISO02W100)
			if (! HasLinetype(doc, kAcadLinetypeDash))
			{
				IOdaLineType lt = doc.Database.Linetypes.Add(kAcadLinetypeDash) as IOdaLineType;

				if (lt != null)
				{
					lt.Description = ResourceHelper.GetString("strPenStyleDash");	//Description to be shown in dropdown
					lt.NumDashes = 2;							//Count of dash elements
					// This is 12 + 3 = 15.
					lt.PatternLength = 15.0;					//Cycle length
					lt.set_DashLengthAt(0, (12.0));				//Line element
					lt.set_DashLengthAt(1, (-3.0));				//Space element
				}
			}


			// Add Dot type (ACAD_ISO07W100)
			if (! HasLinetype(doc, kAcadLinetypeDot))
			{
				IOdaLineType lt = doc.Database.Linetypes.Add(kAcadLinetypeDot) as IOdaLineType;

				if (lt != null)
				{
					lt.Description = ResourceHelper.GetString("strPenStyleDot");	//Description to be shown in dropdown
					lt.NumDashes = 2;							//Count of dash elements
					// This is 0 + 3 = 3.
					lt.PatternLength = 3.0;						//Cycle length
					lt.set_DashLengthAt(0, (0.0));				//Dot element
					lt.set_DashLengthAt(1, (-3.0));				//Space element
				}
			}


			// Add DashDotDot type (ACAD_ISO12W100)
			if (! HasLinetype(doc, kAcadLinetypeDashDotDot))
			{
				IOdaLineType lt = doc.Database.Linetypes.Add(kAcadLinetypeDashDotDot) as IOdaLineType;

				if (lt != null)
				{
					lt.Description = ResourceHelper.GetString("strPenStyleDashDotDot");	//Description to be shown in dropdown
					lt.NumDashes = 6;							//Count of dash elements
					// This is 12 + 3 + 0 + 3 + 0 + 3 = 21.
					lt.PatternLength = 21.0;					//Cycle length
					lt.set_DashLengthAt(0, (12.0));				//Line element
					lt.set_DashLengthAt(1, (-3.0));				//Space element
					lt.set_DashLengthAt(2, (0.0));				//Dot element
					lt.set_DashLengthAt(3, (-3.0));				//Space element
					lt.set_DashLengthAt(4, (0.0));				//Dot element
					lt.set_DashLengthAt(5, (-3.0));				//Space element
				}
			}
		}


		/// <summary>
		/// Converts our line-type to a acad line-type (if possible)
		/// </summary>
		/// <param name="lineType"></param>
		/// <returns></returns>
		private static string ConvertToAcadLineStyle(PenStyle lineType)
		{
			switch (lineType)
			{
				case PenStyle.DashDot:
					return kAcadLinetypeDashDot;

				case PenStyle.Dash:
					return kAcadLinetypeDash;

				case PenStyle.Dot:
					return kAcadLinetypeDot;

				case PenStyle.DashDotDot:
					return kAcadLinetypeDashDotDot;
			}

			// Solid lines and any pen style not listed map to the built-in continuous linetype.
			return kAcadLinetypeContinuous;
		}


		/// <summary>
		/// Returns true is the given document has a linetype of the given name
		/// </summary>
		private static bool HasLinetype(IAcadDocument doc, String name)
		{
			// validity check
			if (doc == null)
				return false;

			foreach(IAcadLineType type in doc.Database.Linetypes)
			{
				if (String.Compare(type.Name, name, true) == 0)
					return true;
			}

			return false;
		}
		#endregion --- Accessors ---

		#region class ModificationAcc -- dumb class that holds on to data while we parse the text naughtynesses.
		/// <summary>
		/// Dumb little class that holds onto text while we are adding in the naughty little text Acad codes.
		/// </summary>
		internal class ModificationAcc
		{
			/// <summary>
			/// This is the position in the formatted string, not in the plain text.
			/// </summary>
			public int Index;
			public int Length;
			public string OldText;
			public string NewText;
		}
		#endregion class ModificationAcc
	}
}
