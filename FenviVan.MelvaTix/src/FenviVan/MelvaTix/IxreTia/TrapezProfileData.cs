/*
 * Parameters of a trapezoid sheet profile and the closed cross-section outline built from them.
 * Values come from defaults, from another instance, or from the ISerializable constructor, whose
 * entry names pair with those written in GetObjectData. CreateCrossSectionPoly draws one segment's
 * top line, offsets it to get the bottom line, repeats both CntSegments times and centres the
 * result. Derived types override it and Clone to supply other shapes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil.Configuration;


namespace FenviVan.MelvaTix.IxreTia {
    /// <summary>
	/// holds the data of a general trapeziod profile
	/// </summary>
	[Serializable()]
    public class TrapezProfileData : ISerializable, ISheetProfileData {
        private eTrapezProfileTyp profileType;
        private bool create;

        public eTrapezProfileTyp Type {
            get => profileType;
            set => profileType = value;
        }
        public string Name {
            get => name;
            set => name = value;
        }
        public bool Create {
            get => create;
            set => create = value;
        }
        public LineProperties LineProps {
            get => lineProps;
            set => lineProps = value;
        }
        public double LedgeHeight {
            get => ledgeHeight;
            set => ledgeHeight = value;
        }
        public double LedgeWidthTop {
            get => ledgeWidthTop;
            set => ledgeWidthTop = value;
        }
        public double LedgeWidthSlope {
            get => ledgeWidthSlope;
            set => ledgeWidthSlope = value;
        }
        public double SegmentWidth {
            get => segmentWidth;
            set => segmentWidth = value;
        }
        public int CntSegments {
            get => cntSegments;
            set => cntSegments = value;
        }

        /// <summary>
        /// These defaults apply to new instances and to any field that a failed deserialization
        /// leaves unread: 4 segments of width 0.2 and ledges 0.12 high, with widths of 0.04 at the
        /// top and 0.06 on each slope.
        /// </summary>
        private string name = "";
        private LineProperties lineProps = new LineProperties( );
        private double ledgeHeight = 0.12;
        private double ledgeWidthTop = 0.04;
        private double ledgeWidthSlope = 0.06;
        private double segmentWidth = 0.2;
        private int cntSegments = 4;

        /// <summary>
        /// Only this constructor styles the line properties; the copy constructor takes them from
        /// the source.
        /// </summary>
        public TrapezProfileData( ) {
            InitLineProps( );
        }

        public TrapezProfileData(TrapezProfileData source) {
            CopyValues(source);
        }


        /// <summary>
        /// Entries are read in a fixed order inside one try, so the first missing or mismatched
        /// entry leaves that field and all later ones at their defaults. Line properties are read
        /// on their own and, if that fails, are reinitialised.
        /// </summary>
        protected TrapezProfileData(SerializationInfo info, StreamingContext context) {
            try {
                cntSegments = (int)info.GetValue( "PurlinDistance", typeof(int) );
                create = (bool)info.GetValue( "CircaPurlinDistance", typeof(bool) );
                ledgeHeight = (double)info.GetValue( "RoofDistance", typeof(double) );
                ledgeWidthSlope = (double)info.GetValue( "RidgePurlinDistance", typeof(double) );
                ledgeWidthTop = (double)info.GetValue( "FirstPurlinDistance", typeof(double) );
                name = (string)info.GetValue( "PurlinWidth", typeof(string) );
                segmentWidth = (double)info.GetValue( "PurlinHeight", typeof(double) );
                profileType = (eTrapezProfileTyp)info.GetValue( "TypVarValue", typeof(int) );
            } catch {
                // nothing
            }
            try {
                lineProps = (LineProperties)info.GetValue( "LineProps", typeof(LineProperties) );
            } catch {
                InitLineProps( );
            }
        }


        // Hintergrund: Die deserialisation iniziert die LineProps, wodurch Liniendarstellung versagt.
        private void InitLineProps( ) {
            lineProps.LineColor = Color.Blue;
            lineProps.LineStyle = LineStyle.Straight;
            lineProps.PenStyle = PenStyle.Solid;
        }

        /// <summary>
        /// Line properties are copied into this instance's existing LineProperties object through
        /// CopyValuesFrom rather than by replacing the reference.
        /// </summary>
        public void CopyValues(TrapezProfileData source) {
            this.cntSegments = source.cntSegments;
            this.create = source.create;
            this.ledgeHeight = source.ledgeHeight;
            this.ledgeWidthSlope = source.ledgeWidthSlope;
            this.ledgeWidthTop = source.ledgeWidthTop;
            this.name = source.name;
            this.segmentWidth = source.segmentWidth;
            this.profileType = source.profileType;

            this.lineProps.CopyValuesFrom(source.lineProps);
        }

        /// <summary>
        /// Returns the point that the Intersection result of the two lines reports as
        /// Intersection2; it is used to join consecutive offset lines of the bottom side.
        /// </summary>
        protected Vector2 Inter2Lines(Line2 l1, Line2 l2)
        {
            return l1.Intersection(l2).Intersection2;
        }

        /// <summary>
        /// With the defaults, b is 0.002, k is 0.12 and d is 0.02, so one segment's top line runs
        /// (0,0.002), (0.02,0.002), (0.08,0.12), (0.12,0.12), (0.18,0.002), (0.2,0.002). Any
        /// exception, including a segment that is too narrow or an invalid polygon, falls back to a
        /// centred rectangle.
        /// </summary>
        public virtual Poly2 CreateCrossSectionPoly( ) {
            try {
                Poly2 poly = new Poly2( );

                double b = 0.002; //Bogenstärke
                double k = Math.Max( 2 * b, ledgeHeight );
                double d = 0.5 * (segmentWidth - 2 * ledgeWidthSlope - ledgeWidthTop); //halbe Breite f. flache Stellen
                // d must reach 0.001. With two 0.06 slopes and a 0.04 top, a segment width of 0.16
                // or less fails here and the rectangle is returned.
                if ( d < 0.001 ) {
                    throw new Exception( "segmentWidth is to short" );
                }

                // obere Seite
                List<Vector2> l1 = new List<Vector2>( );
                l1.Add( new Vector2( 0, b ) );
                l1.Add( new Vector2( d, b ) );
                l1.Add( new Vector2( d + ledgeWidthSlope, k ) );
                // A top width of 0.001 or less is dropped, so the two slopes meet in a single peak
                // point.
                if ( ledgeWidthTop > 0.001 ) {
                    l1.Add( new Vector2( d + ledgeWidthSlope + ledgeWidthTop, k ) );
                }
                l1.Add( new Vector2( d + ledgeWidthSlope * 2 + ledgeWidthTop, b ) );
                l1.Add( new Vector2( segmentWidth, b ) );

                List<Line2> li = new List<Line2>( );
                for ( int i = 1; i < l1.Count; i++ ) {
                    li.Add( new Line2( l1[ i - 1 ], l1[ i ] ) );
                }

                // untere Seite
                List<Line2> li2 = new List<Line2>( );
                foreach ( Line2 l in li ) {
                    // Each top edge is offset by b, and neighbouring offsets are intersected below
                    // to get the bottom corners.
                    li2.Add( l.CreateParallel( b ) );
                }

                //Verbindungspunkte berechnen für untere Seite
                List<Vector2> l2 = new List<Vector2>( );
                // The bottom side's ends are fixed at y 0, at x 0 and at segmentWidth, so
                // neighbouring segments join flush.
                l2.Add( new Vector2( 0, 0 ) );  //Startpunkt untere Seite links
                for ( int i = 1; i < li2.Count; i++ ) {
                    l2.Add( Inter2Lines( li2[ i - 1 ], li2[ i ] ) );
                }
                l2.Add( new Vector2( segmentWidth, 0 ) ); //Endpunkt untere Seite rechts

                // Polygon zusemmenbauen aus Punkten der oberen Seite
                double posi = 0;
                poly.Points.Add( new Vector2( posi, l1[ 0 ].y ) );
                // Only each segment's inner points are repeated, shifted by posi, because a
                // segment's end point coincides with the next segment's start. With 4 segments and
                // 6 top points this gives 1 + 4×4 + 1 = 18 top points.
                for ( int j = 0; j < CntSegments; j++ ) {
                    for ( int i = 1; i < l1.Count - 1; i++ ) {
                        poly.Points.Add( new Vector2( l1[ i ].x + posi, l1[ i ].y ) );
                    }
                    posi += segmentWidth;
                }
                poly.Points.Add( new Vector2( posi, l1[ l1.Count - 1 ].y ) );

                // Polygon weiterbauen aus Punkten der unteren Seite
                poly.Points.Add( new Vector2( posi, l2[ l2.Count - 1 ].y ) );
                // The bottom side walks back from right to left with the inner points reversed, so
                // the outline closes without crossing itself; with the defaults the polygon has 36
                // points.
                for ( int j = 0; j < CntSegments; j++ ) {
                    posi -= segmentWidth;
                    for ( int i = l2.Count - 2; i > 0; i-- ) {
                        poly.Points.Add( new Vector2( l2[ i ].x + posi, l2[ i ].y ) );
                    }
                }
                poly.Points.Add( new Vector2( posi, l2[ 0 ].y ) );

                if ( !poly.IsValid ) {
                    throw new Exception( "wrong cross section polygon" );
                }

                //Standardmäßig den Mittelpunkt des Polygons in den Ursprung verschieben.
                poly.Translate( 0.5 * -cntSegments * segmentWidth, 0.5 * -( k ) );
                poly.Closed = true;
                return poly;
            } catch {
                // The fallback rectangle is at least 0.001 in each direction and is centred like
                // the profile.
                Poly2 poly = new Poly2( );

                double h = Math.Max( 0.001, ledgeHeight );
                double w = Math.Max( 0.001, segmentWidth );

                poly.AddPoint( new Vector2( 0, 0 ) );
                poly.AddPoint( new Vector2( w, 0 ) );
                poly.AddPoint( new Vector2( w, h ) );
                poly.AddPoint( new Vector2( 0, h ) );

                poly.Translate( 0.5 * -w, 0.5 * -h );

                return poly;
            }
        }

        /// <summary>
        /// Total width of all segments, for example 4 × 0.2 = 0.8 with the defaults.
        /// </summary>
        public double ElementWidth {
            get => cntSegments * segmentWidth;
        }


		public virtual object Clone()
		{
			return new TrapezProfileData(this);
		}

		// Dieser Code wird zur Unterstützung des ordnungsgemäßen Implementierungsmusters für ISerializable hinzugefügt.
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Point-Member im Info-Objekt für die erforderlichen Daten hinzufügen.
			info.AddValue("PurlinDistance", cntSegments);
			info.AddValue("CircaPurlinDistance", create);
			info.AddValue("RoofDistance", ledgeHeight);
			info.AddValue("RidgePurlinDistance", ledgeWidthSlope);
			info.AddValue("FirstPurlinDistance", ledgeWidthTop);
			info.AddValue("PurlinWidth", name);
			info.AddValue("PurlinHeight", segmentWidth);
			info.AddValue("TypVarValue", profileType);
			// LineProps is written last, and the deserialization constructor reads it in its own
			// try.
			info.AddValue("LineProps", lineProps);
		}

		/// <summary>
		/// The result is false only when the event carries no configuration category; otherwise it
		/// is true, and no field is changed.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory configCat	= eventArgs.ConfigCategory;
			bool			 allRead	= true;
			
			if(configCat != null) {
				if(configCat.FindCategory("BattensProperties") != null) {
				}
			} else allRead = false;

			return allRead;
		}

		/// <summary>
		/// Likewise reports false only when the configuration category is missing; nothing is
		/// written to it here.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			bool				 noError	= true;

			if(eventArgs.ConfigCategory == null) noError = false;

			return noError;
		}
	}
}
