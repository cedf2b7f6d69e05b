using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Attributes;
using System.Runtime.Serialization;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// Report data holding the roofs whose surfaces are listed; CreateRoofSurfaceList turns each
	/// roof and its dormers into one cStory entry per roof or dormer.
	/// </summary>
	[Serializable]
	public class RoofSurfaceListData : ReportData
	{
		#region CTORs
		/// <summary>
		/// CTOR. Creates an empty RoofSurfaceListData object.
		/// </summary>
		public RoofSurfaceListData() : base()
		{
		}

		/// <summary>
		/// CTOR. Creates a RoofSurfaceListData object using an existing one.
		/// </summary>
		/// <param name="source"></param>
		public RoofSurfaceListData(RoofSurfaceListData source) : base()
		{
			if (source == null)
				throw new BaseArgumentNullException("source", "Trying to initialize a 'RoofSurfaceListData' object using a null reference.");

			// Shares the same collection instance with the source rather than copying its
			// elements, so changes made through either object show in both.
			roofsInStory = source.roofsInStory;
		}

		/// <summary>
		/// CTOR used for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RoofSurfaceListData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region private Members
		BaseObjectCollList roofsInStory = new BaseObjectCollList();
		BaseObjectCollList stories = new BaseObjectCollList();
		#endregion

		#region public Methods
		/// <summary>
		/// Method creates a list of roofsurfaces including claddings, living areas and outer cladding areas.
		/// </summary>
		/// <param name="preview"> Parameter specifies if the list should be shown in the print-preview.</param>
		/// <returns></returns>
		public bool CreateRoofSurfaceList(bool preview)
		{
			try
			{
				// arraylist for all the roofs
				ArrayList stories = new ArrayList();

				// variable to store the ordernumber of the story
				int n = 1;

				foreach (BaseRoofShape roof in this.roofsInStory)
				{
					// storyname
					string name = ResourceHelper.GetString("strRoof") + " " + n.ToString();

					//cStory-class contains claddings, livingareas and outside claddings
					cStory ConnectRoofsToStory = new cStory(name, roof.ParentStory.DialogTitle, false);

					// Get outline of parent story
					Poly2List outline = roof.ParentStory.GetOutlineContours();

					// The three lists are built independently from the same roof polygons; only
					// the living and outer lists are clipped against the outline.
					ConnectRoofsToStory.claddings = CreateRoofPolygons(roof, outline, eFinishRoofSurfaceTyp.claddingArea);
					ConnectRoofsToStory.livingAreas = CreateRoofPolygons(roof, outline, eFinishRoofSurfaceTyp.livingArea);
                    ConnectRoofsToStory.outerAreas = CreateRoofPolygons(roof, outline, eFinishRoofSurfaceTyp.outsideArea);

					// Each roof is added before its dormers, so the preview receives a roof
					// followed directly by its own dormers.
					stories.Add(ConnectRoofsToStory);
                    
                    // Dormers are searched recursively below the roof, and their numbering
                    // restarts at 1 for every roof.
                    BaseObjectCollList dormers = ((AECElement)roof).FindChildren(typeof(BaseDormerShape), true);
					int j = 1;

					foreach (BaseDormerShape dormer in dormers)
					{
						cStory DormersInRoof = new cStory(ResourceHelper.GetString("strDormer") + " " + j.ToString(), dormer.ParentStory.DialogTitle, true);

						Poly3List outlineOfDormer = dormer.GetBasePolygon(dormer.Roof, 0);

						if (outlineOfDormer != null)
						{
							Poly2List temp = new Poly2List();

							foreach (Poly3 poly in outlineOfDormer)
							{
								temp.Add(new Poly2(poly, Brivelin.CyMath.Util.AxisType.Z));
							}
							// The dormer's base polygon replaces the outline variable itself, so
							// later dormers of this roof fall back to the previous dormer's
							// outline whenever their own base polygon is null.
							outline = temp;
						}

						DormersInRoof.claddings = CreateRoofPolygons(dormer, outline, eFinishRoofSurfaceTyp.claddingArea);
                        DormersInRoof.livingAreas = CreateRoofPolygons(dormer, outline, eFinishRoofSurfaceTyp.livingArea);
                        DormersInRoof.outerAreas = CreateRoofPolygons(dormer, outline, eFinishRoofSurfaceTyp.outsideArea);

						DormersInRoof.parentName = name;

						stories.Add(DormersInRoof);

						j++;
					}

					n++;
				}

				if (preview == true)
				{
					RoofSurfaceListPreviewDlg dlg = new RoofSurfaceListPreviewDlg(stories);
					dlg.ShowDialog();
				}

				return true;
			}
			catch (Exception e)
			{
				// Any failure, including one raised inside the preview dialog, is logged and
				// reported as false instead of being thrown.
				Logging.Log(this, e.StackTrace, LoggingType.Error);

				return false;
			}
		}
		#endregion

		#region internal Methods
		/// <summary>
		/// Returns the difference with the outline for outsideArea and the intersection for
		/// livingArea; any other type, or an empty polygon or outline, gives an empty list.
		/// </summary>
		internal Poly2List CreateLivingAreaListFinish(eFinishRoofSurfaceTyp type, Poly2 roofPolygon, Poly2List holePolygonList)
		{
			Poly2List resultList = new Poly2List();

			// The guard applies only when both arguments are null; when just one is null, the
			// exception is caught and logged, and the empty list is returned.
			if (roofPolygon == null && holePolygonList == null)
				return resultList;

			try
			{
				if (type == eFinishRoofSurfaceTyp.outsideArea)
				{
					if (roofPolygon.PointCount > 0 && holePolygonList.Count > 0)
					{
						// The difference removes the outline from the roof surface and keeps the
						// part that lies outside it.
						Poly2List t = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, new Poly2Ex(roofPolygon), holePolygonList);

						if (t != null)
						{
							resultList.AddRange(t);
						}
					}
				}
				else if (type == eFinishRoofSurfaceTyp.livingArea)
				{
					if (roofPolygon.PointCount > 0 && holePolygonList.Count > 0)
					{
						// The intersection keeps the part of the roof surface that lies inside the
						// storey outline.
						Poly2List t = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, new Poly2Ex(roofPolygon), holePolygonList);

						if (t != null)
						{
							resultList.AddRange(t);
						}
					}
				}

				return resultList;
			}
			catch (Exception e)
			{
				Logging.Log(null, e.StackTrace, LoggingType.Error);

				return resultList;
			}
		}

		/// <summary>
		/// Method creates the polygons for the roofsurface.
		/// </summary>
		/// <param name="surface">Parameter specifies the current roofsurface.</param>
		/// <param name="polyList">Parameter contains the polygons (holes).</param>
		/// <returns>Returns the roof surface polygon.</returns>
		internal Poly3List CreateOuterCladdingListFinish(Poly2List polyList, CyRoofSurface surface)
		{
			try
			{
				Poly3List resultList = new Poly3List();

				#region Compute Plane
				Matrix34 m = surface.Crease.ComputeMatrix();
				// The plane normal is the transformed Z axis of the crease matrix and is not
				// normalised; it is only used for the vertical piercing.
				PlanePN p = new PlanePN(m.Origin, m.MultNormalNotNormalize(new Vector3(0, 0, 1)));
				#endregion

				Poly2 surfaceposition = GetRoofSurfacePos(surface);

				Poly2List roofPolysTotal = CreateLivingAreaListFinish(eFinishRoofSurfaceTyp.outsideArea, surfaceposition, polyList);

				#region Create Surface with holes
				foreach (Poly2 temp in roofPolysTotal)
				{
					CyRoofSurface s = new CyRoofSurface();

					foreach (Vector2 v in temp.Points)
					{
						Vector3 vec = Vector3.PiercingVertialWidthPlane(new Vector3(v.x, v.y, 0), p.Point, p.Normal);
						s.Points.Add(new CyRoofEdge(vec.x, vec.y, vec.z, new CyRoofEdgeInfo(surface)));
					}

					#region Create holes Roof
					if (surface.Holes != null)
					{
						Poly2List holePolyList = new Poly2List();

						foreach (Poly3 poly in surface.Holes)
						{
							Poly2 t2D = GetRoofSurfacePos((CyRoofSurface)poly);
							if (t2D != null)
							{
								if (t2D.Points.Count > 2)
								{
									holePolyList.Add(t2D);
								}
							}
						}

						// n counts every projected hole, including skipped ones, so the tag stored
						// on a hole's first point is its index in holePolyList.
						int n = 0;
						foreach (Poly2 hole in holePolyList)
						{
							// Each hole is stored as the part of the clipped polygon that lies
							// inside that hole.
							Poly2List holeParts = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, temp, hole);

							if (holeParts == null || holeParts.Count == 0)
							{
								n++;
								continue;
							}

							CyRoofSurface hdp = new CyRoofSurface();

							foreach (Poly2 p2 in holeParts)
							{
								foreach (Vector2 v in p2.Points)
								{
									Vector3 vec = Vector3.PiercingVertialWidthPlane(new Vector3(v.x, v.y, 0), p.Point, p.Normal);
									hdp.Points.Add(new CyRoofEdge(vec.x, vec.y, vec.z, new CyRoofEdgeInfo(surface)));
								}
							}

							// A hole that misses this part of the surface gives an empty clip and
							// is skipped above.
							hdp.Points[0].Tag = n;

							if (hdp != null)
							{
								if (hdp.PointCount > 2)
								{
									// Pieces with an area of 0.0001 or less are dropped as
									// degenerate, for example slivers left over from clipping.
									if (hdp.Area > 0.0001)
									{
										s.AddHole(hdp);
									}
								}
							}

							n++;
						}
					}
					#endregion

					if (s != null)
					{
						if (s.PointCount > 2)
						{
							if (s.Area > 0.0001)
							{
								resultList.Add(s);
							}
						}
					}
				}
				#endregion

				return resultList;
			}
			catch (Exception e)
			{
				Logging.Log(null, e.StackTrace, LoggingType.Error);

				return null;
			}
		}

		/// <summary>
		/// Method creates the polygons for the roofsurface.
		/// </summary>
		/// <param name="surface">Parameter specifies the current roofsurface.</param>
		/// <param name="polyList">Parameter contains the polygons (holes).</param>
		/// <returns>Returns the roof surface polygon.</returns>
		internal Poly3List CreateLivingAreaListFinish(Poly2List polyList, CyRoofSurface surface)
		{
			try
			{
				Poly3List resultList = new Poly3List();

				#region Compute Plane
				Matrix34 m = surface.Crease.ComputeMatrix();
				PlanePN p = new PlanePN(m.Origin, m.MultNormalNotNormalize(new Vector3(0, 0, 1)));
				#endregion

				Poly2 surfaceposition = GetRoofSurfacePos(surface);

				Poly2List roofPolysTotal = CreateLivingAreaListFinish(eFinishRoofSurfaceTyp.livingArea, surfaceposition, polyList);

				#region Create Surface with holes
				foreach (Poly2 temp in roofPolysTotal)
				{
					CyRoofSurface s = new CyRoofSurface();

					foreach (Vector2 v in temp.Points)
					{
						Vector3 vec = Vector3.PiercingVertialWidthPlane(new Vector3(v.x, v.y, 0), p.Point, p.Normal);
						s.Points.Add(new CyRoofEdge(vec.x, vec.y, vec.z, new CyRoofEdgeInfo(surface)));
					}

					#region Create holes Roof
					if (surface.Holes != null)
					{
						Poly2List holePolyList = new Poly2List();

						foreach (Poly3 poly in surface.Holes)
						{
							Poly2 t2D = GetRoofSurfacePos((CyRoofSurface)poly);
							if (t2D != null)
							{
								if (t2D.Points.Count > 2)
								{
									holePolyList.Add(t2D);
								}
							}
						}

						int n = 0;
						foreach (Poly2 hole in holePolyList)
						{
							Poly2List holeParts = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, temp, hole);

							if (holeParts == null || holeParts.Count == 0)
							{
								n++;
								continue;
							}

							CyRoofSurface hdp = new CyRoofSurface();

							foreach (Poly2 p2 in holeParts)
							{
								foreach (Vector2 v in p2.Points)
								{
									Vector3 vec = Vector3.PiercingVertialWidthPlane(new Vector3(v.x, v.y, 0), p.Point, p.Normal);
									hdp.Points.Add(new CyRoofEdge(vec.x, vec.y, vec.z, new CyRoofEdgeInfo(surface)));
								}
							}

							hdp.Points[0].Tag = n;

							if (hdp != null)
							{
								if (hdp.PointCount > 2)
								{
									if (hdp.Area > 0.0001)
									{
										s.AddHole(hdp);
									}
								}
							}

							n++;
						}
					}
					#endregion

					if (s != null)
					{
						if (s.PointCount > 2)
						{
							if (s.Area > 0.0001)
							{
								resultList.Add(s);
							}
						}
					}
				}
				#endregion

				return resultList;
			}
			catch (Exception e)
			{
				Logging.Log(null, e.StackTrace, LoggingType.Error);

				return null;
			}
		}

		/// <summary>
		/// Method creates a roof surface with his needed values.
		/// </summary>
		/// <param name="roof">Parameter contains the roof.</param>
		/// <param name="outline">Parameter contains the outline of the parent story.</param>
		/// <param name="type">Parameter specifies if the needed list is the claddinglist, livingarealist or outsidecladdinglist.</param>
		/// <returns>Returns an ArrayList.</returns>
		ArrayList CreateRoofPolygons(AECRoofElement roof, Poly2List outline, eFinishRoofSurfaceTyp type)
		{
			try
			{
				ArrayList c = new ArrayList();
                
				// The cladding case adds the whole polygon list as a single entry, while the other
				// cases add one Poly3List per roof plane; consumers see a different nesting depth.
				Poly3List ebenen = roof.GetRoofPolygons(roof.Roof);

				switch (type)
				{
					case (eFinishRoofSurfaceTyp.claddingArea):
						{
							c.Add(ebenen);
							return c;
						}
					case (eFinishRoofSurfaceTyp.livingArea):
						{
							foreach (Poly3 ebene in ebenen)
							{
								// Assumes every roof polygon is a CyRoofSurface; any other type
								// throws, and the method returns null.
								CyRoofSurface surface = (CyRoofSurface)ebene;
								// This can return null, which DeletePolysWithLessPointsThan3
								// tolerates; the null entry is still added to the result.
								Poly3List livingAreas = CreateLivingAreaListFinish(outline, surface);
								DeletePolysWithLessPointsThan3(livingAreas);
								c.Add(livingAreas);
							}
							return c;
						}
					case (eFinishRoofSurfaceTyp.outsideArea):
						{
							foreach (Poly3 ebene in ebenen)
							{
								CyRoofSurface ebene2 = (CyRoofSurface)ebene;
								Poly3List temp2 = CreateOuterCladdingListFinish(outline, ebene2);
								DeletePolysWithLessPointsThan3(temp2);
								c.Add(temp2);
							}
							return c;
						}
					default:
						// Unknown types return null, which the caller stores as the list for that
						// category.
						return null;
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e.StackTrace, LoggingType.Error);

				return null;
			}
		}

		/// <summary>
		/// Method deletes Polygons with less points than 3.
		/// </summary>
		/// <param name="temp"></param>
		internal static void DeletePolysWithLessPointsThan3(Poly3List temp)
		{
			if (temp != null)
			{
				Poly3List w = new Poly3List();

				#region split polygons
				// Polygons are collected first and removed afterwards, because removing from a
				// list while iterating over it with foreach would throw.
				foreach (Poly3 p in temp)
				{
					if (p.PointCount < 3)
					{
						w.Add(p);
					}
				}
				#endregion

				#region remove polygons with less than 3 points
				foreach (Poly3 p in w)
				{
					temp.Remove(p);
				}
				#endregion
			}
		}

		/// <summary>
		/// Method projects a polygon onto the xy-plane.
		/// </summary>
		/// <param name="surface">Parameter contains the polygon.</param>
		/// <returns>Returns the projected polygon.</returns>
		internal static Poly2 GetRoofSurfacePos(Poly3 surface)
		{
			Poly2 result = new Poly2();

			foreach (Vector3 v in surface.Points)
			{
				result.Points.Add(new Vector2(v.x, v.y));
			}

			return result;
		}

		/// <summary>
		/// Method draws the list.
		/// </summary>
		/// <param name="eles">Parameter specifies the contents of the list.</param>
		/// <param name="clr"> Parameter specifies the colour of the list.</param>
		/// <returns>Returns the bitmap.</returns>
		public static Bitmap DrawIt(Poly2List eles, Color clr, int sizeX, int sizeY)
		{
			try
			{
				Poly2List copy = new Poly2List();

				foreach (Poly2 element in eles)
				{
					copy.Add(element.Clone() as Poly2);
				}

				Bitmap _bitmap = new Bitmap(sizeX, sizeY);
				_bitmap.MakeTransparent(Color.White);

				Graphics g = Graphics.FromImage(_bitmap);
				g.SmoothingMode = SmoothingMode.AntiAlias;

				BBox2 highKingAndLowKing = copy.GetBBox();

				Vector2 middle = highKingAndLowKing.GetCenter();

				#region Command: ALL
				foreach (Poly2 p2 in copy)
				{
					p2.Translate(-middle.x, -middle.y);
				}
				#endregion

				#region Command: MAX ZOOM
				// A zero-width or zero-height bounding box, for example a single line, gives an
				// infinite factor here.
				double fx = sizeX / highKingAndLowKing.Width;
				double fy = sizeY / highKingAndLowKing.Height;
				double scaleFactor = fx;

				if (fx > fy)
				{
					scaleFactor = fy;
				}
				#endregion

				#region Command: ALL
				foreach (Poly2 p2 in copy)
				{
					p2.Scale(scaleFactor, scaleFactor);
				}

				double xOfBitmap = sizeX / 2.0;
				double yOfBitmap = sizeY / 2.0;

				foreach (Poly2 p2 in copy)
				{
					p2.Translate(xOfBitmap, yOfBitmap);
				}
				#endregion

				DrawElements(g, copy, clr);

				// Flipping vertically turns the drawing's y-up coordinates into the bitmap's
				// y-down rows; the 180-degree rotation combined with the X flip amounts to a
				// vertical flip.
				_bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);	

				return _bitmap;
			}
			catch (Exception e)
			{
				Logging.Log(null, e.StackTrace, LoggingType.Error);

				return null;
			}
		}

		/// <summary>
		/// Method fills and outlines the given polygons.
		/// </summary>
		/// <param name="g">Parameter contains the graphics to draw on.</param>
		/// <param name="elements">Parameter contains the polygons.</param>
		/// <param name="alwaysThisColor">Parameter specifies the fill colour.</param>
		public static void DrawElements(Graphics g, Poly2List elements, Color alwaysThisColor)
		{
			try
			{
				foreach (Poly2 p2 in elements)
				{
					//  Create points that define polygon.
					System.Drawing.Point[] currentlyUp = new System.Drawing.Point[p2.Points.Count];
					int j = 0;

					foreach (Vector2 v in p2.Points)
					{
						// Coordinates are truncated to whole pixels.
						System.Drawing.Point curr = new System.Drawing.Point((int)v.x, (int)v.y);
						currentlyUp[j] = curr;
						j++;
					}

					if (p2[0].Tag != null)
					{
						Bitmap tex = p2[0].Tag as Bitmap;

						if (tex != null)
						{
							g.FillPolygon(new TextureBrush(tex), currentlyUp);
						}
						else if (alwaysThisColor == Color.Transparent)
						{
							// The Tag is used as the fill colour only when Color.Transparent is
							// passed; a Tag that is neither a Bitmap nor a Color throws here.
							g.FillPolygon(new SolidBrush((Color)p2[0].Tag), currentlyUp);
						}
						else
						{
							g.FillPolygon(new SolidBrush(alwaysThisColor), currentlyUp);
						}
					}
					else if (alwaysThisColor.IsEmpty==false)
					{
						g.FillPolygon(new SolidBrush(alwaysThisColor), currentlyUp);
					}
					else
					{
						g.FillPolygon(new SolidBrush(Color.White), currentlyUp);
					}

					if (p2[1].Tag is Color)
					{
						g.DrawPolygon(new Pen((Color)p2[1].Tag), currentlyUp);
					}
					else
					{
						g.DrawPolygon(new Pen(Color.Black), currentlyUp);
					}
				}
			}
			catch (Exception e)
			{
				Logging.Log(null, e.StackTrace, LoggingType.Error);
			}
		}
		#endregion

		#region public Properties
		public BaseObjectCollList RoofCollection
		{
			set
			{
				roofsInStory = value;
			}
			get
			{
				return roofsInStory;
			}
		}

		public BaseObjectCollList StoryCollection
		{
			set
			{
				stories = value;
			}
			get
			{
				return stories;
			}
		}
		#endregion

		#region public overrides from BaseObject
		/// <summary>
		/// Method copies the values of a roofsurfacelistdata to another roofsurfacelistdata.
		/// </summary>
		/// <param name="destination"> Parameter shows what is copied to where.</param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
				throw new BaseArgumentNullException("destination");

			if (destination == this)
				return;

			RoofSurfaceListData data = destination as RoofSurfaceListData;

			if (!(destination is RoofSurfaceListData))
				throw new BaseArgumentException("Parameter 'destination' is not of type 'RoofSurfaceListData'.");

			base.CopyValuesTo(destination);

			data.roofsInStory = this.roofsInStory;
		}

		/// <summary>
		/// Method adds the following pages:
		/// - ReportDataPage
		/// - PreviewListPage
		/// </summary>
		/// <param name="args">Parameter contains the previous page.</param>
		/// <returns>Returns false if args are null.</returns>
		public override bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
				return false;

			ReportDataPage ReportDataPage = new ReportDataPage();
			ReportDataPage.TreeImage = ResourceHelper.LoadBitmap("imgExport16.png", 16);
			ReportDataPage.ListImage = ResourceHelper.LoadBitmap("imgExport32.png", 32);
			ReportDataPage.SetDataReference(this);
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(ReportDataPage);
			else
				args.PageContainer.PageNodes.Add(ReportDataPage);

			RoofSurfaceListPage PreviewListPage = new RoofSurfaceListPage();
			PreviewListPage.TreeImage = ResourceHelper.LoadBitmap("imgPreviewList16.png", 16);
			PreviewListPage.ListImage = ResourceHelper.LoadBitmap("imgPreviewList32.png", 32);
			PreviewListPage.Text = ResourceHelper.GetString("strPreviewList");
			PreviewListPage.SetDataReference(this);
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(PreviewListPage);
			else
				args.PageContainer.PageNodes.Add(PreviewListPage);

			return true;
		}

		/// <summary>
		/// Method clones this roofsurfacelistdata.
		/// </summary>
		/// <returns></returns>
		public override Object Clone()
		{
			return new RoofSurfaceListData(this);
		}
		#endregion
	}
}
