using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// holds the data of a corrugated sheet profile: CntSegments round waves of the width
	/// SegmentWidth and the height LedgeHeight
	/// </summary>
	[ Serializable ]
    public class CorrugatedSheetCladdingData : TrapezProfileData, ISheetProfileData {
        /// <summary>
        /// Points on each side of one wave.
        /// </summary>
        private const int wavePoints = 12;

        public CorrugatedSheetCladdingData( ) {
            LedgeHeight = 0.018;
            SegmentWidth = 0.0762;
            CntSegments = 10;
        }

        public CorrugatedSheetCladdingData(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        public CorrugatedSheetCladdingData(CorrugatedSheetCladdingData corrugatedData)
            : base(corrugatedData) {
        }

        /// <summary>The width of a wave (SegmentWidth).</summary>
        public double LedgeWidth {
            get { return SegmentWidth; }
            set { SegmentWidth = value; }
        }

        public override object Clone( ) {
            return new CorrugatedSheetCladdingData(this);
        }

        /// <summary>
        /// The upper side is a cosine wave of the height LedgeHeight a segment, the lower side the
        /// same wave the sheet thickness lower, walked back; the outline is centred on the origin.
        /// Returns an empty polygon when the waves are too narrow.
        /// </summary>
        public override Poly2 CreateCrossSectionPoly( ) {
            Poly2 poly = new Poly2( );
            double b = 0.002; //Blechstärke
            double h = Math.Max( 2 * b, LedgeHeight );
            if ( SegmentWidth < 0.001 || CntSegments < 1 ) {
                return poly;
            }
            int count = CntSegments * wavePoints;
            double width = CntSegments * SegmentWidth;
            // obere Seite
            for ( int i = 0; i <= count; i++ ) {
                double x = width * i / count;
                poly.Points.Add( new Vector2( x, b + Wave( x, h - b ) ) );
            }
            // untere Seite
            for ( int i = count; i >= 0; i-- ) {
                double x = width * i / count;
                poly.Points.Add( new Vector2( x, Wave( x, h - b ) ) );
            }
            poly.Translate( 0.5 * -width, 0.5 * -h );
            poly.Closed = true;
            return poly;
        }

        /// <summary>
        /// Height of the wave at x: 0 at the segment borders, height in the middle.
        /// </summary>
        private double Wave(double x, double height) {
            return 0.5 * height * ( 1 - Math.Cos( 2 * Math.PI * x / SegmentWidth ) );
        }
    }
}
