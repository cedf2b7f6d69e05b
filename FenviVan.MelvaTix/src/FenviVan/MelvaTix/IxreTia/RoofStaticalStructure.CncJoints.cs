/*
 * Places automatic CNC machining on a roof's beams: horizontal drillings through tie pieces and
 * the rafters they cross, and birdmouths, markings and drillings where tie pieces meet horizontal
 * purlins. PlaceCncJointsAutomatic drives the run. It rebuilds manually shaped elements after
 * their automatic CNC clients are removed, then places rafter birdmouths, hip/valley birdmouths
 * and finally tie-piece joints. Each placement is requested by firing AECEvents.FireOnPlaceCnc
 * with an event parameter object flagged as automatic. Elements whose machining may have changed
 * are collected in the shared constuctAgainList, which is recreated at the start of a run and
 * rebuilt at its end.
 */
using System;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;

using Brivelin.CyAEC.Elements;

using Brivelin.CyUtil;
using Brivelin.CyGUI;

using FenviVan.RennotraCAM.NcStruct.CAM.Drilling;
using FenviVan.RennotraCAM.NcStruct.CAM.Marking;
using FenviVan.RennotraCAM.NcStruct.CAM.Birdmouths;

using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Beams;

using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia {
public partial class RoofStaticalStructure {
/// <summary>
/// Builds one horizontal drill axis along the common perpendicular of the tie piece and rafter rays
/// and fires it for the rafter page, then the tie page, then the neighbour page if one is given.
/// Returns false without firing when the diameter is below 0.001, there is no perpendicular, its
/// foot lies outside either ray, or the axis is not horizontal. An exception is logged and also
/// gives false.
/// </summary>
private bool PlaceRafterDrilling (double cutProjection, double drillDiameter, Brivelin.CyNcStruct.NcNode tiePieceNode, Brivelin.CyNcStruct.NcNode neighbourNode, Brivelin.CyNcStruct.NcNode rafterNode) {
try { if ( drillDiameter < 0.001 ) {
 return false;
}
Brivelin.CyNcStruct.CAM.NcPage tiePiecePage = new Brivelin.CyNcStruct.CAM.NcPage ( tiePieceNode, (Brivelin.CyNcStruct.eRefPageTyp) 1, false );
Brivelin.CyNcStruct.CAM.NcPage rafterPage = new Brivelin.CyNcStruct.CAM.NcPage ( rafterNode, (Brivelin.CyNcStruct.eRefPageTyp) 1, false );
Brivelin.CyNcStruct.CAM.NcPage neighbourPage = null;
// Both rays are taken at y = sizeY * 0.5 and z = 0 of their pages.
Brivelin.CyNcStruct.Lib3D.RayXYZ tieRay = tiePiecePage.GetRay (tiePiecePage.sizeY * 0.5, 0.0);
Brivelin.CyNcStruct.Lib3D.RayXYZ rafterRay = rafterPage.GetRay (rafterPage.sizeY * 0.5, 0.0);
Brivelin.CyNcStruct.Lib3D.RayXYZ plumbLine = Brivelin.CyNcStruct.Lib3D.RayXYZ.GetPlumbLine (tieRay, rafterRay);
if ( (object) plumbLine == null ) {
 return false;
}
// The foot of the perpendicular must lie between 0 and Dir.Length on each ray. For example, a
// rafter ray of length 4000 with a lambda of 4200 ends before the foot, so no drilling is made.
double rafterLambda = Brivelin.CyNcStruct.Lib3D.RayXYZ.GetLambdaPlumb (rafterRay, plumbLine.Org);
if ( rafterLambda < 0.0 || rafterLambda > rafterRay.Dir.Length ) {
 return false;
}
double tieLambda = Brivelin.CyNcStruct.Lib3D.RayXYZ.GetLambdaPlumb (tieRay, plumbLine.Org);
if ( tieLambda < 0.0 || tieLambda > tieRay.Dir.Length ) {
 return false;
}
// A near-zero perpendicular means the rays meet at z = 0 and give no axis direction. The tie ray
// is moved to the tie's top face (sizeZ) and the perpendicular is recomputed, failing if it is
// still degenerate.
if ( plumbLine.Dir.Length < 0.0001 ) {
 tieRay = tiePiecePage.GetRay (tiePiecePage.sizeY * 0.5, tiePiecePage.sizeZ);
 plumbLine = Brivelin.CyNcStruct.Lib3D.RayXYZ.GetPlumbLine (tieRay, rafterRay);
 if ( (object) plumbLine == null ) {
 return false;
}
if ( plumbLine.Dir.Length < 0.0001 ) {
 return false;
}
}
Brivelin.CyMath.Vector3 direction = Vector3.Normalize ( plumbLine.Dir );
// Only axes whose unit direction has |z| up to 1E-05 are accepted, so every drilling made here is
// horizontal.
if ( Util.Abs ( direction.z ) > 1E-05 ) {
 return false;
}
if ( (object) neighbourNode != null ) {
 neighbourPage = new Brivelin.CyNcStruct.CAM.NcPage ( neighbourNode, (Brivelin.CyNcStruct.eRefPageTyp) 1, false );
}
// The four points are where the axis crosses the tie's bottom and top faces, and the bottom and
// top faces of the neighbour when one is given, otherwise those of the rafter.
Brivelin.CyMath.Vector3[] points = new Brivelin.CyMath.Vector3 [4];
Brivelin.CyMath.PlanePN tieBottom = tiePiecePage.GetPlaneXY (0.0);
Brivelin.CyMath.PlanePN tieTop = tiePiecePage.GetPlaneXY (tiePiecePage.sizeZ);
points[0] = plumbLine.InterSection ( tieBottom );
points[1] = plumbLine.InterSection ( tieTop );
if ( (object) neighbourPage == null ) {
Brivelin.CyMath.PlanePN bottomPlane = rafterPage.GetPlaneXY (0.0);
Brivelin.CyMath.PlanePN topPlane = rafterPage.GetPlaneXY (rafterPage.sizeZ);
points[2] = plumbLine.InterSection ( bottomPlane );
points[3] = plumbLine.InterSection ( topPlane );
}
else {
Brivelin.CyMath.PlanePN bottomPlane = neighbourPage.GetPlaneXY (0.0);
Brivelin.CyMath.PlanePN topPlane = neighbourPage.GetPlaneXY (neighbourPage.sizeZ);
points[2] = plumbLine.InterSection ( bottomPlane );
points[3] = plumbLine.InterSection ( topPlane );
}
double lambda = 0.0;
double minLambda = 1E+99;
double maxLambda = -1E+99;
// The extreme lambdas give the drill span. For example, lambdas -60, 60, -80 and 80 trim the axis
// to run from -80 to 80 along the unit direction.
for ( long index = (long) 0; index < (long) 4; index++ ) {
 lambda = Brivelin.CyNcStruct.Lib3D.RayXYZ.GetLambdaPlumb (plumbLine, points[index]);
if ( lambda < minLambda) {
 minLambda = lambda;
}
if ( lambda > maxLambda) {
 maxLambda = lambda;
}
}
// The trimmed span is only used when both ends lie within ±100. Otherwise the plumb line itself is
// drilled.
if ( minLambda > -100.0 && maxLambda < 100.0 ) {
 plumbLine = new Brivelin.CyNcStruct.Lib3D.RayXYZ(true, ( plumbLine.Org + (direction * minLambda)), ( plumbLine.Org + (direction * maxLambda)));
}
// One event object is shared by all fires, and only ncPage is switched before each FireOnPlaceCnc,
// so every page receives the same axis and diameter.
FenviVan.RennotraCAM.NcStruct.CAM.Drilling.ParaDrillingEvent drillingEvent = new FenviVan.RennotraCAM.NcStruct.CAM.Drilling.ParaDrillingEvent ( (Brivelin.CyNcStruct.CAM.NcPage) null, plumbLine, drillDiameter);
drillingEvent.isAutoCnc = true;
AECEventArgs eventArgs = new AECEventArgs((object) drillingEvent, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
drillingEvent.ncPage = rafterPage;
AECEvents.FireOnPlaceCnc ( this, eventArgs );
drillingEvent.ncPage = tiePiecePage;
AECEvents.FireOnPlaceCnc ( this, eventArgs );
if ( (object) neighbourPage != null ) {
 drillingEvent.ncPage = neighbourPage;
AECEvents.FireOnPlaceCnc ( this, eventArgs );
}
return true;
 }
catch(Exception ex) {
 Brivelin.CyUtil.Logging.Log ( this, ex );
return false;
}
}
/// <summary>
/// Finds the tie piece's axis data through the Tag of its Bough's ray, then drills the rafters on
/// both cut planes. This happens at most once per tie piece and its neighbour. drillRafterPlaced is
/// set before the template and cut-info checks, so a tie piece skipped for those reasons is not
/// retried in the same run. Returns true once both sides were tried, whether or not any drilling
/// was placed.
/// </summary>
private bool PlaceRafterDrillings (FenviVan.MelvaTix.Elements.Beams.BeamTiePiece tiePiece, Brivelin.CyCore.Collections.BaseObjectCollList handled) {
try { Brivelin.CyNcStruct.Lib3D.RayXYZ boughRay = tiePiece.Bough.Tag as Brivelin.CyNcStruct.Lib3D.RayXYZ;
if ( (object) boughRay == null ) {
 return false;
}
TiePieceAxData tieInfo = boughRay.Tag as TiePieceAxData;
if ( tieInfo == (TiePieceAxData) null ) {
 return false;
}
if ( tieInfo.drillRafterPlaced ) {
 return false;
}
if ( tiePiece.IsManuel ( ComponentManuelFlags.removed_CNC ) ) {
 return false;
}
tieInfo.drillRafterPlaced = true;
if ( tieInfo.tiePieceTemplate.CreateDrillRafter == false ) {
 return false;
}
TiePieceCutInfo cutInfo = tieInfo.cutInfo;
if ( cutInfo == (TiePieceCutInfo) null ) {
 return false;
}
Brivelin.CyNcStruct.NcNode rafterNode = null;
Brivelin.CyNcStruct.NcNode tieNode = tieInfo.parentTiePice.Bough;
Brivelin.CyNcStruct.NcNode neighbourNode = null;
// The parent tie piece is queued for rebuilding before any drilling is attempted, so it is rebuilt
// even when none succeeds.
if ( constuctAgainList.Contains ( tieInfo.parentTiePice ) == false ) {
 constuctAgainList.Add ( tieInfo.parentTiePice );
}
// Marking the neighbour as placed makes the later call for the neighbour return early, so the
// shared drilling is made once per pair. A neighbour with removed CNC cancels the drilling for
// both.
if ( tieInfo.neighBour != (TiePieceAxData) null && (object) tieInfo.neighBour.parentTiePice != null ) {
 if ( tieInfo.neighBour.parentTiePice.IsManuel ( ComponentManuelFlags.removed_CNC ) ) {
 return false;
}
neighbourNode = tieInfo.neighBour.parentTiePice.Bough;
tieInfo.neighBour.drillRafterPlaced = true;
if ( constuctAgainList.Contains ( tieInfo.neighBour.parentTiePice ) == false ) {
 constuctAgainList.Add ( tieInfo.neighBour.parentTiePice );
}
}
double cutProjection = tieInfo.tiePieceTemplate.CutProjection;
double drillDiameter = tieInfo.tiePieceTemplate.DrillDiameterRafter;
// Side 0 uses mPlane1 and side 1 uses mPlane2. Each plane's Tag gives the rafter beam, which is
// queued for rebuilding only when its drilling was placed.
for ( int side = 0; side < 2; side++ ) {
CutPlaneData planeInfo = null;
if ( side == 0 && (object) cutInfo.mPlane1 != null ) {
 planeInfo = cutInfo.mPlane1.Tag as CutPlaneData;
}
if ( side == 1 && (object) cutInfo.mPlane2 != null ) {
 planeInfo = cutInfo.mPlane2.Tag as CutPlaneData;
}
if ( planeInfo != (CutPlaneData) null ) {
if ( planeInfo.parentBeam.IsManuel ( ComponentManuelFlags.removed_CNC ) == false ) {
 rafterNode = planeInfo.parentBeam.Bough;
if ( PlaceRafterDrilling ( cutProjection, drillDiameter, tieNode, neighbourNode, rafterNode ) ) {
if ( constuctAgainList.Contains ( planeInfo.parentBeam ) == false ) {
 constuctAgainList.Add ( planeInfo.parentBeam );
}
}
}
}
}
return true;
 }
catch(Exception ex) {
 Brivelin.CyUtil.Logging.Log ( this, ex );
return false;
}
}
/// <summary>
/// Compares the tie piece's height band with each purlin's, taking the ray origin's z as the top
/// face and top minus CrossSectionHeight as the bottom. When the bands overlap and the axes pass
/// within 1.01 times the larger height, a positive depth gives a birdmouth and a depth near zero
/// gives a marking. A drilling follows if the template asks for one. Returns true if any fire left
/// returnedData set.
/// </summary>
private bool PlacePurlinJoints (FenviVan.MelvaTix.Elements.Beams.BeamTiePiece tiePiece, Brivelin.CyNcStruct.Lib3D.RayXYZArray purlinRays) {
try { if ( tiePiece.IsManuel ( ComponentManuelFlags.removed_CNC ) == true ) {
 return false;
}
Brivelin.CyNcStruct.Lib3D.RayXYZ tieRay = tiePiece.Bough.Tag as Brivelin.CyNcStruct.Lib3D.RayXYZ;
if ( (object) tieRay == null ) {
 return false;
}
TiePieceAxData tieInfo = tieRay.Tag as TiePieceAxData;
if ( tieInfo == (TiePieceAxData) null ) {
 return false;
}
double tolerance = 0.001;
double tieTop = tieRay.Org.z;
double tieBottom = tieRay.Org.z - tiePiece.CrossSectionHeight;
bool placed = false;
AECEventArgs eventArgs = new AECEventArgs((object) null, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
foreach ( Brivelin.CyNcStruct.Lib3D.RayXYZ purlinRay in  purlinRays.Rays ) {
FenviVan.MelvaTix.Elements.Beams.BeamPurlin purlin = purlinRay.Tag as FenviVan.MelvaTix.Elements.Beams.BeamPurlin;
if ( purlin.IsManuel ( ComponentManuelFlags.removed_CNC ) == false ) {
 double purlinTop = purlinRay.Org.z;
double purlinBottom = purlinRay.Org.z - purlin.CrossSectionHeight;
bool overlaps = false;
double depth = 0.0;
// Case one is a tie top inside the purlin band: purlin top 3000, bottom 2840 and tie top 2900 give
// depth 60. Case two is tried only if case one fails, with the tie bottom inside the band: a tie
// bottom of 2950 gives depth 3000 - 2950 = 50.
if ( tieTop > purlinBottom - tolerance && tieTop < purlinTop - tolerance ) {
 depth = tieTop - purlinBottom;
overlaps = true;
}
if ( !overlaps ) {
if ( tieBottom < purlinTop + tolerance && tieBottom > purlinBottom + tolerance ) {
 depth = purlinTop - tieBottom;
overlaps = true;
}
}
if ( overlaps ) {
// For example, heights of 160 and 200 allow the axes to be up to 202 apart.
double maxDistance = Brivelin.CyMath.Util.Max ( tiePiece.CrossSectionHeight, purlin.CrossSectionHeight ) * 1.01;
if ( Brivelin.CyNcStruct.Lib3D.RayXYZ.InterSectionTwoLines ( tieRay, purlinRay, maxDistance, 0.001 ) != (Brivelin.CyMath.Vector3) null ) {
if ( depth > 0.001 ) {
 eventArgs.data = new FenviVan.RennotraCAM.NcStruct.CAM.Birdmouths.ParaBirdmouthEvent ( (FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement) tiePiece, (FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement) purlin, true );
((FenviVan.RennotraCAM.NcStruct.CAM.Birdmouths.ParaBirdmouthEvent) eventArgs.data).isAutoCnc = true;
AECEvents.FireOnPlaceCnc ( this, eventArgs );
if ( eventArgs.returnedData != (object) null ) {
 placed = true;
}
}
else {
if ( Brivelin.CyMath.Util.Abs ( depth ) < 0.001 ) {
 eventArgs.data = new FenviVan.RennotraCAM.NcStruct.CAM.Marking.ParaMarkingEvent ( purlin, tiePiece );
((FenviVan.RennotraCAM.NcStruct.CAM.Marking.ParaMarkingEvent) eventArgs.data).isAutoCnc = true;
AECEvents.FireOnPlaceCnc ( this, eventArgs );
if ( eventArgs.returnedData != (object) null ) {
 placed = true;
}
}
}
if ( tieInfo.tiePieceTemplate.CreateDrillPurlin == true ) {
 eventArgs.data = new FenviVan.RennotraCAM.NcStruct.CAM.Drilling.ParaDrillingEvent ( tiePiece, purlin, tieInfo.tiePieceTemplate.DrillDiameterPurlin );
((FenviVan.RennotraCAM.NcStruct.CAM.Drilling.ParaDrillingEvent) eventArgs.data).isAutoCnc = true;
AECEvents.FireOnPlaceCnc ( this, eventArgs );
if ( eventArgs.returnedData != (object) null ) {
 placed = true;
}
}
}
}
}
}
return placed;
 }
catch(Exception ex) {
 Brivelin.CyUtil.Logging.Log ( this, ex );
return false;
}
}
/// <summary>
/// Collects horizontal purlin axes. Then, for each roof section with tie pieces, it joins those tie
/// pieces with the purlins running parallel to the section's reference edge. Purlins are chosen by
/// direction only, so one purlin can be offered to several sections. Returns true unless an
/// exception is logged.
/// </summary>
private bool PlacePurlinJoints (Brivelin.CyCore.Collections.BaseObjectCollList purlins) {
try { Brivelin.CyNcStruct.Lib3D.RayXYZArray purlinRays = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
foreach ( FenviVan.MelvaTix.Elements.Beams.BeamPurlin purlin in  purlins ) {
Brivelin.CyMath.Matrix34 matrix = purlin.Bough.ComputeGlobalMatrix();
// The ray runs from the purlin's global origin to the point at its length along local x, and its
// Tag carries the purlin for the per-tie-piece overload.
Brivelin.CyNcStruct.Lib3D.RayXYZ purlinRay = new Brivelin.CyNcStruct.Lib3D.RayXYZ(true, matrix.Origin, matrix.MultPointX(purlin.NcBeamProperties.Length), (object)purlin);
if ( Util.Abs ( purlinRay.Dir.z ) < 0.0001 ) {
 purlinRays.Add ( purlinRay );
}
}
foreach ( FenviVan.MelvaTix.Elements.Roof.BaseRoofSection section in  roof.FindChildren ( typeof (FenviVan.MelvaTix.Elements.Roof.BaseRoofSection), true) ) {
Brivelin.CyCore.Collections.BaseObjectCollList tiePieces = section.FindChildren ( typeof (FenviVan.MelvaTix.Elements.Beams.BeamTiePiece), true);
if ( tiePieces.Count >= 1 ) {
Brivelin.CyMath.Vector3 edgeDirection = Vector3.Normalize ( new RayXYZ ( section.SectionProperties.Data.ReferenceEdge, null ).Dir );
Brivelin.CyNcStruct.Lib3D.RayXYZArray sectionRays = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
foreach ( Brivelin.CyNcStruct.Lib3D.RayXYZ ray in  purlinRays.Rays ) {
// A value of ||dot| - 1| below 1E-05 accepts purlins running either way along the edge.
if ( Util.Abs ( Util.Abs ( Vector3.DotProduct ( edgeDirection, Vector3.Normalize ( ray.Dir ) ) ) - 1 ) < 1E-05 ) {
 sectionRays.Add ( ray );
}
}
bool placed = false;
foreach ( FenviVan.MelvaTix.Elements.Beams.BeamTiePiece tiePiece in  tiePieces ) {
if ( PlacePurlinJoints ( tiePiece, sectionRays ) ) {
if ( !constuctAgainList.Contains ( tiePiece )) {
 constuctAgainList.Add ( tiePiece );
}
 placed = true;
}
}
// When any tie piece in the section got a joint, every purlin offered to that section is queued
// for rebuilding, not only the joined ones.
if ( placed ) {
foreach ( Brivelin.CyNcStruct.Lib3D.RayXYZ sectionRay in  sectionRays.Rays ) {
if ( constuctAgainList.Contains ( sectionRay.Tag as BaseObject ) == false ) {
 constuctAgainList.Add ( sectionRay.Tag as BaseObject );
}
}
}
}
}
return true;
 }
catch(Exception ex) {
 Brivelin.CyUtil.Logging.Log ( this, ex );
return false;
}
}
/// <summary>
/// Rafter drillings are placed for every tie piece under the roof before the purlin joints. An
/// exception reaching this level is logged and ends the step.
/// </summary>
private void PlaceTiePieceJoints (BaseObjectCollList purlins) {
try { BaseObjectCollList  tiePieces = roof.FindChildren(typeof (BeamTiePiece), true);
BaseObjectCollList handled = new BaseObjectCollList();
foreach ( BeamTiePiece tiePiece in  tiePieces ) {
PlaceRafterDrillings ( tiePiece, handled );
}
PlacePurlinJoints ( purlins );
 }
catch(Exception ex) {
 Brivelin.CyUtil.Logging.Log ( this, ex );
    }
}
/// <summary>
/// RemoveAutoCncClients runs as a side effect of the filter. Because of short-circuiting, it runs
/// only on elements that passed both flag tests.
/// </summary>
internal BaseObjectCollList FindManualGeometricalElements () {
BaseObjectCollList elements = new BaseObjectCollList();
foreach ( BaseObject child in  roof.FindChildren(null, true) ) {
if ( child is FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement ) {
FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement element = child as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement;
Brivelin.CyNcStruct.NcNode node = element.Bough;
// Only manually shaped elements that keep their CNC and had automatic CNC clients removed are returned.
if ( element.IsManuel ( ComponentManuelFlags.geometrical ) && !element.IsManuel ( ComponentManuelFlags.removed_CNC ) && RemoveAutoCncClients ( node, null ) == true ) {
 elements.Add ( element );
}
}
}
return elements;
}
public bool PlaceCncJointsAutomatic () {
// The list is recreated on each run because the placement methods only append to it.
try { constuctAgainList = new BaseObjectCollList();
BaseObjectCollList  purlins;
// Manual elements are rebuilt after their automatic clients are removed and before any new
// automatic joints are placed.
foreach ( Brivelin.CyCore.BConstructionalElement element in  this.FindManualGeometricalElements() ) {
 element.ConstructSolidGeometry();
}
 purlins = roof.FindChildren(typeof (BeamPurlin), true);
PlaceAllRafterBirdmouths ( purlins );
PlaceAllHipValleyBirdmouths ( purlins );
PlaceTiePieceJoints ( purlins );
// Each queued element is cast to BConstructionalElement and rebuilt once, because additions to the
// list skip elements already in it.
foreach ( BaseObject element in  constuctAgainList ) {
 ( (Brivelin.CyCore.BConstructionalElement) element).ConstructSolidGeometry();
}
return true;
 }
catch(Exception ex) {
 Brivelin.CyUtil.Logging.Log ( this, ex );
return false;
}
}
}
}
