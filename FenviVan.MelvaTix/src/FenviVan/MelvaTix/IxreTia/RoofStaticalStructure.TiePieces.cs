/*
 * Derives tie-piece axes for each roof data pair, clips them against chimney replacement openings
 * layer by layer, and builds trimmer and packing pieces around each opening.
 * TiePiecesCreateAxisArray is the entry point. It splits the rafter pairs into raw axes per
 * template and hands them to the grouping overload of TiePieceGetBoundaryPoly3. That overload
 * sorts axes into layers and calls the per-layer overload. The per-layer overload clips the axes
 * in a frame built on the section's reference edge, records a cut plane at each clipped end, and
 * then calls TiePieceTransformCoordinates once per opening. Other methods turn finished axes into
 * beam nodes, and turn existing tie-piece components back into axes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Database;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Beams;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Managers;

using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.IxreTia
{
	#region class RoofStaticalStructure

	public partial class RoofStaticalStructure
	{
		#region Einschnürpfetten (TiePiece) Berechnung

		/// <summary>
		/// Builds the trimmer and packing pieces for one opening outline in one tie-piece layer
		/// and appends their axes to axList. outline must carry RoofSectionBoundariesData in its Tag. Any
		/// exception is logged and swallowed, so axList may be left partly filled.
		/// </summary>
		private void TiePieceTransformCoordinates(Matrix34 				childToGlobalParent, Poly3 outline, int tiePieceIndex, RayXYZArray tiePieceAxList, ref RayXYZArray axList) 
		{
			try 
            {
                // The inverse maps existing manual joint boughs back into the child frame (see
                // TiePieceTran below).
                Matrix34 globalParentToChild = Matrix34.Invert(childToGlobalParent);

				RoofSectionBoundariesData	data = outline.Tag as RoofSectionBoundariesData;

				// The loop has no break, so if several tie-piece replacement properties exist, the
				// last one wins.
				TimberReplacementProperties rp = null;
				foreach(BaseProperties prp in ((BaseObject)data.chimney).Properties)
				{
					TimberReplacementProperties p = prp as TimberReplacementProperties;
                    if (p != null && p.Type == eReplacementTypes.TiePiece)
                    {
                        rp = p;
                    }
                }

				Crease	cData	= data.crease.CreaseProperties.Data;

				// These defaults are the rafter cross-section. The replacement properties may
				// overwrite them, and the layer template may overwrite them again.
				double	trimmerWidth	= cData.Rafter.Width;
				double	trimmerHeight	= cData.Rafter.Height;
				double	packWidth		= cData.Rafter.Width;
				double	packHeight		= cData.Rafter.Height;

				// Without a tie-piece replacement property the method returns and builds nothing
				// for this outline.
				if(rp != null)
				{
					trimmerWidth	= rp.TrimmerJoistWidth;
					if(!rp.TrimmerJoistRafterHeight)		
					{
						trimmerHeight = rp.TrimmerJoistHeight;
					}

					packWidth = rp.PackedPieceWidth;
					if(!rp.PackedPieceRafterHeight)		
					{
						packHeight = rp.PackedPieceHeight;
					}
                }
				else
				{
					return;
				}

				// rp is only ever assigned a property whose Type is TiePiece, so this test reduces
				// to "templates exist". When they do, the layer's template sets both trimmer and
				// packing sizes to the same width and height.
				if(rp.Type == eReplacementTypes.TiePiece && cData.TiePieces.Count > 0)
				{
					trimmerWidth	= cData.TiePieces[tiePieceIndex].Width;
					trimmerHeight	= cData.TiePieces[tiePieceIndex].Height;
					packWidth		= cData.TiePieces[tiePieceIndex].Width;
					packHeight		= cData.TiePieces[tiePieceIndex].Height;
				}

				BaseChimney chimney = data.chimney;

				// Searches the whole crease subtree for trimmer joints. The filter below keeps
				// only those for this chimney and this layer.
				BaseObjectCollList		bojColl		= data.crease.FindChildren(typeof(BeamTrimmerJoint), true);

				BeamTrimmerJoint		jTop	= null;
				BeamTrimmerJoint		jBtm	= null;
				BeamTrimmerJoint		jLeft	= null;
				BeamTrimmerJoint		jRight	= null;

				foreach (BaseObject boj in bojColl)
				{
					BeamTrimmerJoint o = (boj as BeamTrimmerJoint);
					// The bough's Position attribute picks the slot. A later matching joint
					// overwrites an earlier one for the same position.
					if(o.HasReferenceToReplacement(chimney) && o.IsTiePieceTrimmer && o.TiePieceLayerIndex == tiePieceIndex)
					{
						if(o.Bough.Attributes.Find("Position").mVal == "Top")
						{
							jTop	= o;
						}
						else if(o.Bough.Attributes.Find("Position").mVal == "Btm")
						{
							jBtm	= o;
						}
						else if(o.Bough.Attributes.Find("Position").mVal == "Lft")
						{
							jLeft	= o;
						}
						else if(o.Bough.Attributes.Find("Position").mVal == "Rgt")
						{
							jRight	= o;
						}
					}
				}


				// New nodes hang under one logical "replacement" node of a fresh tree, not under
				// the roof's own structure.
				NcTree	ncTree = new NcTree();
				NcNode	ncNode = ncTree.Root.CreateLogicalNode("replacement");

				string	strTrimmer		= Brivelin.CyAEC.ResourceHelper.GetString("strTrimmerJoist");
				string	strPackingPiece	= Brivelin.CyAEC.ResourceHelper.GetString("strPackingPiece");

				Vector2 pTrimmer		= new Vector2(trimmerWidth, trimmerHeight);
				Vector2 pPack			= new Vector2(packWidth, packHeight);

				// The outline is already in the horizontal reference-edge frame, so x runs along
				// the edge and y across it.
				BBox3	bbox3			= outline.GetBBox();

				#region horizontale/vertikale Wechselzwischenstücke
				
				// XL-Achse über gesamte Wechselzwischenstückbreite
				RayXYZ	axLeft	= null;
				RayXYZ	axRight	= null;

				// The horizontal pieces start at the outline's left edge and span its width. Both
				// may grow below when neighbouring axes are found.
				double	axLFactor = bbox3.min.x;
				double	axWFactor = bbox3.Width;

				double	inLength = 0.0;
				double	inWidth  = 0.0;

				// TiePieceFindAxis fills axLeft/axRight with neighbouring tie-piece axes and gives
				// the overhangs inLength (left) and inWidth (right).
				this.TiePieceFindAxis(trimmerWidth, tiePieceAxList, bbox3.min.x, bbox3.max.x, out axLeft, out axRight, out inLength, out inWidth);

				// Worked example: bbox x from 2.0 to 3.0, inLength 0.3 and inWidth 0.2 give a
				// start of 1.7 and a length of 1.0 + 0.3 + 0.2 = 1.5, so the piece ends at 3.2.
				// Overhangs of 0.00001 or less are ignored.
				if(axLeft != null && inLength > 0.00001)
				{
					axLFactor	-= inLength;
					axWFactor	+= inLength;
				}
				if(axRight != null && inWidth > 0.00001)
				{
					axWFactor	+= inWidth;
				}

				// Each ray carries its CrossingFlags as Tag. The flags later receive the created
				// node in step 2.
				CrossingFlags fTop		= new CrossingFlags(eTrimmerLocation.top, data.crease, data.chimney, jTop, tiePieceIndex); 
				CrossingFlags fBtm		= new CrossingFlags(eTrimmerLocation.bottom, data.crease, data.chimney, jBtm, tiePieceIndex); 
				CrossingFlags fLeft		= new CrossingFlags(eTrimmerLocation.left, data.crease, data.chimney, jLeft, tiePieceIndex); 
				CrossingFlags fRight	= new CrossingFlags(eTrimmerLocation.right, data.crease, data.chimney, jRight, tiePieceIndex); 

				// The names are reused: from here axLeft is the top trimmer and axRight the bottom
				// one. Offsetting by half the trimmer width keeps the outer face flush with the
				// bbox edge.
				axLeft = new RayXYZ(false, 
									new Vector3(axLFactor, bbox3.max.y - 0.5 * trimmerWidth, 0.0), 
									new Vector3(axWFactor, 0.0, 0.0), fTop);
				axRight = new RayXYZ(false, 
									new Vector3(axLFactor, bbox3.min.y + 0.5 * trimmerWidth, 0.0), 
									new Vector3(axWFactor, 0.0, 0.0), fBtm);

				// YL-Achse zwischen den horizontalen WZStücken
				RayXYZ	axTop	= null;
				RayXYZ	axBtm	= null;

				// The vertical pieces fit between the horizontal ones. Example: depth 1.0 and
				// packHeight 0.12 give a start at min.y + 0.12 and a length of 0.76.
				double	ayLFactor = bbox3.min.y + packHeight;
				double	ayHFactor = bbox3.Depth - 2.0 * packHeight;

				// If 0.1 or less would remain, no vertical pieces are made at all.
				if(ayHFactor > 0.1)
				{
					// A left packing piece exists only if the left overhang exceeds packHeight.
					// Its axis then sits half a packHeight outside the bbox, which is the same for
					// the right side.
					if(inLength > packHeight)
						axTop = new RayXYZ(false, 
										new Vector3(bbox3.min.x - 0.5 * packHeight, ayLFactor, 0.0), 
										new Vector3(0.0, ayHFactor, 0.0), fLeft);

					if(inWidth > packHeight)
						axBtm = new RayXYZ(false, 
										new Vector3(bbox3.max.x + 0.5 * packHeight, ayLFactor, 0.0), 
										new Vector3(0.0, ayHFactor, 0.0), fRight);	
				}
			
				#endregion

				NcNode ncTop		= null;
				NcNode ncBtm		= null;
				NcNode ncLeft		= null;
				NcNode ncRight		= null;

				// The same pattern repeats for each position. An automatic position gets a new
				// node only if TiePieceNeedsNewTrimmer says so. A manual position reuses its
				// existing joint's bough. Otherwise the slot stays null and no piece is emitted.
				if(!rp.GeometricManuelTop && TiePieceNeedsNewTrimmer(jTop)) 
				{
					ncTop  = TiePieceCreateNode(strTrimmer, ncNode, axLeft, pTrimmer, 10023);
					if(ncTop != null) 
						TiePieceAddAttributes(ncTop, tiePieceIndex, "Top");
				}
				else if(rp.GeometricManuelTop && jTop != null) 
				{
					ncTop = TiePieceTran(globalParentToChild, axLeft, jTop.Bough);
				}

				if(!rp.GeometricManuelBtm && TiePieceNeedsNewTrimmer(jBtm)) 
				{
					ncBtm  = TiePieceCreateNode(strTrimmer, ncNode, axRight, pTrimmer, 10023);
					if(ncBtm != null) 
						TiePieceAddAttributes(ncBtm, tiePieceIndex, "Btm");
				}
				else if(rp.GeometricManuelBtm && jBtm != null) 
				{
					ncBtm  = TiePieceTran(globalParentToChild, axRight, jBtm.Bough);
				}

				if(!rp.GeometricManuelLft && TiePieceNeedsNewTrimmer(jLeft)) 
				{
					// axTop/axBtm may still be null here when the size tests above failed. The
					// null checks on the returned node guard the attribute step.
					ncLeft = TiePieceCreateNode(strPackingPiece, ncNode, axTop, pPack, 10022);
					if(ncLeft != null) 
						TiePieceAddAttributes(ncLeft, tiePieceIndex, "Lft");
				}
				else if(rp.GeometricManuelLft && jLeft != null) 
				{
					ncLeft = TiePieceTran(globalParentToChild, axTop, jLeft.Bough);
				}

				if(!rp.GeometricManuelRgt && TiePieceNeedsNewTrimmer(jRight)) 
				{
					ncRight = TiePieceCreateNode(strPackingPiece, ncNode, axBtm, pPack, 10022);
					if(ncRight != null) 
						TiePieceAddAttributes(ncRight, tiePieceIndex, "Rgt");
				}
				else if(rp.GeometricManuelRgt && jRight != null) 
				{
					ncRight = TiePieceTran(globalParentToChild, axBtm, jRight.Bough);
				}

				// Rays - Liste zur Weitergabe (Ergebnis): nur angelegte WZ Stücke verwenden
				NcBaseObjCollection rayColl = new NcBaseObjCollection();

				// Only created or reused nodes go on to the coordinate transform and the output.
				if(ncTop != null)	rayColl.Add(ncTop);
				if(ncBtm != null)	rayColl.Add(ncBtm);
				if(ncLeft != null)	rayColl.Add(ncLeft);
				if(ncRight != null)	rayColl.Add(ncRight);

				#region 1. Transformation der Koordinaten in den global parent

				foreach(NcNode obj in rayColl)
				{
					// The node geometry moves by its own matrix composed with the parent
					// transform. The Tag ray is transformed separately below.
					Matrix34	boughMtx = obj.Matrix * childToGlobalParent;
					obj.TransformCoordinates(true, boughMtx);

					RayXYZ		ray	= obj.Tag as RayXYZ;
					if(ray != null)
					{
						// The Tag is saved and set on the new ray explicitly, so the CrossingFlags
						// survive the ray transform.
						Object		ncTag	= ray.Tag;
						RayXYZ		newRay	= RayXYZ.TransCoordinates(ray, childToGlobalParent);
						newRay.Tag		= ncTag;
						obj.Tag			= newRay;
					}
				}


				#endregion
				#region 2. Transferieren der NcNodes in die Rays (Vereinigung)

				// das NcNode Objekt jetzt in die RayTagList einfügen
				foreach(NcNode node in rayColl)
				{
					// Each node's Tag is expected to be a RayXYZ whose Tag is CrossingFlags.
					// Linking the node into the flags lets consumers of axList reach the node from
					// the ray.
					RayXYZ		ray	= node.Tag as RayXYZ;
					CrossingFlags flags = ray.Tag as CrossingFlags;
						flags.ncNode = node;
					axList.Add(ray);
				}

				#endregion

			}
			catch(Exception e) 
			{
				// Errors are logged and swallowed, so rays added before the failure stay in
				// axList.
				Logging.Log(this, e);
			}
		}
	
		/// <summary>
		/// These Position strings are the same values the joint search in
		/// TiePieceTransformCoordinates compares against.
		/// </summary>
		private void TiePieceAddAttributes(NcNode ncNode, int layerIndex, string position) 
		{
			try 
			{
				ncNode.Attributes.Add(new NcAttribute("TiePieceLayer", layerIndex.ToString(), false));
				ncNode.Attributes.Add(new NcAttribute("Position", position, false));
			}
			catch(Exception e)
            {
                Logging.Log(this, e);
            }
		}

		private void TiePieceGetBoundaryPoly3(DataPair dataPair, ref RayXYZArray axList, ref RayXYZArray trimmerAxList)
		{
			// With no replacement holes, axList is returned unchanged, without grouping or
			// clipping.
			Poly3List holes = dataPair.GetChimneyReplacementHoles();
			if(holes.Count < 1)
			{
				return;
			}

			// Achsen je Zangen-/Laschenlage gruppieren
			List<RayXYZArray>	layerAxes	= new List<RayXYZArray>();
			// templates and layerAxes are parallel lists: entry i of templates owns ray list i.
			// Rays whose Tag is not RoofTiePiecesData join no layer and are dropped from the
			// result.
			TiePieceCollection	templates	= new TiePieceCollection();

			foreach(RayXYZ ray in axList.Rays)
			{
				RoofTiePiecesData tiePieceData = ray.Tag as RoofTiePiecesData;
				if(tiePieceData != null)
				{
					int index = templates.IndexOf(tiePieceData.tiePieceTemplate);
					if(index >= 0)
					{
						layerAxes[index].Add(ray);
					}
					else
					{
						templates.Add(tiePieceData.tiePieceTemplate);
						RayXYZArray layer = new RayXYZArray();
						layer.Add(ray);
						layerAxes.Add(layer);
					}
				}
			}

			RayXYZArray result = new RayXYZArray();

			for(int layerIndex = 0; layerIndex < layerAxes.Count; layerIndex++)
			{
				// Layer height equals support height plus roof level plus template height.
				// Example: 2.5 + 0.0 + 0.2 gives 2.7.
				double	layerZ			= templates[layerIndex].SupportHeight + roof.GetLevelZ() + templates[layerIndex].Height;
				// Ridge straps are clipped but get no trimmers or packing pieces.
				bool	createTrimmers	= !(templates[layerIndex].Type == eTiePieceType.eRidgeStraps);

				// The position of the layer in this local grouping is passed on as the layer
				// index.
				TiePieceGetBoundaryPoly3(createTrimmers, holes, dataPair, layerZ, layerIndex, layerAxes[layerIndex], ref trimmerAxList);

				// Layers clipped down to nothing add nothing. The result is concatenated in
				// first-seen template order.
				if(layerAxes[layerIndex].Count > 0)
				{
					result.AddRange(layerAxes[layerIndex]);
				}
			}

			axList = result;
		}

		private void TiePieceGetBoundaryPoly3(bool createTrimmers, Poly3List boundaries, DataPair dataPair, double layerZ, int layerIndex, RayXYZArray axList, ref RayXYZArray trimmerAxList)
		{
			// The frame comes from the first section's reference edge, lifted to the layer height.
			Line3 referenceLine = dataPair.mSec1.SectionProperties.Data.ReferenceEdge;
			Matrix34 orig2Axis = (Matrix34.Translation(0.0, 0.0, layerZ) * Matrix34.FromTwoPoints(referenceLine.p1, referenceLine.p2)) * Matrix34.RotationZ(0.0, -1.0);
			Matrix34 axis2Orig = Matrix34.Invert(orig2Axis);

			// transformiere die Achsen-Referenz entgegengesetzt zur eigentumlichen Ebene
			// d.h. 'ZURÜCK ZUR STANDARD YZ-EBENE'
			RayXYZArray transposedRayList = new RayXYZArray();
			
			foreach(RayXYZ ray in axList.Rays)
			{
				// Rays and outlines are both mapped into the same frame, so the clipping compares
				// them in one coordinate system.
				transposedRayList.Add(RayXYZ.TransCoordinates(ray, axis2Orig));
			}

			// transformiere das Polygon entgegengesetzt zur eigentumlichen Ebene
			Poly3List transposedBoundaries = new Poly3List();

			foreach(Poly3 poly3 in boundaries)
			{
				Poly3 transposedPoly = new Poly3(poly3);
				transposedPoly.Transform(new Matrix4(axis2Orig));
				transposedBoundaries.Add(transposedPoly);
			}

			// JETZT DIE BOUNDARIES MIT DEN YZ - AXEN CLIPPEN!!!!
			RayXYZArray clippResult = AxisClipping.ClippAxisList(transposedRayList, transposedBoundaries, true);

			// NUN DIE SOURCE AXEN UPDATEN
			if(clippResult != null && clippResult.Count > 0)
			{
				// Alten Achsen werden gelöscht
				axList.Rays.Clear();

				// zurück zum original Achsensystem getauscht
				foreach(RayXYZ ray in clippResult.Rays)
				{
					// The layer's rays are replaced only when clipping returns rays. A null or
					// empty result leaves the unclipped rays in axList.
					axList.Add(RayXYZ.TransCoordinates(ray, orig2Axis));
				}

				{
					// The edges come from the untransformed outlines projected to 2D. An outline
					// with n points gives n edges, the last one closing back to the first point.
					Line2List line2List = new Line2List();

					foreach(Poly3 poly3 in boundaries)
					{
						for(int i = 0; i < poly3.Points.Count; i++)
						{
							int index = i + 1;

							if(index >= poly3.Points.Count)
							{
								index = 0;
							}

							line2List.Add(new Line2(new Vector2(poly3.Points[i]), new Vector2(poly3.Points[index])));
						}
					}

					// WICHTIG:
					// Tag-Daten (RoofTiePiecesData) müssen vor Zuweisung der Schnittebenen neu erzeugt sein!
					foreach(RayXYZ rayd in axList.Rays)
					{
						// Each ray gets its own data object before cut planes are written.
						// Otherwise rays that reference one shared object would overwrite each
						// other's cut info.
						RoofTiePiecesData tiePieceData = rayd.Tag as RoofTiePiecesData;
						if(tiePieceData != null)
						{
							rayd.Tag = tiePieceData.CloneSpecial();
						}
					}

					foreach(RayXYZ rayt in axList.Rays)
					{
						RoofTiePiecesData tiePieceData = rayt.Tag as RoofTiePiecesData;
						Line2 axLine = new Line2(new Vector2(rayt.Org), new Vector2(rayt.End));

						foreach(Line2 clipLine in line2List)
						{
							// The first non-parallel outline edge that holds the ray's start
							// point, end points included, defines plane 1. Its normal is the edge
							// direction turned +90° in plan. Example: edge direction (1,0) gives
							// normal (0,1,0).
							if(!clipLine.IsParallelTo(axLine) && axLine.p1.OnLineSegment(clipLine.p1, clipLine.p2, true))
							{
								Vector2 pLine = clipLine.p2 - clipLine.p1;

								tiePieceData.cutInfo.mPlane1.Point		= rayt.Org.Clone() as Vector3;
								tiePieceData.cutInfo.mPlane1.Normal	= Vector3.Normalize(new Vector3(-pLine.y, pLine.x, 0.0));
								tiePieceData.cutInfo.mClippObj1		= clipLine;
								break;
							}
						}

						foreach(Line2 clipLine in line2List)
						{
							// Plane 2 is found the same way for the ray's end point, taking the
							// first matching edge.
							if(!clipLine.IsParallelTo(axLine) && axLine.p2.OnLineSegment(clipLine.p1, clipLine.p2, true))
							{
								Vector2 pLine = clipLine.p2 - clipLine.p1;

								tiePieceData.cutInfo.mPlane2.Point		= rayt.End;
								tiePieceData.cutInfo.mPlane2.Normal	= Vector3.Normalize(new Vector3(-pLine.y, pLine.x, 0.0));
								tiePieceData.cutInfo.mClippObj2		= clipLine;
								break;
							}
						}
					}
				}
			}

			// The trimmers use a second frame taken straight from the reference edge, without the
			// layer lift or the extra Z rotation used for clipping.
			if(createTrimmers)
			{
				// 1. Tansformation zur liegenden Fläche
				Matrix34 ax2Orig = Matrix34.FromTwoPoints(referenceLine.p1, referenceLine.p2);
				Matrix34 orig2Ax = Matrix34.Invert(ax2Orig);

				RayXYZArray horzAxeList = new RayXYZArray();

				foreach(RayXYZ ray in axList.Rays)
				{
					horzAxeList.Add(RayXYZ.TransCoordinates(ray, orig2Ax));
				}

				// The horizontal axes are aligned before they serve as neighbour references in
				// TiePieceFindAxis.
				TiePieceAlignAxes(horzAxeList);

				// 2. Transposition der liegenden boundaries
				Poly3List horzBoundaries = new Poly3List();

				foreach(Poly3 poly in boundaries)
				{
					Poly3 transposedPoly = new Poly3(poly);
					transposedPoly.Transform(new Matrix4(orig2Ax));
					horzBoundaries.Add(transposedPoly);
				}

				// 3. Die Parzelle auf die Lagenhöhe transponieren
				ax2Orig = Matrix34.Translation(0.0, 0.0, layerZ) * ax2Orig;

				// 4. Wechsel und Füllstücke je Öffnung anlegen
				foreach(Poly3 poly in horzBoundaries)
				{
					// ax2Orig now includes the lift to layerZ, so the pieces built for each
					// opening land at the layer height. All openings and layers append to the same
					// trimmerAxList.
					TiePieceTransformCoordinates(ax2Orig, poly, layerIndex, horzAxeList, ref trimmerAxList);
				}
			}
		}

		/// <summary>
		/// Passing null applies no section filter, so every data pair is processed.
		/// </summary>
		public bool TiePiecesCreateAxisArray(out RayXYZArray tiePieceAxList, out RayXYZArray trimmerAxList)
		{
			return TiePiecesCreateAxisArray(null, out tiePieceAxList, out trimmerAxList);
		}

		public bool TiePiecesCreateAxisArray(BaseRoofSection baseSection, out RayXYZArray tiePieceAxList, out RayXYZArray trimmerAxList)
		{
			// Both lists are created before the try, so the out parameters are valid even when
			// false is returned.
			tiePieceAxList	= new RayXYZArray();
			trimmerAxList	= new RayXYZArray();

			try 
			{
				foreach(DataPair dataPair in this.ImportDataPairs())
				{
					// Es können auch andere Komponenten wie z.B. Gauben verwendet werden.
					// Die Wechselzwischenstücke sollen zum Gaubendach keine Aufrichtspfetten hinzufügen
					bool	addDummyAxis	= false;

					// For shed dormers of type A, trimmers are still computed, but the tie-piece
					// axes are left out of the result.
					if(dataPair.mSec1 != null && dataPair.mSec1.Parent is BaseDormer)
					{
						BaseDormer dormer = dataPair.mSec1.Parent as BaseDormer;
						if(dormer.DormerProperties.Typ == eDormerTypes.DormerShedTypeA)
						{
							addDummyAxis = true;
						}
					}

					RafterPairList pairList = dataPair.CreateRafterPairs();
					if(pairList != null)
					{
						// With a section filter, only RafterOrthoPair entries count. A pair is
						// kept if the section is mSec1, mSec2 or one of its extra sections.
						if(baseSection != null)
						{
							if(!(dataPair is RafterOrthoPair))
								continue;

							bool hasSection = false;
							foreach (IBaseObject obj in (((RafterOrthoPair)dataPair).mExtSections))
							{
								BaseRoofSection extSection = (BaseRoofSection)obj;

								if(extSection != null && extSection.Equals(baseSection))
								{
									hasSection = true;
									break;
								}
							}

							if(!(((RafterOrthoPair)dataPair).mSec1).Equals(baseSection) && 
								!(((RafterOrthoPair)dataPair).mSec2).Equals(baseSection) && !hasSection)
							{
								continue;
							}
						}

						RayXYZArray axArrayl = new RayXYZArray();

						foreach(CreaseData data in pairList)
						{
							// Each crease and each of its templates adds split axes to the same
							// per-pair array. The grouping step then sorts that array into layers
							// again by template.
							foreach(TiePiece tp in data.GetTiePieceTemplates())
							{
								TiePieceRafterPairRefNodesSplitting(data, tp, ref axArrayl);
							}
						}

						this.TiePieceGetBoundaryPoly3(dataPair, ref axArrayl, ref trimmerAxList);

						if(axArrayl.Count > 0 && !addDummyAxis)
						{
							tiePieceAxList.AddRange(axArrayl);
						}
					}
				}

				// The result is true even if TiePieceTransformCoordinates logged and swallowed an
				// error for some opening.
				return true;
					
			}
			catch(Exception e) 
			{
				Logging.Log(this, e);
				// On an exception the lists keep whatever was added before it.
				return false;
			}
		}

		public NcNode TiePieceGetNcNode(RayXYZ axis)
		{
			try 
			{
				// Axes without RoofTiePiecesData yield no node.
				RoofTiePiecesData flags = axis.Tag as RoofTiePiecesData;

				if(flags == null) 
				{
					return null;
				}
				else 
				{
					// The beam runs from Org to End, with length equal to the axis length and the
					// template's width and height as cross-section.
					Matrix34 mtx = Matrix34.FromTwoPoints(axis.Org, axis.End);
									
					NcNode node	= new NcTree().Root.CreateBeamNode(true, ResourceHelper.GetString("strTiePiece"), 
						mtx, eAxisPosture.TopFace, axis.Dir.Length, flags.tiePieceTemplate.Width, flags.tiePieceTemplate.Height, 0);

					if(node != null)
					{
						node.Typ = 10010;
						// The Tag links the node back to its axis.
						node.Tag = axis;
						// A saw cut is placed only at the ends where the clipping step assigned a
						// cut plane.
						if(flags.cutInfo.mPlane1 != null) 
						{
							CncSaws.CNC_PlaceSaw(node, axis.Org, flags.cutInfo.mPlane1, null, 0.0, false);
						}
						if(flags.cutInfo.mPlane2 != null) 
						{
							CncSaws.CNC_PlaceSaw(node, axis.End, flags.cutInfo.mPlane2, null, 0.0, false);
						}
					}
					return node;
				}
			}
			catch(Exception e)
            {
                Logging.Log(this, e);
				return null;
			}
		}

		public BaseObjectCollList TiePiecesInsertIntoRoof(RayXYZArray axisList)
		{
			return TiePiecesInsertIntoRoof(null, axisList);
		}

        /// <summary>
        /// Collects the existing tie-piece components of one section, or of the whole roof when
        /// rSection is null, and excludes copied ones.
        /// </summary>
        internal static BaseObjectCollList TiePiecesGetValidComponents(AECRoofElement roof, BaseRoofSection rSection)
        {
            BaseObjectCollList oldTiePieceList = null;

            if (rSection != null)
            {
                oldTiePieceList = rSection.FindChildren(typeof(BeamTiePiece), true);
            }
            else
            {
                oldTiePieceList = roof.FindChildren(typeof(BeamTiePiece), true);
            }

			// kopierte Wechselzwischenstücke werden entfernt
			BaseObjectCollList copiedComponents = new BaseObjectCollList();

			foreach(BaseObject obj in oldTiePieceList)
			{
				BeamTiePiece tiePieceX	= obj as BeamTiePiece;

				if(tiePieceX.IsManuel(ComponentManuelFlags.copied))
				{
					copiedComponents.Add(tiePieceX);
				}
			}

			// Copied pieces are collected first and removed in a second loop, so the list is not
			// changed while it is being enumerated.
			foreach(BaseObject obj in copiedComponents)
			{
				BeamTiePiece tiePieceY = obj as BeamTiePiece;

				oldTiePieceList.Remove(tiePieceY);
			}

            return oldTiePieceList;
        }

        /// <summary>
        /// Existing non-copied pieces are handed over along with the new axes.
        /// </summary>
        public BaseObjectCollList TiePiecesInsertIntoRoof(BaseRoofSection rSection, RayXYZArray axisList) 
		{
            BaseObjectCollList	oldTiePieceList = TiePiecesGetValidComponents(roof, rSection);

			return TiePiecesInsertIntoRoof(axisList, oldTiePieceList, true);
		}

		private RayXYZ TiePieceTran(BeamTiePiece tiePiece, double stdDepth, Vector3 dir, ref int tempIndex) 
		{
			try 
			{
				Matrix34              boughMtx  = tiePiece.Bough.ComputeGlobalMatrix();

				// The axis runs along the bough's local X for the piece length, and its Tag is the
				// component itself.
				RayXYZ				  axis		= new RayXYZ(true, boughMtx.Origin, boughMtx.MultPointX(tiePiece.NcBeamProperties.Length), tiePiece);

				BaseRoofCrease		  crease	= (tiePiece.Parent as AECElement).FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;

				// Only a TempIndex attribute of zero or more moves the start point. z becomes
				// support height plus template height plus roof level, which is the same sum as
				// layerZ above. Example: 2.5 + 0.2 + 0.0 gives 2.7. Only Org.z changes, not the
				// end point.
				if(tiePiece.Bough.Attributes.GetValue("TempIndex", ref tempIndex))
				{
					if(tempIndex >= 0)
					{
						TiePiece tiePieceX = crease.CreaseProperties.Data.TiePieces[tempIndex];
						axis.Org.z = tiePieceX.SupportHeight + tiePieceX.Height + stdDepth;
					}
					else
					{
						Trace.WriteLine("ACHTUNG: unsinniger Index auf Zange/Lasche");
					}
				}
					// If the attribute is missing, tempIndex keeps the caller's value and the
					// bough height stays.
					return axis;
			}
			catch(Exception e)
			{
				// Failures are logged at debug level, and the caller receives null.
				Logging.Log(this, e, LoggingType.Debug);
				return null;
			}
		}

		private RayXYZArray TiePiecesGetAxisList(BaseObjectCollList objectList)
		{
			// tempIndex is shared by reference across all pieces in the loop, so it carries the
			// last value read.
			int tempIndex = -1;
			
			RayXYZArray rayList = new RayXYZArray();

			double stdDepth = this.roof.GetLevelZ();
			Vector3 dir		= new Vector3(1.0, 0.0, 0.0);

			foreach(BaseObject obj in objectList)
			{
				BeamTiePiece tiePiece = obj as BeamTiePiece;

				// Lasken und Zangen müssen je nach template in der Höhe verschoben werden
				RayXYZ ray1 = this.TiePieceTran(tiePiece, stdDepth, dir, ref tempIndex);
				// Pieces whose conversion failed are skipped, so the result can be shorter than
				// objectList.
				if(ray1 != null) 
				{
					rayList.Add(ray1);
				}
			}

			return rayList;
		}
		#endregion

	}

	#endregion

}
