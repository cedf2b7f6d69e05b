/*
 * Builds timber members for a roof: hip and valley rafters and valley boards from roof edges, and
 * trimmer joists and packing pieces around openings such as roof windows and chimneys.
 * TrimByRafter works in the crease's local plane. It places up to four candidate rays around an
 * opening's bounding box, shortens them against the joint rays, and turns them into NC beam nodes
 * tagged with a Position attribute. It then moves them to world coordinates with the crease
 * matrix, trims them against valleys, and stores each node back in the ray's JointTag.
 * CreateJoints and SynchronyzeJoints read those tagged rays and turn them into BeamTrimmerJoint
 * elements. The shared roof field supplies the level height, materials and rafter material for
 * everything built here.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Brivelin.CyGUI.GraphXYZ;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Shapes.Geo2D;

using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;

using Brivelin.CyRoof;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

using Brivelin.CyUtil;

using Brivelin.CyAEC.Elements.Connection;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// RennotraStaticalStructure oluþturma iþlemlerini gerçekleþtirir . 
	/// </summary>
	public partial class RoofStaticalStructure
	{
		/// <summary>
		/// Köþe veya dere mertek profili oluþturur.
		/// </summary>
		private BeamAngleValley CreateAngleValleyFrame( BeamAngleProperties aProps , BeamValleyProperties bProps , BaseRoofSurface surface , CyRoofEdge info , CyRoofEdgeInfo cData )
		{	
			// TypeID 8 selects the valley template and any other type selects the angle template;
			// either way the method then works on a clone of the chosen template.
			BeamAngleValleyProperties dProps = null;
			if( cData.TypeID == 8 )
				dProps = bProps.Clone() as BeamValleyProperties;
			else
				dProps = aProps.Clone() as BeamAngleProperties;

			dProps.BotGroove = false;
			dProps.GroundMove = true;
			dProps.DeepMove = false;

			// Width and height are always overridden by the roof-wide hip/valley rafter size (x is
			// width, y is height), whatever the template held.
			dProps.Width	= roof.RoofProps.SizeHipValleyRafter.x;
			dProps.Height	= roof.RoofProps.SizeHipValleyRafter.y;

			// The display name follows the clone's IsValley flag, not the TypeID test above.
			if( dProps.IsValley == false )
				dProps.Bough.Name = ResourceHelper.GetString( "strAngleRafter" );
			else
				dProps.Bough.Name = ResourceHelper.GetString( "strValleyRafter" );

			BeamAngleValley beam = new BeamAngleValley( this.roof.Document , dProps );
			if( this.roof != null ) beam.CopyMaterialFrom( this.roof.RoofProps.Materials[7] );

			// When GetNcNode returns null the beam is still added to the section, but it has no
			// Bough.
			NcNode node = beam.GetNcNode( info );
			if( node != null )
			{
				NcTree tree = new NcTree();
				beam.Bough = tree.Root.AddClient( node );

				// The node is built at z = 0, so it is lifted by the roof's level height.
				beam.Bough.Movements.Add( new NcMovementTranslation( new Vector3( 0.0 , 0.0 , this.roof.GetLevelZ() ) ) );

			}

			// The surface is expected to sit under a BaseRoofSection, which becomes the owner of
			// the new beam.
			BaseRoofSection parentSection  = surface.FindParent( typeof( BaseRoofSection ) ) as BaseRoofSection;
			parentSection.AddChildElement( beam , false );

			return beam;
		}

		private BeamValleyBoard CreateValleyBoard( BeamValleyBoardProperties bProps , BaseRoofSurface surface , CyRoofEdge info )
		{				
			BeamValleyBoardProperties dProps = null;
			dProps = bProps.Clone() as BeamValleyBoardProperties;

			BeamValleyBoard beam = new BeamValleyBoard( this.roof.Document , dProps );
			if( this.roof != null ) 
				beam.CopyMaterialFrom( this.roof.RoofProps.Materials[7] );

			dProps.Bough.Name = ResourceHelper.GetString( "strValleyBoard" );

			NcNode node = beam.GetNcNode( info );
			if( node != null )
			{
				NcTree tree = new NcTree();
				beam.Bough = tree.Root.AddClient( node );

				beam.Bough.Movements.Add( new NcMovementTranslation( new Vector3( 0.0 , 0.0 , this.roof.GetLevelZ() ) ) );

				// Every reference edge returned as a CyRoofEdge, and the given edge itself, get
				// this same node as their NcComponent, so all edges of the valley share one board
				// node. Entries of any other type are skipped.
				Vector3List refs = BeamValleyBoard.GetRefValleyEdges( info , surface.RoofSurface );
				if( refs != null )
				{
					for( int i = 0 ; i < refs.Count ; i++ )
					{
						CyRoofEdge refEdge = refs[i] as CyRoofEdge;
						if( refEdge != null )
						{
							refEdge.Info.NcComponent = node;
						}
					}
				}
				info.Info.NcComponent = node;
			}

			BaseRoofSection parentSection  = surface.FindParent( typeof( BaseRoofSection ) ) as BaseRoofSection;
			parentSection.AddChildElement( beam , false );

			return beam;
		}

		/// <summary>
		/// Binen kesiþim verilerine göre birþtekiiþ dikmelerini geometrik hesaplarlar.
		/// </summary>
		internal static void CreateJoints( AECElement ele , RayXYZArray rays , ref BaseObjectCollList bJoints )
		{			
			// Each ray's tag must be a JointTag. A tag that already carries a trimmer element
			// rebuilds that element with the new node, then removes it from bJoints. Afterwards
			// bJoints holds only joints that no ray matched. The list is changed in place; the ref
			// variable itself is never reassigned.
			for( int lp = 0 ; lp < rays.Count ; lp++ )
			{
				JointTag tag = rays.Item(lp).Tag as JointTag;
				if( tag.existTrimmerEle != null )
				{
					BeamTrimmerJoint beam = tag.existTrimmerEle;
					beam.SetReferenceToReplacement( tag.ParentAECElement );
					NcTree tree = new NcTree();
					beam.Bough = tree.Root.AddClient( tag.ncNode );
					beam.ConstructSolidGeometry();
					bJoints.Remove( tag.existTrimmerEle );
				}
				else
				{
					// Wood dimensions for a new joint come from the owning element and the tag's
					// location (top, bottom, left or right).
					BaseNcBeamProperties baseProps = new BaseNcBeamProperties( BeamTrimmerJoint.getBeamTrimmerJointWood( ele , tag.location ) , tag.ncNode );
					BeamTrimmerJoint joint = new BeamTrimmerJoint( ele.Document , baseProps );					
					joint.Document = ele.Document;
					joint.ConstructSolidGeometry();

					joint.SetReferenceToReplacement( tag.ParentAECElement );
					ele.AddChildElement( joint , false );
				}
			}
		}

		/// <summary>
		/// Pairs rays with existing joints by index. For example, with 3 rays and 2 joints, joints
		/// 0 and 1 are rebuilt from rays 0 and 1 and a new joint is created for ray 2. Joints
		/// beyond rays.Count are left unchanged.
		/// </summary>
		internal static void SynchronyzeJoints( AECElement ele , RayXYZArray rays , BaseObjectCollList bJoints )
		{
			for( int lp = 0 ; lp < rays.Count ; lp++ )
			{
				JointTag tag = rays.Item(lp).Tag as JointTag;
				if( lp < bJoints.Count )
				{
					BeamTrimmerJoint beam = bJoints[lp] as BeamTrimmerJoint;
					beam.SetReferenceToReplacement( tag.ParentAECElement );
					NcTree tree = new NcTree();
					beam.Bough = tree.Root.AddClient( tag.ncNode );
					beam.ConstructSolidGeometry();
				}
				else
				{
					BaseNcBeamProperties baseProps = new BaseNcBeamProperties( BeamTrimmerJoint.getBeamTrimmerJointWood( ele , tag.location ) , tag.ncNode );
					BeamTrimmerJoint joint = new BeamTrimmerJoint( ele.Document , baseProps );					
					joint.Document = ele.Document;
					joint.ConstructSolidGeometry();

					joint.SetReferenceToReplacement( tag.ParentAECElement );
					ele.AddChildElement( joint , false );
				}
			}
		}

		/// <summary>
		/// Returns null for a null ray or one whose direction is 0.1 or shorter. Otherwise it
		/// creates a horizontal beam node with width v2.x, height v2.y and the roof's rafter
		/// material. The node and ray are linked both ways: node.Tag is the ray and the ray
		/// origin's tag is the node.
		/// </summary>
		private NcNode CreateBeamNode( string strName , NcNode inNode , RayXYZ xr , Vector2 v2 , int typ )
		{
			if ( xr == null ) return null;
			if ( xr.Dir.Length > 0.1 )
			{
				NcNode newNode = inNode.CreateBeamNode( false , strName , xr , eAxisPosture.hor , v2.x , v2.y , this.roof.MatRafter );
				if ( newNode != null )
				{
					newNode.Typ = typ;
					newNode.Tag = xr;
					xr.Org.Tag = newNode;
					return newNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Projects the ray to 2D through its start and end points. It returns true as soon as
		/// clipping against any polygon leaves at least one segment, and false for an empty list.
		/// </summary>
		private bool isHit( RayXYZ xr , Poly2List bounds )
		{
			Line2 line2 = new Line2( new Vector2( xr.Org ) , new Vector2( xr.End ) );
			foreach( Poly2 p in bounds )
			{
				Line2List rs = p.CreateClippedLines( line2 , true );
				if ( rs != null && rs.Count > 0 )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps the ray only when every polygon contains at least one of its two end points. An
		/// empty list returns the ray unchanged, and a null ray passes through as null.
		/// </summary>
		private RayXYZ isInside( RayXYZ xr , Poly2List bounds )
		{
			if ( xr == null )
				return null;
			Vector2 v2Org = new Vector2( xr.Org );
			Vector2 v2Org2 = new Vector2( xr.End );
			foreach( Poly2 p in bounds )
			{
				if ( ! p.IsPointInside( v2Org ) && ! p.IsPointInside( v2Org2 ) )
					return null;
			}
			return xr;
		}

		/// <summary>
		/// Copies width and height into newNode's WY and HZ parameters from the first joint that
		/// references ele and has the same Position attribute string. Any exception is swallowed
		/// and leaves newNode as it was.
		/// </summary>
		private void MargeBeams( AECElement ele , BaseObjectCollList nJoints , NcNode newNode )
		{
			try 
			{
				if ( newNode == null ) return;
				foreach( BeamTrimmerJoint jb in nJoints )
				{
					BeamTrimmerJoint j = jb;
					if ( j.HasReferenceToReplacement( ele ) )
					{
						NcAttribute a2 = j.Bough.Attributes.Find( "Position" );
						NcAttribute a3 = newNode.Attributes.Find( "Position" );
						if ( a2 != null && a3 != null && a2.mVal == a3.mVal )
						{
							newNode.SetParaDouble( "WY" , j.BeamProperties.Width );
							newNode.SetParaDouble( "HZ" , j.BeamProperties.Height );

							return;
						}
					}
				}
			} 
			catch {}
		}

		bool TrimByRafter( BaseRoofCrease crease , RayXYZArray axes , int idx , Poly3List p3s , Poly2List p2s , Poly2List oBounds , RayXYZArray jointRays , BaseObjectCollList bJoints , RayXYZArray checkRays ) 
		{			
			try 
			{
				AECElement parent = null;
				TimberReplacementProperties rProperties = null;
				// The parent and the replacement settings come from the polygon's tag. A roof
				// window supplies its typed TimberReplacementProperties; a chimney supplies its
				// first replacement property of type Rafter.
				if ( p3s[idx].Tag is BaseRoofWindow ) 
				{
					parent = (AECElement)p3s[idx].Tag;
					rProperties = ((BaseRoofWindow)p3s[idx].Tag).Properties.GetTypedObject( typeof( TimberReplacementProperties ) ) as TimberReplacementProperties;
				}
				else if ( p3s[idx].Tag is ChimneyTag )
				{
					ChimneyTag args = p3s[idx].Tag as ChimneyTag;
					parent = args.chimney;					
					foreach( BaseProperties b in args.chimney.Properties )
					{
						TimberReplacementProperties tr = b as TimberReplacementProperties;
						if ( tr != null && tr.Type == eReplacementTypes.Rafter )
						{
							rProperties = tr;
							break;
						}
					}
				}
				Crease bEdgeProperties = crease.CreaseProperties.Data;
				Poly3 poly = p3s[ idx ];
				BBox3 poly3BBox = poly.GetBBox();
				// All four sizes start from the crease's rafter wood; the false flag gives the
				// width value and true the height.
				double trimmerWidth = bEdgeProperties.GetWoodDimension( RoofComponentType.Rafter , false );
				double trimmerHeight = bEdgeProperties.GetWoodDimension( RoofComponentType.Rafter , true );
				double pieceWidth = bEdgeProperties.GetWoodDimension( RoofComponentType.Rafter , false );
				double pieceHeight = bEdgeProperties.GetWoodDimension( RoofComponentType.Rafter , true );

				// For a TiePiece replacement, the first tie piece's size is used. The block below
				// then replaces both widths again, and the heights too unless the RafterHeight
				// flags are set.
				if( rProperties != null && rProperties.Type == eReplacementTypes.TiePiece )
				{
					if( bEdgeProperties.TiePieces.Count > 0 )
					{
						trimmerWidth = bEdgeProperties.TiePieces[0].Width;
						trimmerHeight = bEdgeProperties.TiePieces[0].Height;
						pieceWidth = bEdgeProperties.TiePieces[0].Width;
						pieceHeight = bEdgeProperties.TiePieces[0].Height;
					}
				}

				// Serbest seçilmiþse
				if( rProperties != null )
				{
					trimmerWidth = rProperties.TrimmerJoistWidth;
					if( rProperties.TrimmerJoistRafterHeight == false )
						trimmerHeight = rProperties.TrimmerJoistHeight;

					pieceWidth = rProperties.PackedPieceWidth;
					if( rProperties.PackedPieceRafterHeight == false )
						pieceHeight = rProperties.PackedPieceHeight;
				}
				else
				{
					// Without stored settings a default object is made for the tag type, so that
					// the GeometricManuel flags below can still be read.
					if ( p3s[ idx ].Tag is BaseRoofWindow ) 
						rProperties = new TimberReplacementProperties( typeof( BaseRoofWindow ) , eReplacementTypes.RoofWindow , 0 );
					else if ( p3s[ idx ].Tag is ChimneyTag )
						rProperties = new TimberReplacementProperties( typeof( BaseChimney ) , eReplacementTypes.Rafter , 0 );
				}
				NcNode beamRoot = (NcNode)( new NcTree() ).Root.CreateLogicalNode( "replacement" );
				string strJoist = Brivelin.CyAEC.ResourceHelper.GetString( "strTrimmerJoist" );
				string strOutFrame = Brivelin.CyAEC.ResourceHelper.GetString( "strPackingPiece" );
				Vector2 joistDim = new Vector2( trimmerWidth , trimmerHeight );
				Vector2 frameDim = new Vector2( pieceWidth , pieceHeight );
				RayXYZ rTop = null;
				RayXYZ rBtm = null;
				// Top and bottom joists are only placed for polygons with more than 3 points. They
				// span the box width along x, inset by half a trimmer width. For example, with a
				// box from y 0 to 1.2 and a width of 0.08, the rays run at y 1.16 and y 0.04.
				if ( p3s[ idx ].Points.Count > 3 )
				{
					double org = poly3BBox.min.x;
					double dir = poly3BBox.Width;
					rTop = new RayXYZ( false , new Vector3( org , poly3BBox.max.y - 0.5 * trimmerWidth , 0.0 ) , new Vector3( dir , 0.0 , 0.0 ) , new JointTag( eTrimmerLocation.top , poly as CyRoofSurface ) );
					rBtm = new RayXYZ( false , new Vector3( org , poly3BBox.min.y + 0.5 * trimmerWidth , 0.0 ) , new Vector3( dir , 0.0 , 0.0 ) , new JointTag( eTrimmerLocation.bottom , poly as CyRoofSurface ) );
				}                
				BBox2 bb = p2s[ idx ].GetBBox();
				RayXYZ rLft;
				RayXYZ rRgt;
				// The distances returned here decide below whether there is room for a packing
				// piece on each side.
				findNearLines( trimmerWidth , axes , bb.min.x , bb.max.x , out rLft , out rRgt , out double lftDist , out double rgtDist );
				RayXYZ rLft2 = null;
				RayXYZ rRgt2 = null;
				// Side pieces run along y, shortened by one piece width at each end and placed
				// half a piece width outside the box. For example, with a depth of 1.2 and a width
				// of 0.06, each piece starts at min.y + 0.06 and is 1.08 long. A side piece is
				// dropped if it touches any opening polygon.
				double polyDepth = poly3BBox.Depth - 2.0 * pieceWidth;
				double polyMinDepth = poly3BBox.min.y + pieceWidth;
				if ( polyDepth > 0.1 )
				{
					if ( lftDist > pieceWidth )
					{
						rLft2 = new RayXYZ( false , new Vector3( bb.min.x - ( 0.5 * pieceWidth ) , polyMinDepth , 0.0 ) , new Vector3( 0.0 , polyDepth , 0.0 ) , new JointTag( eTrimmerLocation.left , poly as CyRoofSurface) );
						if ( isHit( rLft2 , p2s ) )
						{
							rLft2 = null;
						}
					}
					if ( rgtDist > pieceWidth )
					{
						rRgt2 = new RayXYZ( false , new Vector3( bb.max.x + ( 0.5 * pieceWidth ) , polyMinDepth , 0.0 ) , new Vector3( 0.0 , polyDepth , 0.0 ) , new JointTag( eTrimmerLocation.right , poly as CyRoofSurface ) );
						if ( isHit( rRgt2 , p2s ) )
						{
							rRgt2 = null;
						}
					}
				}
				// All four candidates must also lie within the outer bounds; rays already null
				// stay null.
				rTop = isInside( rTop , oBounds );
				rBtm = isInside( rBtm , oBounds );
				rLft2 = isInside( rLft2 , oBounds );
				rRgt2 = isInside( rRgt2 , oBounds );
				RayXYZArray jRays = new RayXYZArray();
				if ( rTop != null )
				{
					jRays.Add( rTop );
				}
				if ( rBtm != null )
				{
					jRays.Add( rBtm );
				}
				if ( rLft2 != null )
				{
					jRays.Add( rLft2 );
				}
				if ( rRgt2 != null )
				{
					jRays.Add( rRgt2 );
				}
				int addedCnt = 0;
				// Each candidate is intersected with every joint ray at a 1e-8 tolerance, and each
				// hit point is tagged with the joint ray it came from. With one hit, the part on
				// the side of the ray's start point is kept when that start lies inside the hit
				// edge's surface, otherwise the part after the hit. With two hits, the span
				// between them is kept. Zero or more than two hits leave the ray as it is.
				foreach( RayXYZ rTmr in jRays.Rays )
				{				
					Vector3List pList = new Vector3List();
					JointCrossRef cRef = null;
					foreach( RayXYZ rJoint in jointRays.Rays )
					{
						Vector3 intSec = RayXYZ.InterSectionTwoLines( rTmr , rJoint , 0.00000001 );
						if ( intSec != null )
						{
							intSec.Tag = rJoint;
							pList.Add( intSec );
						}
					}
					RayXYZ ray1 = null;
					if ( pList.Count == 1 )
					{
						// se sag veya sol olmalidir
						if( ( new Poly2( ( ( pList[0].Tag as RayXYZ ).Tag as CyRoofEdge ).Info.ParentSurface , AxisType.xyz ) ).IsPointInside( new Vector2( rTmr.Org ) , true , false ) )
						{
							CyRoofEdge rdTag = (pList[0].Tag as RayXYZ).Tag as CyRoofEdge;
							cRef = new JointCrossRef( null , rdTag.Info.CrossReference as CyRoofEdge );
							ray1 = new RayXYZ( rTmr.Org , pList[0] );
						}
						else
						{
							CyRoofEdge rdTag = (pList[0].Tag as RayXYZ).Tag as CyRoofEdge;
							cRef = new JointCrossRef( rdTag.Info.CrossReference as CyRoofEdge , null );
							ray1 = new RayXYZ( pList[0] , rTmr.End );
						}
						// A shortened ray is only accepted when it is longer than 0.3. In that
						// case the candidate is changed in place and gets the edge
						// cross-references that later valley trimming matches against.
						if( ray1.Dir.Length > 0.3 )
						{
							rTmr.Org.CopyValuesFrom( ray1.Org );
							rTmr.Dir.CopyValuesFrom( ray1.Dir );
							(rTmr.Tag as JointTag).axisEdgeRefs = cRef;
							addedCnt++;
						}
					}
					else if( pList.Count == 2 )
					{
						ray1 = new RayXYZ( pList[0] , pList[1] );
						if ( ray1.Dir.Length > 0.3 )
						{
							RayXYZ ray2 = pList[0].Tag as RayXYZ;
							RayXYZ dList = pList[1].Tag as RayXYZ;
							CyRoofEdge cyEdge1 = ray2.Tag as CyRoofEdge;
							CyRoofEdge cyEdge2 = dList.Tag as CyRoofEdge;
							cRef = new JointCrossRef( cyEdge1.Info.CrossReference as CyRoofEdge , cyEdge2.Info.CrossReference as CyRoofEdge );
							rTmr.Org.CopyValuesFrom( ray1.Org );
							rTmr.Dir.CopyValuesFrom( ray1.Dir );
							(rTmr.Tag as JointTag).axisEdgeRefs = cRef;
							addedCnt++;
						}
					}
				}

				// Existing joints of the same parent, other than tie-piece trimmers, are sorted by
				// their Position text. If two share a position, the later one wins.
				BaseObjectCollList replacements = crease.FindChildren( typeof( BeamTrimmerJoint ) , true );
				BeamTrimmerJoint existTop = null;
				BeamTrimmerJoint existBtm = null;
				BeamTrimmerJoint existLft = null;
				BeamTrimmerJoint existRgt = null;
				foreach( BaseObject b in replacements )
				{
					BeamTrimmerJoint joint = (BeamTrimmerJoint)b;
					if ( joint.HasReferenceToReplacement( parent ) && !joint.IsTiePieceTrimmer )
					{
						NcAttribute position = joint.Bough.Attributes.Find( "Position" );
						if ( position != null )
						{
							if ( position.mVal == "Top" )
								existTop = joint;
							else if ( position.mVal == "Btm" )
								existBtm = joint;
							else if ( position.mVal == "Lft" )
								existLft = joint;
							else if ( position.mVal == "Rgt" )
								existRgt = joint;
						}
					}
				}			
				NcNode nTop = null;
				NcNode nBtm = null;
				NcNode nLft = null;
				NcNode nRgt = null;
				// Each side is either rebuilt automatically, when its manual flag is off and
				// canCreateBeam allows it, or taken from the existing joint's bough when the flag
				// is on. Top and bottom get trimmer joists (type 10023, joist size); left and
				// right get packing pieces (type 10022, piece size). Otherwise that side gets no
				// node.
				Matrix34 tInv = Matrix34.Invert( crease.CreaseMatrix );
				if ( rProperties.GeometricManuelTop == false && canCreateBeam( existTop ) )
				{
					nTop = this.CreateBeamNode( strJoist , beamRoot , rTop , joistDim , 10023 );
					if ( nTop != null )
					{
						nTop.Attributes.Add( new NcAttribute( "Position" , "Top" , false ) );
					}
				}
				else if ( rProperties.GeometricManuelTop == true && existTop != null )
				{
					nTop = this.CreateNode( tInv , rTop , existTop.Bough );
				}
				if ( rProperties.GeometricManuelBtm == false && canCreateBeam( existBtm ) )
				{
					nBtm = this.CreateBeamNode( strJoist , beamRoot , rBtm , joistDim , 10023 );
					if ( nBtm != null )
					{
						nBtm.Attributes.Add( new NcAttribute( "Position" , "Btm" , false ) );
					}
				}
				else if ( rProperties.GeometricManuelBtm == true && existBtm != null )
				{
					nBtm = this.CreateNode( tInv , rBtm , existBtm.Bough );
				}
				if ( rProperties.GeometricManuelLft == false && canCreateBeam( existLft ) )
				{
					nLft = this.CreateBeamNode( strOutFrame , beamRoot , rLft2 , frameDim , 10022 );
					if ( nLft != null )
					{
						nLft.Attributes.Add( new NcAttribute( "Position" , "Lft" , false ) );
					}
				}
				else if ( rProperties.GeometricManuelLft == true && existLft != null )
				{
					nLft = this.CreateNode( tInv , rLft2 , existLft.Bough );
				}
				if ( rProperties.GeometricManuelRgt == false && canCreateBeam( existRgt ) )
				{
					nRgt = this.CreateBeamNode( strOutFrame , beamRoot , rRgt2 , frameDim , 10022 );
					if ( nRgt != null )
					{
						nRgt.Attributes.Add( new NcAttribute( "Position" , "Rgt" , false ) );
					}
				}
				else if ( rProperties.GeometricManuelRgt == true && existRgt != null )
				{
					nRgt = this.CreateNode( tInv , rRgt2 , existRgt.Bough );
				}
				NcBaseObjCollection nodes = new NcBaseObjCollection();
				if ( nTop != null )
				{
					nodes.Add( nTop );
				}
				if ( nBtm != null )
				{
					nodes.Add( nBtm );
				}
				if ( nLft != null )
				{
					nodes.Add( nLft );
				}
				if ( nRgt != null )
				{
					nodes.Add( nRgt );
				}
				foreach( NcNode node in nodes )
				{
					// The rays were laid out in the crease's local plane. Each node is therefore
					// moved by its own matrix times the crease matrix, and its tag ray is replaced
					// by a world-space copy that keeps the original JointTag.
					Matrix34 resMatrix = node.Matrix * crease.CreaseMatrix;
					node.TransformCoordinates( true , resMatrix );
					RayXYZ xr1 = node.Tag as RayXYZ;
					if ( xr1 != null )
					{
						object tag = xr1.Tag;
						RayXYZ xr2 = RayXYZ.TransCoordinates( xr1 , crease.CreaseMatrix );
						xr2.Tag = tag;
						node.Tag = xr2 ;
					}
				}
				// Valley trimming runs only if at least one candidate was shortened. For each
				// joint ray, the nodes whose edge references name that ray's cross-reference edge
				// are collected without duplicates and trimmed together. A failure on one joint
				// ray is logged and the loop goes on.
				if ( addedCnt > 0 )
				{
					foreach( RayXYZ rTmr in jointRays.Rays )
					{
						try 
						{
							CyRoofEdge jEdge = ( rTmr.Tag as CyRoofEdge ).Info.CrossReference;
							NcBaseObjCollection joints = new NcBaseObjCollection();
							foreach( NcNode node in nodes )
							{
								JointTagBase tag1 = ( node.Tag as RayXYZ ).Tag as JointTagBase;
								if ( tag1 != null && tag1.axisEdgeRefs != null )
								{
									if ( jEdge.Equals( tag1.axisEdgeRefs.mEdgeOnBegin ) || jEdge.Equals( tag1.axisEdgeRefs.mEdgeOnEnd ) )
									{
										bool exist = false;
										foreach( NcNode node1 in joints )
										{
											if ( node.Equals( node1 ) )
											{
												exist = true;
												break;
											}
										}
										if ( ! exist )
										{
											joints.Add( node );
										}
									}
								}
							}
							if ( joints.Count > 0 )
							{
								TrimValleys( bEdgeProperties , jEdge , joints , 0.0 , false );
							}
						}
						catch( Exception uu )
						{
							Logging.Log( this , uu );
						}
					}
				}

				// Each node is written back into its JointTag and its world ray is added to
				// checkRays when given; this is the form read by CreateJoints and
				// SynchronyzeJoints.
				foreach( NcNode node in nodes )
				{
					RayXYZ xr = ( node.Tag as RayXYZ );
					(xr.Tag as JointTag).ncNode = node;
					if ( checkRays != null ) checkRays.Add( xr );
				}
				return true;
			}	
			catch ( Exception e ) 
			{
				// Any failure is logged and reported as false. Nodes and rays changed before the
				// failure keep those changes.
				Logging.Log( this , e );
				return false;
			}			
		}
	}
}
