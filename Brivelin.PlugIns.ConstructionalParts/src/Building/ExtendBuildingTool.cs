/*
 * Interactive tool that moves or stretches a chosen part of the building model. The first three
 * clicked points define a parallelogram, ChooseHittedObjects collects the wall, bearer, roof
 * shape, support, chimney and ceiling objects with a geometry point inside it, and those objects
 * are drawn transparent. The fourth point is the reference point, and mouse moves turn its offset
 * from the cursor into Translation, which ExtendBuildingCursor reads to draw the preview. The
 * fifth point or a successful Finish runs Build, which reshapes every chosen object through the
 * document in one call and then resets the tool for a new selection.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore.Icons;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	public class ExtendBuildingTool : ToolRectangle
	{
		private readonly bool showOptionsControl = false;

		private ChooseType chooseType;
		/// <summary>
		/// Lowest story level or foil working-plane height among the searched stories; handed to
		/// the cursor as its drawing height.
		/// </summary>
		private double minZ;
		/// <summary>
		/// Objects chosen by the last ChooseHittedObjects call; exposed as HittedObjects and
		/// cleared after Build.
		/// </summary>
		private BaseObjectCollList objs = new BaseObjectCollList();
		/// <summary>
		/// Selection parallelogram of four points, built once the third point is placed.
		/// </summary>
		private Poly3 chooseRect = new Poly3();
		/// <summary>
		/// Current offset from the reference point, with z always zero; shared with the cursor
		/// through Translation.
		/// </summary>
		private Vector3 translation = new Vector3();
		private TypeList validTypes = new TypeList();

		public enum ChooseType
		{
			CurrentStory,
			CurrentBuilding,
			AllBuildings
		}

		public ExtendBuildingTool(IViewMap viewMap, Document doc, BFoil foil, string undoText, Cursor cursor,
			Tool.ExclusiveMode exclusiveMode, int nPoints, RectType rectType,
			bool showOptionsControl, ChooseType chooseType)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints, rectType)
		{
			exclusivityMode = ExclusiveMode.Viewman;

			// Checked by IsValidType, which also accepts subclasses of these types.
			validTypes.Add(typeof(BaseWall));
			validTypes.Add(typeof(BaseBearer));
			validTypes.Add(typeof(BaseRoofShape));
			validTypes.Add(typeof(BaseSupport));
			validTypes.Add(typeof(BaseChimney));
			validTypes.Add(typeof(BaseCeiling));

			this.showOptionsControl = showOptionsControl;
			this.chooseType = chooseType;

			// With no cursor passed in, the tool starts with the default cursor; CreateCursor
			// later swaps in ExtendBuildingCursor.
			if (cursor == null)
			{
				CreateDefaultCursor(false);
			}

			startViewMap = viewMap;
		}

		public override void SetStatusbarText()
		{
			// Until the third point is placed, the base status text is shown; after that the bar
			// shows the current point rounded to two decimals.
			if (Count <= 2)
			{
				base.SetStatusbarText();
				return;
			}
			Application.StatusbarText = string.Format("{0} x: {1,6:F2}, y: {2,6:F2}, z: {3,6:F2}",
				ResourceHelper.GetString("strExtendBuildingReferencePoint"),
				Util.Round(CurrentPoint.x, 2),
				Util.Round(CurrentPoint.y, 2),
				Util.Round(CurrentPoint.z, 2));
		}

		protected override Result TransferPoint(Vector3 point)
		{
			// Points clicked in any view manager other than a top view are ignored and the tool
			// keeps waiting.
			if (!(startViewMap.ViewMan is ViewManTopView))
			{
				return Result.Continue;
			}

			Result result = base.TransferPoint(point);

			try
			{
				if (Count == 3)
				{
					// Defining the working area
					chooseRect.Points.Clear();
					chooseRect.Points.AddRange(Points);

					// The fourth corner is Points[2] moved by the vector Points[1] to Points[0].
					// Example: (0,0), (4,0), (4,3) give v1=(-1,0), distance 4, and fourth corner
					// (0,3).
					Vector2 v1 = new Vector2(Points[0] - Points[1]).Normalized();
					Vector2 p1 = new Vector2(Points[2]);
					chooseRect.Points.Add(new Vector3(p1.AddedToPoint(Points[0].GetDistanceTo(Points[1]), v1), Points[2].z));

					result = Result.Continue;

					ChooseHittedObjects();

					// An empty selection ends the tool straight away.
					if (objs.Count == 0)
					{
						result = Result.Finished;
					}
				}

				if (Count == 4)
				{
					ToogleObjetsTransparency(true);

					if (showOptionsControl)
					{
						optionsControl = new ToolExtendBuildingOptionsControl(this, false, false, true);
					}

					CreateCursor();

					// The reference point is copied into translation, which the next mouse move
					// replaces with the offset from that point.
					translation.CopyValuesFrom(point);
				}

				if (Count == 5)
				{
					Build();
					result = Result.Finished;
				}
			}
			catch (BaseException)
			{
			}
			catch (Exception e)
			{
				Logging.Log(this, "TransferPoint", e, LoggingType.Error);
			}
			return result;
		}

		public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);

			// Before the reference point exists there is no translation to follow, so only the
			// base handling runs.
			if (Count <= 3 || Points[3] == null)
			{
				return result;
			}

			UpdateTranslation(CurrentPoint);

			if (optionsControl != null)
			{
				ToolExtendBuildingOptionsControl control = optionsControl as ToolExtendBuildingOptionsControl;
				if (control != null)
				{
					control.CurrentDX = translation.x;
					control.CurrentDY = translation.y;
					control.CurrentDZ = translation.z;
				}
			}

			return result;
		}

		/// <summary>
		/// A normal finish applies the move; an abort only restores the objects' normal
		/// visualization.
		/// </summary>
		public override Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);
			if (!aborted && result == Result.Finished)
			{
				Build();
			}

			if (aborted)
			{
				ToogleObjetsTransparency(false);
			}

			return result;
		}

		/// <summary>
		/// Sets translation to the current point minus the reference point plus ToggleOffset.
		/// Example: reference (2,1,0), current point (5,3,0.5) and zero ToggleOffset give (3,2,0).
		/// </summary>
		public void UpdateTranslation(Vector3 curPoint)
		{
			if (chooseRect == null || Points.Count <= 2 || Points[3] == null)
			{
				return;
			}

			translation.CopyValuesFrom(curPoint - Points[3] + ToggleOffset);
			// Height is dropped, so the move stays horizontal.
			translation.z = 0;
		}

		private void Build()
		{
			// When the undo manager has a current entry, the tool is reset without reshaping
			// anything.
			if (document.DocUndoManager.CurrentEntry != null)
			{
				ToogleObjetsTransparency(false);
				objs.Clear();
				Points.Clear();
				Count = 0;
				CreateCursor();
				return;
			}
			// View managers are disabled during the reshape and re-enabled in finally only if this
			// call disabled them.
			bool reDoViewMen = document.DisableAllViewMans(ViewManEnableToggleFlags.Visu);
			try
			{
				BaseObjectCollList reshapedObjs = new BaseObjectCollList();
				List<BaseObjectEventDataReshaped> reshapeData = new List<BaseObjectEventDataReshaped>();

				foreach (IBaseObject iobj in objs)
				{
					BaseObject obj = (BaseObject)iobj;
					IReshapeable reshapeable = obj as IReshapeable;
					if (reshapeable != null)
					{
						IGeo3D geoData = reshapeable.GeometricData;
						if (geoData != null)
						{
							if (geoData is Line3)
							{
								Line3 origGeoData = new Line3(geoData as Line3);
								Line3 newGeoData = new Line3(origGeoData);

								// A line with both ends inside moves whole; with one end inside
								// only that end moves, stretching the line; with neither inside it
								// is still passed on unchanged.
								if (chooseRect.IsPointInside(origGeoData.p1, true, true) &&
								    chooseRect.IsPointInside(origGeoData.p2, true, true))
								{
									newGeoData.Translate(translation);
								}
								else if (chooseRect.IsPointInside(origGeoData.p1, true, true))
								{
									newGeoData.p1.Translate(translation);
								}
								else if (chooseRect.IsPointInside(origGeoData.p2, true, true))
								{
									newGeoData.p2.Translate(translation);
								}

								reshapedObjs.Add(obj);
								reshapeData.Add(new BaseObjectEventDataReshaped(origGeoData, newGeoData));
								continue;
							}

							if (geoData is Poly3)
							{
								Poly3 origGeoData = new Poly3(geoData as Poly3);
								Poly3 newGeoData = new Poly3(origGeoData);

								// Each polygon vertex inside the rectangle moves, and the rest
								// stay, so the polygon may change shape.
								for (int i = 0; i < origGeoData.PointCount; i++)
								{
									Vector3 point = origGeoData.Points[i];
									if (chooseRect.IsPointInside(point, true, true))
									{
										newGeoData.Points[i].Translate(translation);
									}
								}

								reshapedObjs.Add(obj);
								reshapeData.Add(new BaseObjectEventDataReshaped(origGeoData, newGeoData));
								continue;
							}

							// A point object always moves, since ChooseHittedObjects only picked
							// it when it lay inside the rectangle.
							if (geoData as Vector3 != null)
							{
								Vector3 origGeoData = new Vector3(geoData as Vector3);
								Vector3 newGeoData = new Vector3(origGeoData);
								newGeoData.Translate(translation);

								reshapedObjs.Add(obj);
								reshapeData.Add(new BaseObjectEventDataReshaped(origGeoData, newGeoData));
							}
						}
					}
				}

				// All changes go to the document together, each with its original and new
				// geometry.
				document.ReshapeObjects(reshapedObjs, reshapeData, true);
			}
			finally
			{
				// Runs even if reshaping throws, so the tool always returns to its first point
				// with the default cursor.
				ToogleObjetsTransparency(false);
				objs.Clear();
				Points.Clear();
				Count = 0;
				CreateCursor();

				if (reDoViewMen)
				{
					document.EnableAllViewMans(true);
				}
			}
		}

		private void ChooseHittedObjects()
		{
			if (chooseRect == null || chooseRect.PointCount <= 2)
			{
				return;
			}

			objs.Clear();

			BEnvironment env = AECManager.GetEnvironment(document);
			if (env == null)
			{
				return;
			}

			// Starts high so the first story level or foil height found lowers it.
			minZ = 10000;

			foreach (BBuilding building in env.Buildings)
			{
				// CurrentStory and CurrentBuilding keep only the current building; AllBuildings
				// searches every one, and only CurrentStory also narrows the stories.
				if (chooseType == ChooseType.AllBuildings || building == env.CurrentBuilding)
				{
					foreach (BStory story in building.Stories)
					{
						if (chooseType != ChooseType.CurrentStory || story == building.CurrentStory)
						{
							minZ = Util.Min(minZ, story.Level);
							foreach (IBaseObject iFoil in story.Foils.BaseObjectList)
							{
								BFoil foil = (BFoil)iFoil;
								minZ = Util.Min(minZ, foil.WorkingPlane.PlanePoint.z);
								foreach (IBaseObject iobj in foil.BaseObjectList)
								{
									BaseObject obj = (BaseObject)iobj;
									// Type match: subclasses of the listed types are
									// selected too.
									if (IsValidType(obj.GetType()))
									{
										IReshapeable reshapeable = obj as IReshapeable;
										if (reshapeable != null)
										{
											// Only objects that allow translation are considered.
											if (reshapeable.IsModifiableBy(ReshapeModifications.Translate))
											{
												IGeo3D geoData = reshapeable.GeometricData;
												if (geoData != null)
												{
													Line3 line = geoData as Line3;
													if (line != null)
													{
														// A line is chosen when either end lies inside, and
														// a polygon when any vertex does.
														if (chooseRect.IsPointInside(line.p1, true, true) ||
														    chooseRect.IsPointInside(line.p2, true, true))
														{
															objs.Add(obj);
														}
													}
													else
													{
														Poly3 poly = geoData as Poly3;
														if (poly != null)
														{
															foreach (Vector3 p1 in poly.Points)
															{
																if (chooseRect.IsPointInside(p1, true, true))
																{
																	objs.Add(obj);
																	break;
																}
															}
														}
														else
														{
															Vector3 p1 = geoData as Vector3;
															if (p1 != null && chooseRect.IsPointInside(p1, true, true))
															{
																objs.Add(obj);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the type's base-type chain. Example: a subclass of BaseWall fails on its own type
		/// and matches at BaseWall; a type with no listed ancestor returns false after reaching the
		/// root.
		/// </summary>
		private bool IsValidType(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (validTypes.Contains(t))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sets or clears transparent visualization on each chosen constructional element.
		/// </summary>
		private void ToogleObjetsTransparency(bool transparency)
		{
			bool reDoViewMen = document.DisableAllViewMans(ViewManEnableToggleFlags.Visu);
			try
			{
				foreach (IBaseObject iobj in objs)
				{
					BaseObject obj = (BaseObject)iobj;
					BConstructionalElement plot = obj as BConstructionalElement;
					if (plot != null)
					{
						// Each element is removed and inserted again around the change so view
						// managers rebuild its display.
						document.ViewManRemove(obj, false);
						plot.TransparentVisualization = transparency;
						document.ViewManInsert(obj, false);
					}
				}
			}
			finally
			{
				if (reDoViewMen)
				{
					document.EnableAllViewMans(true);
				}
			}
		}

		private void CreateCursor()
		{
			// Without a reference point or a selection, the default cursor is used.
			if (Points.Count <= 3 || objs == null || objs.Count <= 0)
			{
				CreateDefaultCursor(false);
				return;
			}

			UpdateAllViews(ViewUpdateReason.TransferPointVisual);

			// The cursor gets the reference point and minZ, its drawing height in 3D.
			ExtendBuildingCursor buildingCursor = new ExtendBuildingCursor(this, Points[3], minZ);
			cursor = buildingCursor;

			UpdateAllViews(ViewUpdateReason.OnMouseMove);
		}

		public BaseObjectCollList HittedObjects
		{
			get
			{
				return objs;
			}
		}

		public Poly3 ChooseRect
		{
			get
			{
				return chooseRect;
			}
		}

		public Vector3 Translation
		{
			get
			{
				return translation;
			}
		}
	}
}
