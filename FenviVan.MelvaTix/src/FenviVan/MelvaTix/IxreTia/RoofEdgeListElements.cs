/*
 * Sums roof edge lengths by edge type and groups the totals by story for the roof edge report. For
 * each roof in the collection, GetRoofEdgeList builds a RoofValues entry from the roof's own
 * surfaces and one DormerValues entry per dormer. Both are filled by AddEdgeLength, which reads
 * the CyRoofEdge stored on each edge ray and adds its length to the matching total. Once all roofs
 * are read, the entries are bucketed into StoryWithRoofElements by story name.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Presentation;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Dialogs;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Roof;


namespace FenviVan.MelvaTix.IxreTia {
    /// <summary>
    /// One report group: a story's dialog title and the roof entries on that story, in collection
    /// order. A roof without a parent story lands in the group whose name is the empty string.
    /// </summary>
    public class StoryWithRoofElements {
        public string name = "";
        public List<RoofValues> objects = new List<RoofValues>( );
        public StoryWithRoofElements(string name) {
            this.name = name;
        }
    }
    public class RoofEdgeListElements {
        BaseObjectCollList roofColl;

        public RoofEdgeListElements(BaseObjectCollList roofColl) {
            this.roofColl = roofColl;
        }

        /// <summary>
        /// Roofs are numbered from 1 across the whole collection, not per story, so the first roof
        /// on a second story may carry the number 3. Dormers are numbered from 1 again inside each
        /// roof.
        /// </summary>
        public List<StoryWithRoofElements> GetRoofEdgeList( ) {
            List<StoryWithRoofElements> storyList = new List<StoryWithRoofElements>( );

            ArrayList roofDcts = new ArrayList( );
            int cntRoofs = 1;
            foreach ( BaseRoofShape roof in roofColl ) {
                string storyName = "";
                if ( roof.ParentStory != null )
                    storyName = roof.ParentStory.DialogTitle;
                RoofValues roofDct = new RoofValues( ResourceHelper.GetString( "strRoof" ) + " " + cntRoofs.ToString( ), storyName );
                foreach ( BaseRoofSurface brsf in roof.FindChildren( typeof( BaseRoofSurface ), true ) ) {
                    // Surfaces inside dormers are left out here so that their edges are counted
                    // only in the dormer totals; a crease's wind zone repeats its surface's edges.
                    if ( brsf.FindParent( typeof( BaseDormerShape ) ) == null && !( brsf is RoofWindZoneElement ) ) {
                        // A surface without RoofSurface geometry contributes no edges.
                        if ( brsf.RoofSurface != null ) {
                            foreach ( RayXYZ ray in brsf.RoofSurface.GetEdges( true ).Rays )
                                AddEdgeLength( ray, roofDct );
                        }
                    }
                }
                int cntDormers = 1;
                foreach ( BaseDormerShape bds in roof.FindChildren( typeof( BaseDormerShape ), true ) ) {
                    string strDormer = ResourceHelper.GetString( "strDormer" );
                    // The dormer label starts with a space before the strDormer text and its
                    // number; roof labels do not.
                    DormerValues dormerDct = new DormerValues( " " + strDormer + " " + cntDormers.ToString( ), storyName );
                    foreach ( BaseRoofSurface brsf in bds.FindChildren( typeof( BaseRoofSurface ), true ) ) {
                        if ( brsf.RoofSurface != null ) {
                            foreach ( RayXYZ ray in brsf.RoofSurface.GetEdges( true ).Rays ) {
                                AddEdgeLength( ray, dormerDct );
                            }
                        }
                    }
                    roofDct.dormers.Add( dormerDct );
                    cntDormers++;
                }
                roofDcts.Add( roofDct );
                cntRoofs++;
            }

            //Groupieren
            foreach ( RoofValues ro in roofDcts ) {
                StoryWithRoofElements swr = new StoryWithRoofElements( ro.storyName );
                if ( !ContainsStoryName( storyList, swr.name ) ) {
                    storyList.Add( swr );
                }
            }
            // The second pass puts each roof into the group with the same story name, so two
            // stories with the same dialog title share one group.
            foreach ( StoryWithRoofElements sRof in storyList ) {
                foreach ( RoofValues ro in roofDcts ) {
                    if ( sRof.name == ro.storyName )
                        sRof.objects.Add( ro );
                }
            }
            return storyList;
        }

        private bool ContainsStoryName(List<StoryWithRoofElements> storyList, string str) {
            foreach(StoryWithRoofElements sRof in storyList)
                if (sRof.name == str)
                    return true;
            return false;
        }

        /// <summary>
        /// Adds one edge's length to the total for its edge type. ray.Tag must hold a CyRoofEdge,
        /// and a type not listed in the switch adds nothing. The length is the distance from the
        /// edge point to its P2.
        /// </summary>
        void AddEdgeLength(RayXYZ ray, CommonValues dct) {
            CyRoofEdge rfe = ray.Tag as CyRoofEdge;
            int typID = rfe.Info.TypeID;
            double dist;
            switch (typID) {
                // The split goes by the height change from the edge point to P2. From z 3.0 to
                // 5.5, dz is 2.5 and the length goes to vergeRight; from 3.0 to 3.0 or to a lower
                // point it goes to vergeLeft. The 1e-8 threshold treats tiny rises as level.
                case (int)eRoofElemTyp.Valley: {
                        double dz = rfe.P2.z - rfe.z;
                        dist = rfe.GetDistanceTo(rfe.P2);
                        if (dz < 1e-8)
                            dct.vergeLeft += dist;
                        else
                            dct.vergeRight += dist;
                        break;
                    }
                case (int)eRoofElemTyp.Eaves: {
                        dist = rfe.GetDistanceTo(rfe.P2);
                        dct.eaves += dist;
                        break;
                    }
                case (int)eRoofElemTyp.Ridge: {
                        // Ridge edges count only when Info.IsActive is set; inactive ones are
                        // skipped.
                        if (rfe.Info.IsActive) {
                            dist = rfe.GetDistanceTo(rfe.P2);
                            dct.ridge += dist;
                        }
                        break;
                    }
                 case (int)eRoofElemTyp.HalfRidge: {
                        dist = rfe.GetDistanceTo(rfe.P2);
                        dct.halfRidge += dist;
                        break;
                    }
                case (int)eRoofElemTyp.AngleRidgeIn:
                case (int)eRoofElemTyp.AngleRidgeOut: {
                        // Inner and outer angle ridges share one total and count only when active.
                        if (rfe.Info.IsActive) {
                            dist = rfe.GetDistanceTo(rfe.P2);
                            dct.angle += dist;
                        }
                        break;
                    }
                // Inner and outer step valleys share the valley total; the inner one counts
                // regardless of IsActive.
                case (int)eRoofElemTyp.StepValleyIn: {
                        dist = rfe.GetDistanceTo(rfe.P2);
                        dct.valley += dist;
                        break;
                    }
                case (int)eRoofElemTyp.StepValleyOut: {
                        if (rfe.Info.IsActive) {
                            dist = rfe.GetDistanceTo(rfe.P2);
                            dct.valley += dist;
                        }
                        break;
                    }

                case (int)eRoofElemTyp.HoleIn: {
                        dist = rfe.GetDistanceTo(rfe.P2);
                        dct.hole += dist;
                        break;
                    }
            }
        }
    }
}
