/*
 * Cross-section data for a standing seam sheet, built on the trapezoid profile data. The default
 * constructor replaces the base defaults with a single segment of width 1.0, a 0.01 top ledge and
 * no slope. CreateCrossSectionPoly draws a one-segment seam outline and falls back to a plain
 * rectangle when that fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil.Configuration;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// holds the data of the standing seam attributes
	/// </summary>
	[ Serializable ]
    public class StandingSeamData : TrapezProfileData, ISheetProfileData {
        /// <summary>
        /// LedgeHeight keeps the base default of 0.12, and the base constructor has already styled
        /// the line properties.
        /// </summary>
        public StandingSeamData( ) {
            LedgeWidthTop = 0.01;
            LedgeWidthSlope = 0.0;
            SegmentWidth = 1.0;
            CntSegments = 1;
        }
        public StandingSeamData(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        /// <summary>
        /// The copy takes every value from the source, not the defaults above.
        /// </summary>
        public StandingSeamData(StandingSeamData standingSeamData)
            : base(standingSeamData) {
        }

        /// <summary>
        /// Returning the derived type means a clone still draws the seam outline.
        /// </summary>
        public override object Clone( ) {
            return new StandingSeamData(this);
        }
        /// <summary>
        /// Builds a closed 12-point outline for one segment and centres it at the origin.
        /// CntSegments is set to 1 as a side effect, so ElementWidth afterwards equals
        /// SegmentWidth.
        /// </summary>
        public override Poly2 CreateCrossSectionPoly( ) {
            CntSegments = 1;
            try {
                Poly2 poly = new Poly2( );

                // b is the offset between the outline's inner and outer lines, and criticalWidth
                // is the seam width. h is at least 2b, so the lines at h - b and b stay apart.
                double b = 0.002;
                double criticalWidth = 0.01;
                double h = System.Math.Max( 2 * b, LedgeHeight );

                // With the default SegmentWidth of 1.0, w is 0.99. Below 0.011, w falls under
                // 0.001 and the rectangle fallback is used.
                double w = SegmentWidth - criticalWidth;
                if ( w < 0.001 ) {
                    throw new Exception( "segmentWidth is to short" );
                }

                List<Vector2> nodes = new List<Vector2>( ) {
                    new Vector2( -criticalWidth / 2, h - b),
                    new Vector2( -criticalWidth / 2, b ),
                    new Vector2( w - b, b ),
                    new Vector2( w - b, h),
                    new Vector2( w + criticalWidth, h),
                    new Vector2( w + criticalWidth, b),
                    new Vector2( w + criticalWidth - b, b),
                    new Vector2( w + criticalWidth - b, h - b),
                    new Vector2( w + b, h - b),
                    new Vector2( w + b, 0 ),
                    new Vector2( -b - criticalWidth / 2, 0 ),
                    new Vector2( -b - criticalWidth / 2, h - b)
                };

                foreach ( Vector2 p in nodes ) {
                    poly.Points.Add( p );
                }

                if ( !poly.IsValid ) {
                    throw new Exception( "wrong cross section polygon" );
                }


                // With the defaults the shift is (-0.5, -0.06).
                double posi = SegmentWidth;
                poly.Translate( 0.5 * -posi, 0.5 * -h );
                poly.Closed = true;
                return poly;
            } catch {
                // Callers receive the rectangle built here whenever building the profile fails.
                Poly2 poly = new Poly2( );

                // Both sizes are held to at least 0.001, so the rectangle never collapses.
                double h = Math.Max( 0.001, LedgeHeight );
                double w = Math.Max( 0.001, SegmentWidth );

                poly.AddPoint( new Vector2( 0, 0 ) );
                poly.AddPoint( new Vector2( w, 0 ) );
                poly.AddPoint( new Vector2( w, h ) );
                poly.AddPoint( new Vector2( 0, h ) );

                poly.Translate( 0.5 * -w, 0.5 * -h );

                return poly;
            }
        }
    }
}
