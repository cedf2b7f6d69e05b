/*
 * Registers a solid-modelling plug-in with its host. Initialize first checks the host application,
 * then calls InitImages to load icons and tool ids. It then builds a category of primitive solids,
 * profile-based solids (extrusion, rotation, sweep), subtraction bodies and boolean edit tools,
 * and hands it to the plug-in host. Each leaf tool has a click handler that pushes one or more
 * interactive tools onto the document's ToolStack, sometimes with a chooser tool on top to pick a
 * plane, polygon or object first. Icon indices and tool ids live in static fields that InitImages
 * fills and that the handlers and GetPrimitiveTypeFromGUID read later. A static AddingDialogPages
 * handler builds property pages for solid and subtraction objects by walking their CSG tree
 * recursively.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.CySolid.Csg;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Licensing;
using Brivelin.PlugIns.SolidConstruction.Solids;
using Brivelin.PlugIns.SolidConstruction.Tools;
using System.Drawing;

namespace Brivelin.PlugIns.SolidConstruction
{
	/// <summary>
	/// Implements both the plug-in contract and the licensing contract. Nearly all state is static,
	/// so the static click handlers can read the icon indices and tool ids that Initialize sets up.
	/// </summary>
	public class SolidConstruction : IPlugIn, Brivelin.CyCore.Licensing.ILicenseComponent
	{
		#region IPlugIn Members

		/// <summary>
		/// Builds the whole tool tree in one pass and registers it with the host. The click
		/// handlers, not this method, do the interactive work later.
		/// </summary>
		public void Initialize( IPlugInHost plugInHost )
		{
			// Stop initializing the plug-in if the host app is not the right one.
			if ( !Brivelin.CyCore.Application.AppGuid.Equals( new Guid( "{E0F331B8-49D4-40a5-9260-C1D813E82CE9}" ) ) )
				throw new InvalidHostAppException();

			// Must run before any ToolsData is built. It fills the id_ fields used as tool ids
			// below and the icon indices used as ToolImageIndex. Moved later, the tools would be
			// built with the fields' default values, so every icon index would be 0.
			InitImages();

			// Top-level category. Every tool built below hangs from its CategoryTools list, and
			// the whole tree reaches the host in the single CategoryAddTools call near the end.
			CategoryToolsData constructionToolsData = new CategoryToolsData( ResourceHelper.GetGuid( "SolidConstruction" ) );
			constructionToolsData.CategoryPlugIn = this;
			constructionToolsData.CategoryAndToolsImageList = c_Images;
			constructionToolsData.CategoryImageIndex = iconSolid;
			constructionToolsData.CategoryName = ResourceHelper.GetString( "strCategoryName" );
			constructionToolsData.CategoryToolTipText = constructionToolsData.CategoryName;
			constructionToolsData.CategoryTools = new ToolsDataList();

			ToolsData toolSolid = new ToolsData( ResourceHelper.GetGuid( "ToolSolid" ) );
			// PopupSelection groups the seven primitive tools added to its SubOrHowTools list:
			// box, cone, cylinder, sphere, torus, wedge and pyramid.
			toolSolid.ToolType = ToolsData.TypeOfTool.PopupSelection;
			toolSolid.ToolName = ResourceHelper.GetString( "strToolSolid" );
			toolSolid.ToolTipText = toolSolid.ToolName;
			// Uses the box icon. iconSolid and iconSolidBox are separate image list entries loaded
			// from the same bitmap.
			toolSolid.ToolImageIndex = iconSolidBox;
			toolSolid.SubOrHowTools = new ToolsDataList();
			constructionToolsData.CategoryTools.Add( toolSolid );

			ToolsData toolBox = new ToolsData( id_ToolSolidBox );
			toolBox.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolBox.ToolName = ResourceHelper.GetString( "strToolSolidBox" );
			toolBox.ToolTipText = toolBox.ToolName;
			toolBox.ToolImageIndex = iconSolidBox;
			// The argument matches the two how-tools added below, rectangle and place.
			toolBox.SubOrHowTools = new ToolsDataList( 2 );
			// Links this tool to BaseSolidConstruction objects of the Box primitive via the int
			// value of the enum. Each primitive below repeats the call with its own PrimitiveType.
			toolBox.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Box );
			toolSolid.SubOrHowTools.Add( toolBox );
			// One properties object is registered per primitive type, paired with the
			// AttachToBaseObjectType call above. OnAddingDialogPages later builds pages when its
			// context is a SolidConstructionProperties.
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Box ) );

			// Every primitive gets its own rectangle how-tool instance, but all of them use
			// id_ToolSolidHowRect as id; only the parent tool they are added to differs.
			ToolsData howtoolRectBox = new ToolsData( id_ToolSolidHowRect );
			howtoolRectBox.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectBox.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectBox.ToolTipText = howtoolRectBox.ToolName;
			howtoolRectBox.ToolImageIndex = iconHowRect;
			// OnSolidTool_HowRect maps the Guid it receives to a primitive through
			// GetPrimitiveTypeFromGUID. If that gives Unknown, the handler pushes nothing.
			howtoolRectBox.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolBox.SubOrHowTools.Add( howtoolRectBox );

			// Like the rectangle how-tools, every primitive's place how-tool shares the id
			// id_ToolSolidHowPlace.
			ToolsData howtoolPlaceBox = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlaceBox.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlaceBox.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlaceBox.ToolTipText = howtoolPlaceBox.ToolName;
			howtoolPlaceBox.ToolImageIndex = iconHowPlace;
			// OnSolidTool_HowPlace pushes a single one-point placement tool instead of the
			// rectangle tool plus plane chooser.
			howtoolPlaceBox.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolBox.SubOrHowTools.Add( howtoolPlaceBox );

			// Cone, cylinder, sphere, torus, wedge and pyramid follow the box layout exactly. Each
			// has a primitive tool and a properties registration, then rectangle and place
			// how-tools with the shared ids.
			ToolsData toolCone = new ToolsData( id_ToolSolidCone );
			toolCone.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolCone.ToolName = ResourceHelper.GetString( "strToolSolidCone" );
			toolCone.ToolTipText = toolCone.ToolName;
			toolCone.ToolImageIndex = iconSolidCone;
			toolCone.SubOrHowTools = new ToolsDataList( 2 );
			// The cast enum value ties the tool to a primitive here, while
			// GetPrimitiveTypeFromGUID ties the tool id to the same enum value. A new primitive
			// needs both mappings so they agree.
			toolCone.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Cone );
			toolSolid.SubOrHowTools.Add( toolCone );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Cone ) );

			ToolsData howtoolRectCone = new ToolsData( id_ToolSolidHowRect );
			howtoolRectCone.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectCone.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectCone.ToolTipText = howtoolRectCone.ToolName;
			howtoolRectCone.ToolImageIndex = iconHowRect;
			howtoolRectCone.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolCone.SubOrHowTools.Add( howtoolRectCone );

			ToolsData howtoolPlaceCone = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlaceCone.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlaceCone.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlaceCone.ToolTipText = howtoolPlaceCone.ToolName;
			howtoolPlaceCone.ToolImageIndex = iconHowPlace;
			howtoolPlaceCone.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolCone.SubOrHowTools.Add( howtoolPlaceCone );

			// Cylinder block, same layout as the box with PrimitiveType.Cylinder and its own icon
			// and id.
			ToolsData toolCylinder = new ToolsData( id_ToolSolidCylinder );
			toolCylinder.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolCylinder.ToolName = ResourceHelper.GetString( "strToolSolidCylinder" );
			toolCylinder.ToolTipText = toolCylinder.ToolName;
			toolCylinder.ToolImageIndex = iconSolidCylinder;
			toolCylinder.SubOrHowTools = new ToolsDataList( 2 );
			toolCylinder.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Cylinder );
			toolSolid.SubOrHowTools.Add( toolCylinder );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Cylinder ) );

			ToolsData howtoolRectCylinder = new ToolsData( id_ToolSolidHowRect );
			howtoolRectCylinder.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectCylinder.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectCylinder.ToolTipText = howtoolRectCylinder.ToolName;
			howtoolRectCylinder.ToolImageIndex = iconHowRect;
			howtoolRectCylinder.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolCylinder.SubOrHowTools.Add( howtoolRectCylinder );

			ToolsData howtoolPlaceCylinder = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlaceCylinder.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlaceCylinder.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlaceCylinder.ToolTipText = howtoolPlaceCylinder.ToolName;
			howtoolPlaceCylinder.ToolImageIndex = iconHowPlace;
			howtoolPlaceCylinder.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolCylinder.SubOrHowTools.Add( howtoolPlaceCylinder );

			// Sphere block, same layout; id_ToolSolidSphere is one of the ids
			// GetPrimitiveTypeFromGUID recognises.
			ToolsData toolSphere = new ToolsData( id_ToolSolidSphere );
			toolSphere.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSphere.ToolName = ResourceHelper.GetString( "strToolSolidSphere" );
			toolSphere.ToolTipText = toolSphere.ToolName;
			toolSphere.ToolImageIndex = iconSolidSphere;
			toolSphere.SubOrHowTools = new ToolsDataList( 2 );
			toolSphere.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Sphere );
			toolSolid.SubOrHowTools.Add( toolSphere );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Sphere ) );

			ToolsData howtoolRectSphere = new ToolsData( id_ToolSolidHowRect );
			howtoolRectSphere.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectSphere.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectSphere.ToolTipText = howtoolRectSphere.ToolName;
			howtoolRectSphere.ToolImageIndex = iconHowRect;
			howtoolRectSphere.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolSphere.SubOrHowTools.Add( howtoolRectSphere );

			ToolsData howtoolPlaceSphere = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlaceSphere.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlaceSphere.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlaceSphere.ToolTipText = howtoolPlaceSphere.ToolName;
			howtoolPlaceSphere.ToolImageIndex = iconHowPlace;
			howtoolPlaceSphere.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolSphere.SubOrHowTools.Add( howtoolPlaceSphere );

			// Torus block, same layout with PrimitiveType.Torus.
			ToolsData toolTorus = new ToolsData( id_ToolSolidTorus );
			toolTorus.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolTorus.ToolName = ResourceHelper.GetString( "strToolSolidTorus" );
			toolTorus.ToolTipText = toolTorus.ToolName;
			toolTorus.ToolImageIndex = iconSolidTorus;
			toolTorus.SubOrHowTools = new ToolsDataList( 2 );
			toolTorus.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Torus );
			toolSolid.SubOrHowTools.Add( toolTorus );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Torus ) );

			ToolsData howtoolRectTorus = new ToolsData( id_ToolSolidHowRect );
			howtoolRectTorus.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectTorus.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectTorus.ToolTipText = howtoolRectTorus.ToolName;
			howtoolRectTorus.ToolImageIndex = iconHowRect;
			howtoolRectTorus.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolTorus.SubOrHowTools.Add( howtoolRectTorus );

			ToolsData howtoolPlaceTorus = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlaceTorus.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlaceTorus.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlaceTorus.ToolTipText = howtoolPlaceTorus.ToolName;
			howtoolPlaceTorus.ToolImageIndex = iconHowPlace;
			howtoolPlaceTorus.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolTorus.SubOrHowTools.Add( howtoolPlaceTorus );

			// Wedge block, same layout with PrimitiveType.Wedge.
			ToolsData toolWedge = new ToolsData( id_ToolSolidWedge );
			toolWedge.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolWedge.ToolName = ResourceHelper.GetString( "strToolSolidWedge" );
			toolWedge.ToolTipText = toolWedge.ToolName;
			toolWedge.ToolImageIndex = iconSolidWedge;
			toolWedge.SubOrHowTools = new ToolsDataList( 2 );
			toolWedge.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Wedge );
			toolSolid.SubOrHowTools.Add( toolWedge );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Wedge ) );

			ToolsData howtoolRectWedge = new ToolsData( id_ToolSolidHowRect );
			howtoolRectWedge.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectWedge.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectWedge.ToolTipText = howtoolRectWedge.ToolName;
			howtoolRectWedge.ToolImageIndex = iconHowRect;
			howtoolRectWedge.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolWedge.SubOrHowTools.Add( howtoolRectWedge );

			ToolsData howtoolPlaceWedge = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlaceWedge.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlaceWedge.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlaceWedge.ToolTipText = howtoolPlaceWedge.ToolName;
			howtoolPlaceWedge.ToolImageIndex = iconHowPlace;
			howtoolPlaceWedge.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolWedge.SubOrHowTools.Add( howtoolPlaceWedge );

			// Pyramid block, the last tool added to the Solid popup.
			ToolsData toolPyramid = new ToolsData( id_ToolSolidPyramid );
			toolPyramid.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolPyramid.ToolName = ResourceHelper.GetString( "strToolSolidPyramid" );
			toolPyramid.ToolTipText = toolPyramid.ToolName;
			toolPyramid.ToolImageIndex = iconSolidPyramid;
			toolPyramid.SubOrHowTools = new ToolsDataList( 2 );
			toolPyramid.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Pyramid );
			toolSolid.SubOrHowTools.Add( toolPyramid );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Pyramid ) );

			ToolsData howtoolRectPyramid = new ToolsData( id_ToolSolidHowRect );
			howtoolRectPyramid.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolRectPyramid.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			howtoolRectPyramid.ToolTipText = howtoolRectPyramid.ToolName;
			howtoolRectPyramid.ToolImageIndex = iconHowRect;
			howtoolRectPyramid.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolPyramid.SubOrHowTools.Add( howtoolRectPyramid );

			ToolsData howtoolPlacePyramid = new ToolsData( id_ToolSolidHowPlace );
			howtoolPlacePyramid.ToolType = ToolsData.TypeOfTool.DialogBased;
			howtoolPlacePyramid.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			howtoolPlacePyramid.ToolTipText = howtoolPlacePyramid.ToolName;
			howtoolPlacePyramid.ToolImageIndex = iconHowPlace;
			howtoolPlacePyramid.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolPyramid.SubOrHowTools.Add( howtoolPlacePyramid );

			// Extrusion, rotation and sweep are added directly to the category, not to the Solid
			// popup, so they show as separate entries beside it.
			ToolsData toolExtrusion = new ToolsData( id_ToolSolidExtrusion );
			toolExtrusion.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolExtrusion.ToolName = ResourceHelper.GetString( "strToolSolidExtrusion" );
			toolExtrusion.ToolTipText = toolExtrusion.ToolName;
			toolExtrusion.ToolImageIndex = iconSolidExtrusion;
			// Two how-tools follow: draw a new polygon, or pick an existing one.
			toolExtrusion.SubOrHowTools = new ToolsDataList( 2 );
			toolExtrusion.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Extrusion );
			constructionToolsData.CategoryTools.Add( toolExtrusion );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Extrusion ) );

			// The profile how-tool ids are read straight from resources and not kept in fields.
			// The handlers they trigger do not look at their Guid.
			ToolsData toolSolidExtrusionByPolygon = new ToolsData( ResourceHelper.GetGuid( "ToolSolidHowPolygon" ) );
			toolSolidExtrusionByPolygon.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSolidExtrusionByPolygon.ToolName = ResourceHelper.GetString( "strToolSolidHowPolygon" );
			toolSolidExtrusionByPolygon.ToolTipText = toolSolidExtrusionByPolygon.ToolName;
			toolSolidExtrusionByPolygon.ToolImageIndex = iconHowPolygon;
			// Polygon route: the handler pushes SolidToolPolygon with ToolChoosePlane on top, so a
			// plane is picked first.
			toolSolidExtrusionByPolygon.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPolygon );
			toolExtrusion.SubOrHowTools.Add( toolSolidExtrusionByPolygon );

			ToolsData toolSolidExtrusionByDialog = new ToolsData( ResourceHelper.GetGuid( "ToolSolidHowChoosePoly" ) );
			toolSolidExtrusionByDialog.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSolidExtrusionByDialog.ToolName = ResourceHelper.GetString( "strToolSolidHowChoosePoly" );
			toolSolidExtrusionByDialog.ToolTipText = toolSolidExtrusionByDialog.ToolName;
			toolSolidExtrusionByDialog.ToolImageIndex = iconHowChoosePoly;
			// Choose route: the same SolidToolPolygon, but with ToolChoosePoly on top, so an
			// existing polygon is picked instead of drawn.
			toolSolidExtrusionByDialog.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowChoosePoly );
			toolExtrusion.SubOrHowTools.Add( toolSolidExtrusionByDialog );

			ToolsData toolRotation = new ToolsData( id_ToolSolidRotation );
			toolRotation.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolRotation.ToolName = ResourceHelper.GetString( "strToolSolidRotation" );
			toolRotation.ToolTipText = toolRotation.ToolName;
			toolRotation.ToolImageIndex = iconSolidRotation;
			// Rotation has exactly one how-tool, matching the argument 1.
			toolRotation.SubOrHowTools = new ToolsDataList( 1 );
			toolRotation.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Rotation );
			constructionToolsData.CategoryTools.Add( toolRotation );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Rotation ) );

			ToolsData toolSolidRotationByPolygon = new ToolsData( ResourceHelper.GetGuid( "ToolSolidHowRotation" ) );
			toolSolidRotationByPolygon.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSolidRotationByPolygon.ToolName = ResourceHelper.GetString( "strToolSolidHowRotation" );
			toolSolidRotationByPolygon.ToolTipText = toolSolidRotationByPolygon.ToolName;
			toolSolidRotationByPolygon.ToolImageIndex = iconSolidRotation;
			// Its single how-tool reuses the rotation icon instead of a separate how-icon.
			toolSolidRotationByPolygon.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRotation );
			toolRotation.SubOrHowTools.Add( toolSolidRotationByPolygon );

			ToolsData toolSweep = new ToolsData( id_ToolSolidSweep );
			toolSweep.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSweep.ToolName = ResourceHelper.GetString( "strToolSolidSweep" );
			toolSweep.ToolTipText = toolSweep.ToolName;
			toolSweep.ToolImageIndex = iconSolidSweep;
			// Sweep has three how-tools: open profile, closed profile and choose an existing path.
			toolSweep.SubOrHowTools = new ToolsDataList( 3 );
			toolSweep.AttachToBaseObjectType( typeof( BaseSolidConstruction ), (int)PrimitiveType.Sweep );
			constructionToolsData.CategoryTools.Add( toolSweep );
			plugInHost.RegisterBasePropertiesObject( new SolidConstructionProperties( PrimitiveType.Sweep ) );

			// Open profile: OnSolidTool_HowPolyline calls the shared OnSolidTool_HowSweep with
			// isClosed false.
			ToolsData toolSolidSweepPolyline = new ToolsData( ResourceHelper.GetGuid( "ToolSolidHowSweepPolyline" ) );
			toolSolidSweepPolyline.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSolidSweepPolyline.ToolName = ResourceHelper.GetString( "strToolSolidHowPolyline" );
			toolSolidSweepPolyline.ToolTipText = toolSolidSweepPolyline.ToolName;
			toolSolidSweepPolyline.ToolImageIndex = iconHowPolyline;
			toolSolidSweepPolyline.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPolyline );
			toolSweep.SubOrHowTools.Add( toolSolidSweepPolyline );

			// Closed profile: the same shared helper with isClosed true. Its name resource
			// strToolSolidHowPolygon is also used by the extrusion polygon tool.
			ToolsData toolSolidSweepPolygon = new ToolsData( ResourceHelper.GetGuid( "ToolSolidHowSweepPolygon" ) );
			toolSolidSweepPolygon.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSolidSweepPolygon.ToolName = ResourceHelper.GetString( "strToolSolidHowPolygon" );
			toolSolidSweepPolygon.ToolTipText = toolSolidSweepPolygon.ToolName;
			toolSolidSweepPolygon.ToolImageIndex = iconHowPolygon;
			toolSolidSweepPolygon.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowSweepPolygon );
			toolSweep.SubOrHowTools.Add( toolSolidSweepPolygon );

			// Path route: an open SolidToolSweep with ToolChoosePoly on top, so an existing path
			// is picked.
			ToolsData toolSolidSweepPath = new ToolsData( ResourceHelper.GetGuid( "ToolSolidHowChoosePath" ) );
			toolSolidSweepPath.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSolidSweepPath.ToolName = ResourceHelper.GetString( "strToolSolidHowChoosePath" );
			toolSolidSweepPath.ToolTipText = toolSolidSweepPath.ToolName;
			toolSolidSweepPath.ToolImageIndex = iconHowChoosePath;
			toolSolidSweepPath.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowSweepPath );
			toolSweep.SubOrHowTools.Add( toolSolidSweepPath );

			// Boolean operations

			ToolsData toolSubtract = new ToolsData( ResourceHelper.GetGuid( "ToolSubtract" ) );
			// Second popup, holding the box and plane subtraction bodies. These attach to
			// BaseSolidSubtraction instead of BaseSolidConstruction.
			toolSubtract.ToolType = ToolsData.TypeOfTool.PopupSelection;
			toolSubtract.ToolName = ResourceHelper.GetString( "strToolSubtract" );
			toolSubtract.ToolTipText = toolSubtract.ToolName;
			toolSubtract.ToolImageIndex = iconSubtract;
			toolSubtract.SubOrHowTools = new ToolsDataList( 2 );
			constructionToolsData.CategoryTools.Add( toolSubtract );

			// The subtract box reuses the box tool name. OnSolidTool_HowRect and
			// OnSolidTool_HowPlace set their subtract flag only when the Guid is
			// id_ToolSubtractBox, and GetPrimitiveTypeFromGUID maps that id to Box.
			ToolsData toolSubBox = new ToolsData( id_ToolSubtractBox );
			toolSubBox.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubBox.ToolName = ResourceHelper.GetString( "strToolSolidBox" );
			toolSubBox.ToolTipText = toolSubBox.ToolName;
			toolSubBox.ToolImageIndex = iconSubtract;
			toolSubBox.SubOrHowTools = new ToolsDataList( 2 );
			toolSubBox.AttachToBaseObjectType( typeof( BaseSolidSubtraction ), (int)PrimitiveType.Box );
			toolSubtract.SubOrHowTools.Add( toolSubBox );
			// Subtraction bodies register SolidSubtractionProperties, which the second branch of
			// OnAddingDialogPages handles with its own page type and icons.
			plugInHost.RegisterBasePropertiesObject( new SolidSubtractionProperties( PrimitiveType.Box ) );

			// Unlike the primitive how-tools, these two get their own resource ids, but they reuse
			// the same rectangle and place handlers.
			ToolsData toolSubtractHowRect = new ToolsData( ResourceHelper.GetGuid( "ToolSubtractHowRect" ) );
			toolSubtractHowRect.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubtractHowRect.ToolName = ResourceHelper.GetString( "strToolSolidHowRect" );
			toolSubtractHowRect.ToolTipText = toolSubtractHowRect.ToolName;
			toolSubtractHowRect.ToolImageIndex = iconHowRect;
			toolSubtractHowRect.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowRect );
			toolSubBox.SubOrHowTools.Add( toolSubtractHowRect );

			ToolsData toolSubtractHowPlace = new ToolsData( ResourceHelper.GetGuid( "ToolSubtractHowPlace" ) );
			toolSubtractHowPlace.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubtractHowPlace.ToolName = ResourceHelper.GetString( "strToolSolidHowPlace" );
			toolSubtractHowPlace.ToolTipText = toolSubtractHowPlace.ToolName;
			toolSubtractHowPlace.ToolImageIndex = iconHowPlace;
			toolSubtractHowPlace.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowPlace );
			toolSubBox.SubOrHowTools.Add( toolSubtractHowPlace );

			// The plane body has three how-tools. Its PrimitiveType.Plane is not one
			// GetPrimitiveTypeFromGUID returns, but none of its handlers call that method.
			ToolsData toolSubPlane = new ToolsData( id_ToolSubtractPlane );
			toolSubPlane.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubPlane.ToolName = ResourceHelper.GetString( "strToolSolidPlane" );
			toolSubPlane.ToolTipText = toolSubPlane.ToolName;
			toolSubPlane.ToolImageIndex = iconSubPlane;
			toolSubPlane.SubOrHowTools = new ToolsDataList( 3 );
			toolSubPlane.AttachToBaseObjectType( typeof( BaseSolidSubtraction ), (int)PrimitiveType.Plane );
			toolSubtract.SubOrHowTools.Add( toolSubPlane );
			plugInHost.RegisterBasePropertiesObject( new SolidSubtractionProperties( PrimitiveType.Plane ) );

			// Choose route: SolidToolPlane with ToolChoosePlane on top, so an existing plane is
			// picked.
			ToolsData toolSubtractHowChoose = new ToolsData( ResourceHelper.GetGuid( "ToolSubtractHowChoose" ) );
			toolSubtractHowChoose.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubtractHowChoose.ToolName = ResourceHelper.GetString( "strToolSubtractHowChoose" );
			toolSubtractHowChoose.ToolTipText = toolSubtractHowChoose.ToolName;
			toolSubtractHowChoose.ToolImageIndex = iconHowChoosePoly;
			toolSubtractHowChoose.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowSubtractChoose );
			toolSubPlane.SubOrHowTools.Add( toolSubtractHowChoose );

			// Vertical route: SolidToolPlane built with true and pushed alone, with no chooser.
			ToolsData toolSubtractHowVert = new ToolsData( ResourceHelper.GetGuid( "ToolSubtractHowVert" ) );
			toolSubtractHowVert.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubtractHowVert.ToolName = ResourceHelper.GetString( "strToolSubtractHowVert" );
			toolSubtractHowVert.ToolTipText = toolSubtractHowVert.ToolName;
			toolSubtractHowVert.ToolImageIndex = iconSubPlaneVert;
			toolSubtractHowVert.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowSubtractVertical );
			toolSubPlane.SubOrHowTools.Add( toolSubtractHowVert );

			// Points route: SolidToolPlane built with false, the same flag as the choose route,
			// but with no plane chooser on top.
			ToolsData toolSubtractHowPoints = new ToolsData( ResourceHelper.GetGuid( "ToolSubtractHowPoints" ) );
			toolSubtractHowPoints.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolSubtractHowPoints.ToolName = ResourceHelper.GetString( "strToolSubtractHowPoints" );
			toolSubtractHowPoints.ToolTipText = toolSubtractHowPoints.ToolName;
			toolSubtractHowPoints.ToolImageIndex = iconSubPlanePoints;
			toolSubtractHowPoints.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_HowSubtractPoints );
			toolSubPlane.SubOrHowTools.Add( toolSubtractHowPoints );

			// Every edit tool below shares this category name and the iconEditTool category icon
			// on the modification toolbar.
			String editCategory = ResourceHelper.GetString( "strEditObjectsCategory" );
			// Edit tools are EditToolsData and follow a different path from the category tools.
			// Each is registered with the application and added to the Segments group of the
			// Modify ribbon tab, one by one.
			EditToolsData toolEditMerge = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsMerge" ) );
			toolEditMerge.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditMerge.ToolName = ResourceHelper.GetString( "strEditObjectsMerge" );
			toolEditMerge.ToolTipText = toolEditMerge.ToolName;
			toolEditMerge.ToolImageIndex = iconEditMerge;
			toolEditMerge.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditMerge );
			// Limits the tool to BaseSolidConstruction objects. The handlers still cast the
			// selection with as, so any other type becomes null there.
			toolEditMerge.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			// Registering with the application and adding to the toolbar are separate calls. The
			// same pair repeats for every edit tool below.
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditMerge );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditMerge, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			EditToolsData toolEditSeparate = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsSeparate" ) );
			toolEditSeparate.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditSeparate.ToolName = ResourceHelper.GetString( "strEditObjectsSeparate" );
			toolEditSeparate.ToolTipText = toolEditSeparate.ToolName;
			toolEditSeparate.ToolImageIndex = iconEditSeparate;
			toolEditSeparate.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditSeparate );
			toolEditSeparate.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditSeparate );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditSeparate, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			// Dissolve uses the same SeparateTool class as Separate, told apart only by a boolean
			// flag in its handler.
			EditToolsData toolEditDissolve = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsDissolve" ) );
			toolEditDissolve.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditDissolve.ToolName = ResourceHelper.GetString( "strEditObjectsDissolve" );
			toolEditDissolve.ToolTipText = toolEditDissolve.ToolName;
			toolEditDissolve.ToolImageIndex = iconEditDissolve;
			toolEditDissolve.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditDissolve );
			toolEditDissolve.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditDissolve );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditDissolve, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			// Union, intersection and difference differ from merge only in the BooleanOperation
			// their handlers pass to BooleanTool.
			EditToolsData toolEditUnion = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsUnion" ) );
			toolEditUnion.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditUnion.ToolName = ResourceHelper.GetString( "strEditObjectsUnion" );
			toolEditUnion.ToolTipText = toolEditUnion.ToolName;
			toolEditUnion.ToolImageIndex = iconEditUnion;
			toolEditUnion.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditUnion );
			toolEditUnion.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditUnion );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditUnion, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			EditToolsData toolEditIntersection = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsIntersection" ) );
			toolEditIntersection.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditIntersection.ToolName = ResourceHelper.GetString( "strEditObjectsIntersection" );
			toolEditIntersection.ToolTipText = toolEditIntersection.ToolName;
			toolEditIntersection.ToolImageIndex = iconEditIntersection;
			toolEditIntersection.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditIntersection );
			toolEditIntersection.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditIntersection );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditIntersection, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			EditToolsData toolEditDifference = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsDifference" ) );
			toolEditDifference.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditDifference.ToolName = ResourceHelper.GetString( "strEditObjectsDifference" );
			toolEditDifference.ToolTipText = toolEditDifference.ToolName;
			toolEditDifference.ToolImageIndex = iconEditDifference;
			toolEditDifference.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditDifference );
			toolEditDifference.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditDifference );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditDifference, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			// Split is the only edit tool whose handler picks a different tool class depending on
			// the view type.
			EditToolsData toolEditSplit = new EditToolsData( ResourceHelper.GetGuid( "EditObjectsSplit" ) );
			toolEditSplit.ToolType = ToolsData.TypeOfTool.DialogBased;
			toolEditSplit.ToolName = ResourceHelper.GetString( "strEditObjectsSplit" );
			toolEditSplit.ToolTipText = toolEditSplit.ToolName;
			toolEditSplit.ToolImageIndex = iconEditSplit;
			toolEditSplit.ToolClickHandler = new ToolClickEventHandler( OnSolidTool_EditSplit );
			toolEditSplit.TypeFilter.IncludeTypes.Add( typeof( BaseSolidConstruction ) );
			Brivelin.CyCore.Application.RegisterEditToolsData( toolEditSplit );
			plugInHost.ModificationToolbarAddTool( editCategory, iconEditTool, c_Images, toolEditSplit, ApplicationRibbonTabs.Modify, EditRibbonGroups.Segments.ToString() );

			// Only here does the category tree reach the host, under the Create ribbon tab. Tools
			// added to constructionToolsData after this line are not part of this call.
			plugInHost.CategoryAddTools( constructionToolsData, ApplicationRibbonTabs.Create, ConstructionRibbonGroups.Solids.ToString() );

			// Attach the solid construction properties tree node(s)
			BaseProperties.AddingDialogPages += OnAddingDialogPages;
			// The AddingDialogPages subscription just above is to a static event and is raised for
			// any properties object, so OnAddingDialogPages filters by type. If the solids
			// file-type category lookup returns null, no entry is written to ToolPlaceObject's
			// table.
			IFileTypeCategory solidsCategory = IOManager.IOCategories[AECCategoryType.Solids];
			if ( solidsCategory != null )
				Brivelin.CyCore.Tools.ToolPlaceObject.SpecializedToolTypes[solidsCategory] = typeof( Brivelin.PlugIns.SolidConstruction.Tools.SolidConstructionTool );
		}

		/// <summary>
		/// Empty. The static state set in Initialize, including the image list and the
		/// AddingDialogPages handler, is not touched here.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Name, Description and Author return strings read from resources when the instance is
		/// constructed.
		/// </summary>
		public String Description
		{
			get { return m_strDescription; }
		}

		public String Author
		{
			get { return m_strAuthor; }
		}

		public String Name
		{
			get { return m_strName; }
		}

		/// <summary>
		/// Returns the executing assembly's version, formatted as text once, when the field is
		/// initialised.
		/// </summary>
		public String Version
		{
			get { return m_strVersion; }
		}
		#endregion

		#region ILicenseComponent Members
		/// <summary>
		/// Trial state is keyed by this application id, while license files are checked against
		/// c_licenseID; they are two separate identifiers.
		/// </summary>
		private static readonly Guid m_appGuid = new Guid( "{5CD06EE7-2FFF-4C8C-ADDD-A4B1E1AF6897}" );

		public string ApplicationID { get { return c_licenseID; } }
		public bool IsLicensed { get { return true; } }

		/// <summary>
		/// Delegates to LicenseHelper with m_appGuid; the day count itself comes from that helper.
		/// </summary>
		public int TrialDaysLeft
		{
			get
			{
                return LicenseHelper.TrialDaysLeft(m_appGuid);
            }
		}

		/// <summary>
		/// Like TrialDaysLeft, the expiry state is keyed by m_appGuid.
		/// </summary>
		public bool TrialExpired
		{
			get
			{
                return LicenseHelper.HasExpired(m_appGuid);
            }
		}

		/// <summary>
		/// Maps the boolean from LicenseHelper.AddLicense to the integer result the interface uses.
		/// </summary>
		public int ReadLicenseFile( string path )
		{
			// TL;DR --
			//    Return 0 if invalid license supplied.
			//    Return 1 if valid license supplied.

            if (!LicenseHelper.AddLicense(path, c_licenseID))
            {
                return 0;
            }
            else
            {
                return 1;
            }
        } 
		#endregion

		#region Event handlers -- SOLIDS
		/// <summary>
		/// Shared by every primitive's rectangle how-tool and by the subtract-box one. Without a
		/// view, a document and a graphic view, nothing happens.
		/// </summary>
		private static void OnSolidTool_HowRect( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			// Only the subtract-box id sets subtract; every other id builds an additive solid.
			Boolean subtract = _Guid == id_ToolSubtractBox;
            // Unknown means the Guid matched none of the ids GetPrimitiveTypeFromGUID checks. In
            // that case no tool is pushed and the click has no effect.
            PrimitiveType prim = GetPrimitiveTypeFromGUID(_Guid);
            if (prim != PrimitiveType.Unknown)
            {
                // The rectangle tool goes on first so that ToolChoosePlane, pushed next, sits
                // above it on the stack. Here both pushes pass true, unlike the profile handlers,
                // which pass false for the lower tool.
                SolidToolRectangle tool = new SolidToolRectangle(_IView.Document, _IView.ActiveFoil, prim, subtract);
                _IView.Document.ToolStack.Push(tool, true);
                Tool toolPlane = new ToolChoosePlane(_IView.Document, _IView.ActiveFoil, string.Empty);
                _IView.Document.ToolStack.Push(toolPlane, true);
            }

		}

		/// <summary>
		/// Same guard and primitive lookup as OnSolidTool_HowRect, but a single tool goes on the
		/// stack.
		/// </summary>
		private static void OnSolidTool_HowPlace( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			Boolean subtract = _Guid == id_ToolSubtractBox;
            PrimitiveType prim = GetPrimitiveTypeFromGUID(_Guid);
            if (prim != PrimitiveType.Unknown)
            {
                // One push, no plane chooser; this tool places the primitive from one point.
                SolidToolOnePoint tool = new SolidToolOnePoint(_IView.Document, _IView.ActiveFoil, prim, subtract);
                _IView.Document.ToolStack.Push(tool, true);
            }
		}

		/// <summary>
		/// Points route of the plane subtraction: SolidToolPlane with false, pushed alone with
		/// true.
		/// </summary>
		private static void OnSolidTool_HowSubtractPoints( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolPlane tool = new SolidToolPlane( _IView.Document, _IView.ActiveFoil, false );
			_IView.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Choose route of the plane subtraction: the same SolidToolPlane, but with a plane chooser
		/// stacked above it.
		/// </summary>
		private static void OnSolidTool_HowSubtractChoose(IView _IView, Guid _Guid)
		{
			if (_IView == null || _IView.Document == null || !_IView.IsGraphicView)
				return;

			SolidToolPlane tool = new SolidToolPlane( _IView.Document, _IView.ActiveFoil, false );
			// Pushed with false, then covered by ToolChoosePlane pushed with true. The polygon,
			// rotation and sweep handlers use the same lower/upper pattern.
			_IView.Document.ToolStack.Push(tool, false);
			Tool toolPlane = new ToolChoosePlane( _IView.Document, _IView.ActiveFoil, string.Empty );
			_IView.Document.ToolStack.Push( toolPlane, true );
		}

		/// <summary>
		/// Vertical route: the only handler that builds SolidToolPlane with true.
		/// </summary>
		private static void OnSolidTool_HowSubtractVertical( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolPlane tool = new SolidToolPlane( _IView.Document, _IView.ActiveFoil, true );
			_IView.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Extrusion from a drawn polygon: SolidToolPolygon below, ToolChoosePlane above.
		/// </summary>
		private static void OnSolidTool_HowPolygon( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolPolygon tool = new SolidToolPolygon( _IView.Document, _IView.ActiveFoil );
			_IView.Document.ToolStack.Push(tool, false);
			Tool toolPlane = new ToolChoosePlane( _IView.Document, _IView.ActiveFoil, string.Empty );
			_IView.Document.ToolStack.Push( toolPlane, true );
		}

		/// <summary>
		/// Extrusion from an existing polygon: the same SolidToolPolygon below, with ToolChoosePoly
		/// on top instead of a plane chooser.
		/// </summary>
		private static void OnSolidTool_HowChoosePoly( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolPolygon tool = new SolidToolPolygon( _IView.Document, _IView.ActiveFoil );
			_IView.Document.ToolStack.Push(tool, false);
			// The third argument is false here and in the sweep-path handler, and true only in the
			// rotation handler.
			Tool toolPoly = new ToolChoosePoly( _IView.Document, _IView.ActiveFoil, false, string.Empty );
			_IView.Document.ToolStack.Push( toolPoly, true );
		}

		/// <summary>
		/// Rotation always starts from an existing polygon; no drawing route exists for it.
		/// </summary>
		private static void OnSolidTool_HowRotation( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolRotation tool = new SolidToolRotation( _IView.Document, _IView.ActiveFoil );
			_IView.Document.ToolStack.Push(tool, false);
			Tool toolPoly = new ToolChoosePoly( _IView.Document, _IView.ActiveFoil, true, string.Empty );
			_IView.Document.ToolStack.Push( toolPoly, true );
		}

		/// <summary>
		/// Open profile wrapper; the Guid is not passed on.
		/// </summary>
		private static void OnSolidTool_HowPolyline( IView _IView, Guid _Guid )
		{
			OnSolidTool_HowSweep( _IView, false );
		}

		/// <summary>
		/// Closed profile wrapper; the Guid is not passed on.
		/// </summary>
		private static void OnSolidTool_HowSweepPolygon( IView _IView, Guid _Guid )
		{
			OnSolidTool_HowSweep( _IView, true );
		}

		/// <summary>
		/// Shared by both profile routes of the sweep. Only isClosed differs, and it goes straight
		/// to the SolidToolSweep constructor.
		/// </summary>
		private static void OnSolidTool_HowSweep( IView _IView, bool _isClosed )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolSweep tool = new SolidToolSweep( _IView.Document, _IView.ActiveFoil, _isClosed );
			_IView.Document.ToolStack.Push(tool, false);
			Tool toolPlane = new ToolChoosePlane( _IView.Document, _IView.ActiveFoil, string.Empty );
			_IView.Document.ToolStack.Push( toolPlane, true );
		}

		/// <summary>
		/// Path route: the sweep is always open (false) and the path comes from ToolChoosePoly on
		/// top.
		/// </summary>
		private static void OnSolidTool_HowSweepPath( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			SolidToolSweep tool = new SolidToolSweep( _IView.Document, _IView.ActiveFoil, false );
			_IView.Document.ToolStack.Push(tool, false);
			Tool toolPoly = new ToolChoosePoly( _IView.Document, _IView.ActiveFoil, false, string.Empty );
			_IView.Document.ToolStack.Push( toolPoly, true );
		}

		/// <summary>
		/// A starting operand is taken only when the call comes from the edit context menu
		/// (ViewMapGeo.EditToolContextMenuID) with exactly one selected object. The as cast gives
		/// null when that object is not a BaseSolidConstruction, and any other Guid or selection
		/// count also leaves it null.
		/// </summary>
		private static void OnSolidTool_EditMerge( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;

			// BooleanTool is pushed whether or not withPointer was found; it receives null when
			// none was.
			Tool tool = new BooleanTool( _IView.Document, _IView.ActiveFoil, BooleanOperation.Merge, withPointer );
			_IView.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Same selection rule as merge. With a known target, the separation runs at once through
		/// the static DoSeparation and no tool is pushed. Otherwise SeparateTool is pushed so the
		/// user picks an object.
		/// </summary>
		private static void OnSolidTool_EditSeparate( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;

			if ( withPointer == null )
			{
				// false selects separating; the dissolve handler passes true to the same
				// constructor.
				Tool tool = new SeparateTool( _IView.Document, _IView.ActiveFoil, false );
				_IView.Document.ToolStack.Push(tool, true);
				return;
			}

			SeparateTool.DoSeparation( withPointer );
		}

		/// <summary>
		/// Mirrors the separate handler exactly, apart from the true flag and DoDissolving in place
		/// of DoSeparation.
		/// </summary>
		private static void OnSolidTool_EditDissolve( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;

			if ( withPointer == null )
			{
				Tool tool = new SeparateTool( _IView.Document, _IView.ActiveFoil, true );
				_IView.Document.ToolStack.Push(tool, true);
				return;
			}

			SeparateTool.DoDissolving( withPointer );
		}

		/// <summary>
		/// Same selection rule and single push as merge; only BooleanOperation.Union differs.
		/// </summary>
		private static void OnSolidTool_EditUnion( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;
			Tool tool = new BooleanTool( _IView.Document, _IView.ActiveFoil, BooleanOperation.Union, withPointer );
			_IView.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Same as union with BooleanOperation.Intersection.
		/// </summary>
		private static void OnSolidTool_EditIntersection( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;
			Tool tool = new BooleanTool( _IView.Document, _IView.ActiveFoil, BooleanOperation.Intersection, withPointer );
			_IView.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Same as union with BooleanOperation.Difference.
		/// </summary>
		private static void OnSolidTool_EditDifference( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;
			Tool tool = new BooleanTool( _IView.Document, _IView.ActiveFoil, BooleanOperation.Difference, withPointer );
			_IView.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Same selection rule as the other edit handlers. The split tool is pushed whether or not
		/// a target is known, and an object chooser goes on top when none is.
		/// </summary>
		private static void OnSolidTool_EditSplit( IView _IView, Guid _Guid )
		{
			if ( _IView == null || _IView.Document == null || !_IView.IsGraphicView )
				return;

			BaseSolidConstruction withPointer = null;
			if ( _Guid == ViewMapGeo.EditToolContextMenuID && _IView.Document.SelectedObjects.Count == 1 )
				withPointer = _IView.Document.SelectedObjects[0] as BaseSolidConstruction;

			// Views whose ViewMap is a ViewMap3D get the 3D split tool; every other graphic view
			// gets SolidToolSplit2D.
			if ( _IView.ViewMap is ViewMap3D )
			{
				SolidToolSplit3D tool = new SolidToolSplit3D( _IView.Document, _IView.ActiveFoil, withPointer );
				// The second push argument is true only when the target is already known. With no
				// target it is false, and ToolChooseObject is then pushed above it with true.
				_IView.Document.ToolStack.Push(tool, ( withPointer != null ) );
			}
			else
			{
				SolidToolSplit2D tool = new SolidToolSplit2D( _IView.Document, _IView.ActiveFoil, withPointer );
				_IView.Document.ToolStack.Push(tool, ( withPointer != null ) );
			}

			if ( withPointer == null )
			{
				// The chooser is added only when no context-menu target was found.
				ToolChooseObject toolChoose = new ToolChooseObject( _IView.Document, _IView.ActiveFoil, string.Empty );
				_IView.Document.ToolStack.Push(toolChoose, true);
			}
		}
		#endregion

		/// <summary>
		/// Raised for every properties object through the static event subscribed in Initialize.
		/// Contexts of neither handled type are left alone.
		/// </summary>
		private static void OnAddingDialogPages( object _context, AddDialogPagesEventArgs _args )
		{
			// The two branches differ only in properties type, page type and icons. Each adds a
			// top-level page and then one page per CSG node.
			if ( _context is SolidConstructionProperties )
			{
				SolidConstructionProperties solids = _context as SolidConstructionProperties;
				SolidConstructionPropertiesPage page = new SolidConstructionPropertiesPage( false );
				page.SetDataReference( solids );
				page.TreeImage = ResourceHelper.GetBitmap( "img3D16" );
				page.ListImage = ResourceHelper.GetBitmap( "img3D32" );

				// With a parent node the pages go under it; otherwise they go into the top level
				// of the page container. The CSG pages land in the same collection as the top
				// page, as its siblings, not beneath it.
				if ( _args.ParentPageNode != null )
				{
					_args.ParentPageNode.PageNodes.Add( page );
					// Starts at the root of SolidTree. AddPropertiesChildNodes adds nothing when
					// that root is null.
					AddPropertiesChildNodes( solids, solids.SolidTree.Root, _args.ParentPageNode.PageNodes );
				}
				else
				{
					_args.PageContainer.PageNodes.Add( page );
					AddPropertiesChildNodes( solids, solids.SolidTree.Root, _args.PageContainer.PageNodes );
				}
			}
			else if ( _context is SolidSubtractionProperties )
			{
				// Subtraction counterpart of the branch above, using
				// SolidSubtractionPropertiesPage and the subtract-box images.
				SolidSubtractionProperties solids = _context as SolidSubtractionProperties;
				SolidSubtractionPropertiesPage page = new SolidSubtractionPropertiesPage( false );
				page.SetDataReference( solids );
				page.TreeImage = ResourceHelper.GetBitmap( "imgSubBox16" );
				page.ListImage = ResourceHelper.GetBitmap( "imgSubBox32" );

				if ( _args.ParentPageNode != null )
				{
					_args.ParentPageNode.PageNodes.Add( page );
					AddPropertiesChildNodes( solids, solids.SolidTree.Root, _args.ParentPageNode.PageNodes );
				}
				else
				{
					_args.PageContainer.PageNodes.Add( page );
					AddPropertiesChildNodes( solids, solids.SolidTree.Root, _args.PageContainer.PageNodes );
				}
			}
		}

		#region Helper methods
		/// <summary>
		/// Returns the same resource strings Initialize uses as tool names, so a primitive's
		/// display name matches its tool. Unknown and any value without a case give String.Empty.
		/// </summary>
		internal static string GetGeneralPrimitiveName( PrimitiveType _type )
		{
			switch ( _type )
			{
				case PrimitiveType.Box:
					return ResourceHelper.GetString( "strToolSolidBox" );
				case PrimitiveType.Sphere:
					return ResourceHelper.GetString( "strToolSolidSphere" );
				case PrimitiveType.Torus:
					return ResourceHelper.GetString( "strToolSolidTorus" );
				case PrimitiveType.Cone:
					return ResourceHelper.GetString( "strToolSolidCone" );
				case PrimitiveType.Cylinder:
					return ResourceHelper.GetString( "strToolSolidCylinder" );
				case PrimitiveType.Pyramid:
					return ResourceHelper.GetString( "strToolSolidPyramid" );
				case PrimitiveType.Wedge:
					return ResourceHelper.GetString( "strToolSolidWedge" );
				case PrimitiveType.Extrusion:
					return ResourceHelper.GetString( "strToolSolidExtrusion" );
				case PrimitiveType.Rotation:
					return ResourceHelper.GetString( "strToolSolidRotation" );
				case PrimitiveType.Sweep:
					return ResourceHelper.GetString( "strToolSolidSweep" );
				case PrimitiveType.Plane:
					return ResourceHelper.GetString( "strToolSolidPlane" );
				default:
					return String.Empty;
			}
		}

		/// <summary> Calculates the angle of the vector w.r.t. z-axis and x-axis.</summary>
		/// <param name="_vect">The vector whose angle is being calculated.</param>
		/// <returns>0 if the vector is zero or parallel to the z-axis</returns>
		internal static double GetAngleBetweenVectorsAroundYAxis( Brivelin.CyMath.Vector3 _vect )
		{
			// A zero vector has no direction, so the result is 0.
			if ( _vect.NearEqual( Brivelin.CyMath.Vector3.zeroVector ) )
				return 0.0;
			// A vector along +z or -z also gives 0, since its z = 0 projection below would be
			// zero.
			if ( _vect.NearEqual( Brivelin.CyMath.Vector3.unitZ ) || _vect.NearEqual( Brivelin.CyMath.Vector3.negativeUnitZ ) )
				return 0.0;
			// XZPlane holds the vector with its z component set to 0; x and y are kept.
			Brivelin.CyMath.Vector3 XZPlane = new Brivelin.CyMath.Vector3( _vect.x, _vect.y, 0 );
			// If zeroing z changes nothing, the vector already lies in the z = 0 plane, and the
			// method returns -PI/2 without measuring an angle.
			if ( _vect.NearEqual( XZPlane ) )
				return -Brivelin.CyMath.Util.PI / 2;
			// Otherwise the result is minus the angle between the vector and its projection.
			// Example: (1, 0, 1) projects to (1, 0, 0); if GetAngleTo gives the unsigned angle
			// between them, that is PI/4 and the method returns -PI/4.
			return -_vect.GetAngleTo( XZPlane );
		}

		/// <summary> Calculates the angle of the vector w.r.t. x-axis
		/// of the entity's local co-ordinate frame.</summary>
		/// <param name="_vect">The vector whose angle is being calculated.</param>
		/// <returns>0 if the vector is zero or parallel to the z-axis</returns>
		internal static double GetAngleBetweenVectorsAroundZAxis( Brivelin.CyMath.Vector3 _vect )
		{
			// Same zero-vector and z-axis guards as the Y-axis variant, both returning 0.
			if ( _vect.NearEqual( Brivelin.CyMath.Vector3.zeroVector ) )
				return 0.0;
			if ( _vect.NearEqual( Brivelin.CyMath.Vector3.unitZ ) || _vect.NearEqual( Brivelin.CyMath.Vector3.negativeUnitZ ) )
				return 0.0;
			// Only x and y are used from here on; z has no effect on the result.
			Brivelin.CyMath.Vector2 XYProjection = new Brivelin.CyMath.Vector2( _vect.x, _vect.y );
			// Example: for (1, 0, 0), if Angle is the polar angle measured from +x, it is 0. The
			// sum is then PI/2, which is negated below to -PI/2 and already lies in range.
			double angle = XYProjection.Angle + Brivelin.CyMath.Util.PI / 2;
			// Keeps the result between -PI and PI. If Angle is PI the negated sum is -3PI/2, which
			// becomes PI/2 when the normalisation wraps by a full turn.
			angle = Brivelin.CyMath.Util.NormalizeAngle( -angle, -Brivelin.CyMath.Util.PI, Brivelin.CyMath.Util.PI );
			return angle;
		}

		#region Tool(bar), context- and layer <select> menu images
		/// <summary>
		/// Fills the shared image list and reads the tool ids. Initialize calls it before building
		/// any tool.
		/// </summary>
		private void InitImages()
		{
			// The body runs only while the shared image list is still empty. A later call finds
			// images present and returns, so the indices and ids from the first run stay in use.
			if ( c_Images == null || !c_Images.Images.Empty )
				return;

			// set the transparent color to magenta

			try
			{
				// Must be set before any AddImage32 call, because each add passes TransparentColor
				// as the mask colour for its bitmap.
				c_Images.TransparentColor = Color.Magenta;
				// set the appropriate color depth for your images
				c_Images.ColorDepth = ColorDepth.Depth32Bit;

				//  Now, add the required images to the image list.
				//  Additionally, store the arrays position indices
				//  for icons which will be needed elsewhere in this module

				iconSolid = AddImage32( "imgBox16" );
				// Indices follow add order on an empty list: iconSolid gets 0, iconSolidBox 1,
				// iconSolidSphere 2, and so on. Reordering these lines changes the numbers, but
				// each field still holds its own image's index.
				iconSolidBox = AddImage32( "imgBox16" );
				iconSolidSphere = AddImage32( "imgSphere16" );
				iconSolidTorus = AddImage32( "imgTorus16" );
				iconSolidCone = AddImage32( "imgCone16" );
				iconSolidCylinder = AddImage32( "imgCylinder16" );
				iconSolidWedge = AddImage32( "imgWedge16" );
				iconSolidPyramid = AddImage32( "imgPyramid16" );
				iconSolidExtrusion = AddImage32( "imgExtrusion16" );
				iconSolidRotation = AddImage32( "imgRotation16" );
				iconSolidSweep = AddImage32( "imgSweep16" );

				iconHowRect = AddImage32( "imgHowRect" );
				iconHowPlace = AddImage32( "imgHowPlace" );
				iconHowPolygon = AddImage32( "imgHowPolygon" );
				iconHowPolyline = AddImage32( "imgHowPolyline" );
				iconHowChoosePoly = AddImage32( "imgHowChoosePoly" );
				iconHowChoosePath = AddImage32( "imgHowChoosePath" );

				iconSubtract = AddImage32( "imgSubBox16" );
				iconSubPlane = AddImage32( "imgSubPlane16" );
				iconSubPlaneVert = AddImage32( "imgSubPlaneVert" );
				iconSubPlanePoints = AddImage32( "imgSubPlanePoints" );

				iconEditTool = AddImage32( "imgEditObjectsTool" );
				iconEditMerge = AddImage32( "imgEditObjectsMerge" );
				iconEditSeparate = AddImage32( "imgEditObjectsSeparate" );
				iconEditDissolve = AddImage32( "imgEditObjectsDissolve" );
				iconEditUnion = AddImage32( "imgEditObjectsUnion" );
				iconEditIntersection = AddImage32( "imgEditObjectsIntersection" );
				iconEditDifference = AddImage32( "imgEditObjectsDifference" );
				iconEditSplit = AddImage32( "imgEditObjectsSplit" );

				// Tool ids from resources. Initialize uses them as ToolsData ids, and the handlers
				// and GetPrimitiveTypeFromGUID compare Guids against them, so they have to be set
				// before Initialize builds its tools.
				id_ToolSolidBox = ResourceHelper.GetGuid( "ToolSolidBox" );
				id_ToolSolidSphere = ResourceHelper.GetGuid( "ToolSolidSphere" );
				id_ToolSolidTorus = ResourceHelper.GetGuid( "ToolSolidTorus" );
				id_ToolSolidCone = ResourceHelper.GetGuid( "ToolSolidCone" );
				id_ToolSolidCylinder = ResourceHelper.GetGuid( "ToolSolidCylinder" );
				id_ToolSolidWedge = ResourceHelper.GetGuid( "ToolSolidWedge" );
				id_ToolSolidPyramid = ResourceHelper.GetGuid( "ToolSolidPyramid" );
				id_ToolSolidHowRect = ResourceHelper.GetGuid( "ToolSolidHowRect" );
				id_ToolSolidHowPlace = ResourceHelper.GetGuid( "ToolSolidHowPlace" );
				id_ToolSolidExtrusion = ResourceHelper.GetGuid( "ToolSolidExtrusion" );
				id_ToolSolidRotation = ResourceHelper.GetGuid( "ToolSolidRotation" );
				id_ToolSolidSweep = ResourceHelper.GetGuid( "ToolSolidSweep" );
				id_ToolSubtractBox = ResourceHelper.GetGuid( "ToolSubtractBox" );
				id_ToolSubtractPlane = ResourceHelper.GetGuid( "ToolSubtractPlane" );
			}
			catch ( Exception exc )
			{
				// Any failure is logged and swallowed. Fields after the failing line keep their
				// default values, and Initialize carries on with them.
				Brivelin.CyUtil.Logging.Log( null, exc );
			}
		}

		/// <summary>
		/// ImageList's Add returns the new image's position; on a list that only grows this equals
		/// the count of images before the add.
		/// </summary>
		private int AddImage32( String _imageName )
		{
			return c_Images.Images.Add( ResourceHelper.GetBitmap( _imageName ), c_Images.TransparentColor );
		}

		/// <summary>
		/// Adds all Solid construction properties pages to the parent node
		/// </summary>
		/// <param name="_props">properties to display</param>
		/// <param name="_curNode">tree node representing the root of the HTSO</param>
		/// <param name="_parentNode">page group node to add tree nodes to</param>
		private static void AddPropertiesChildNodes( SolidProperties _props, CsgTreeNode _curNode, CyPageNodeCollection _parentNode )
		{
			// Any null argument ends this branch of the recursion without adding a page.
			if ( _props == null || _curNode == null || _parentNode == null )
				return;

			// The type tests run in this fixed order and the first successful cast wins, so each
			// node adds at most one page. A node of none of these types adds no page, and its
			// children are not visited.
			CsgNodeBox box = _curNode as CsgNodeBox;
			if ( box != null )
			{
				// Child pages pass true to their constructor, while the top-level pages in
				// OnAddingDialogPages pass false.
				SolidBoxPropertiesPage dlg = new SolidBoxPropertiesPage( true );
				dlg.SetDataReference( _props );
				// Each page gets the whole properties object plus the single CSG node it shows.
				dlg.TreeNode = box;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgBox16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgBox32" );
				dlg.Text = box.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					// Children are added under this page's own PageNodes, so the page tree mirrors
					// the CSG tree one level per node.
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Cylinder nodes follow the box pattern with the cylinder page and images.
			CsgNodeCylinder cylinder = _curNode as CsgNodeCylinder;
			if ( cylinder != null )
			{
				SolidCylinderPropertiesPage dlg = new SolidCylinderPropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = cylinder;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgCylinder16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgCylinder32" );
				dlg.Text = cylinder.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Sphere nodes, same pattern.
			CsgNodeSphere sphere = _curNode as CsgNodeSphere;
			if ( sphere != null )
			{
				SolidSpherePropertiesPage dlg = new SolidSpherePropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = sphere;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgSphere16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgSphere32" );
				dlg.Text = sphere.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Cone nodes, same pattern.
			CsgNodeCone cone = _curNode as CsgNodeCone;
			if ( cone != null )
			{
				SolidConePropertiesPage dlg = new SolidConePropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = cone;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgCone16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgCone32" );
				dlg.Text = cone.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Torus nodes, same pattern.
			CsgNodeTorus torus = _curNode as CsgNodeTorus;
			if ( torus != null )
			{
				SolidTorusPropertiesPage dlg = new SolidTorusPropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = torus;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgTorus16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgTorus32" );
				dlg.Text = torus.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Pyramid nodes, same pattern.
			CsgNodePyramid pyramid = _curNode as CsgNodePyramid;
			if ( pyramid != null )
			{
				SolidPyramidPropertiesPage dlg = new SolidPyramidPropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = pyramid;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgPyramid16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgPyramid32" );
				dlg.Text = pyramid.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Wedge nodes, same pattern.
			CsgNodeWedge wedge = _curNode as CsgNodeWedge;
			if ( wedge != null )
			{
				SolidWedgePropertiesPage dlg = new SolidWedgePropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = wedge;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgWedge16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgWedge32" );
				dlg.Text = wedge.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Extrusion, rotation and sweep pages use page classes without the Solid prefix, but
			// they are built and nested the same way.
			CsgNodeExtrusion extrusion = _curNode as CsgNodeExtrusion;
			if ( extrusion != null )
			{
				ExtrusionPropertiesPage dlg = new ExtrusionPropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = extrusion;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgExtrusion16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgExtrusion32" );
				dlg.Text = extrusion.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			CsgNodeRotation rotation = _curNode as CsgNodeRotation;
			if ( rotation != null )
			{
				RotationPropertiesPage dlg = new RotationPropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = rotation;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgRotation16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgRotation32" );
				dlg.Text = rotation.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			CsgNodeSweep sweep = _curNode as CsgNodeSweep;
			if ( sweep != null )
			{
				SweepPropertiesPage dlg = new SweepPropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = sweep;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgSweep16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgSweep32" );
				dlg.Text = sweep.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Plane nodes use the subtraction-plane bitmaps, the same ones the toolbar's plane
			// tool draws from.
			CsgNodePlane plane = _curNode as CsgNodePlane;
			if ( plane != null )
			{
				SolidPlanePropertiesPage dlg = new SolidPlanePropertiesPage( true );
				dlg.SetDataReference( _props );
				dlg.TreeNode = plane;
				dlg.TreeImage = ResourceHelper.GetBitmap( "imgSubPlane16" );
				dlg.ListImage = ResourceHelper.GetBitmap( "imgSubPlane32" );
				dlg.Text = plane.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
			// Boolean operation nodes are tested last. Their page uses a parameterless constructor
			// and gets no tree or list images.
			CsgNodeOperation operation = _curNode as CsgNodeOperation;
			if ( operation != null )
			{
				BooleanOperationPropertiesPage dlg = new BooleanOperationPropertiesPage();
				dlg.SetDataReference( _props );
				dlg.TreeNode = operation;
				dlg.Text = operation.Name;
				_parentNode.Add( dlg );
				if ( !_curNode.IsLeaf )
				{
					// The operands of an operation node recurse into this page's PageNodes, so
					// they show beneath the operation.
					foreach ( CsgTreeNode child in _curNode.Leaves )
						AddPropertiesChildNodes( _props, child, dlg.PageNodes );
				}
				return;
			}
		}

		/// <summary>
		/// Maps primitive and subtract-box tool ids to PrimitiveType. How-tool ids,
		/// id_ToolSubtractPlane and any other Guid stay Unknown.
		/// </summary>
		private static PrimitiveType GetPrimitiveTypeFromGUID(Guid guid )
		{
			PrimitiveType prim = PrimitiveType.Unknown;

			// Both box ids give Box; the handlers compute the subtract flag from the Guid
			// separately.
			if ( guid == id_ToolSolidBox || guid == id_ToolSubtractBox ) prim = PrimitiveType.Box;
			else if ( guid == id_ToolSolidSphere ) prim = PrimitiveType.Sphere;
			else if ( guid == id_ToolSolidTorus ) prim = PrimitiveType.Torus;
			else if ( guid == id_ToolSolidCone ) prim = PrimitiveType.Cone;
			else if ( guid == id_ToolSolidCylinder ) prim = PrimitiveType.Cylinder;
			else if ( guid == id_ToolSolidWedge ) prim = PrimitiveType.Wedge;
			else if ( guid == id_ToolSolidPyramid ) prim = PrimitiveType.Pyramid;
			else if ( guid == id_ToolSolidExtrusion ) prim = PrimitiveType.Extrusion;
			else if ( guid == id_ToolSolidRotation ) prim = PrimitiveType.Rotation;
			else if ( guid == id_ToolSolidSweep ) prim = PrimitiveType.Sweep;

			// Unknown makes OnSolidTool_HowRect and OnSolidTool_HowPlace push nothing.
			return prim;
		}
		#endregion
		#endregion

		#region privates
		#region Private data members

		// 3d & 2d images for tool- and contextmenu categories
		static readonly ImageList c_Images = new ImageList();
		/// <summary>
		/// c_Images above is static and shared by every instance, and InitImages checks whether it
		/// is already filled. The icon fields hold indices into it, set in InitImages and 0 until
		/// then.
		/// </summary>
		static int iconSolid;

		// icon indices of tools, buttons etc.
		static int iconSolidBox;
		static int iconSolidSphere;
		static int iconSolidTorus;
		static int iconSolidCone;
		static int iconSolidCylinder;
		static int iconSolidWedge;
		static int iconSolidPyramid;
		static int iconSolidExtrusion;
		static int iconSolidRotation;
		static int iconSolidSweep;
		static int iconHowRect;
		static int iconHowPlace;
		static int iconHowPolygon;
		static int iconHowPolyline;
		static int iconHowChoosePoly;
		static int iconHowChoosePath;
		static int iconSubtract;
		static int iconSubPlane;
		static int iconSubPlaneVert;
		static int iconSubPlanePoints;

		static int iconEditTool;
		static int iconEditMerge;
		static int iconEditSeparate;
		static int iconEditDissolve;
		static int iconEditUnion;
		static int iconEditIntersection;
		static int iconEditDifference;
		static int iconEditSplit;

		// reg guids
		static Guid id_ToolSolidBox;
		/// <summary>
		/// The id_ fields are set once in InitImages and then only read: as ToolsData ids, in
		/// GetPrimitiveTypeFromGUID and in the subtract checks.
		/// </summary>
		static Guid id_ToolSolidSphere;
		static Guid id_ToolSolidTorus;
		static Guid id_ToolSolidCone;
		static Guid id_ToolSolidCylinder;
		static Guid id_ToolSolidWedge;
		static Guid id_ToolSolidPyramid;
		static Guid id_ToolSolidHowRect;
		static Guid id_ToolSolidHowPlace;
		static Guid id_ToolSolidExtrusion;
		static Guid id_ToolSolidRotation;
		static Guid id_ToolSolidSweep;
		static Guid id_ToolSubtractBox;
		static Guid id_ToolSubtractPlane;

		/// <summary>
		/// Resource strings read when the instance is created and returned unchanged by the IPlugIn
		/// properties.
		/// </summary>
		private readonly String m_strName = ResourceHelper.GetString( "strPlugInName" );
		private readonly String m_strDescription = ResourceHelper.GetString( "strPlugInDescription" );
		private readonly String m_strAuthor = ResourceHelper.GetString( "strPlugInAuthor" );
		/// <summary>
		/// Reads the version of the assembly running this code at construction time.
		/// </summary>
		private readonly String m_strVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		/// <summary>
		/// Returned as ApplicationID and passed to LicenseHelper.AddLicense when a license file is
		/// read.
		/// </summary>
		private const string c_licenseID = "SolidConstruction";
		#endregion
		#endregion
	}
}
