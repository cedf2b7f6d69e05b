/*
 * Builds a 2D cross-section preview of a roof or dormer from a pair of Section objects (left and
 * mirrored right) and adds filled polygons, axis lines and measure lines to a View2DPreviewCrtl.
 * Callers set PreView, then call CreateSectionPair. That method clears the preview, stores the
 * highlight indices, recalculates the crease geometry with CalcProfiles, and then runs
 * DrawSectionPair. DrawSectionPair walks each section through DrawSection, which draws tie pieces,
 * ridge purlins, creases with their purlins, battens and drills, edges, eaves caps and walls, and
 * then adds the outer measures. Both sections share state through their OppoSection links, and
 * several steps draw parts of the opposite section. Most drawing steps catch exceptions and log
 * the stack trace, so one failing element does not stop the rest of the preview.
 */
using System;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;

using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;

using Brivelin.CyCore.Hatchures;

using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyUtil;

using FenviVan.MelvaTix.DortaRo.V2D;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;


namespace Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview
{
    /// <summary>
    /// Klasse zur Verwaltung der 2D-Darstellung eines Dachquerschnitts. Hier sind viele Aussenmaße realisiert.
    /// </summary>
    public class ProfileDrawManager
    {
        /// <summary>
        /// Preview, auf der gezeichnet wird
        /// </summary>
        private View2DPreviewCrtl preview;

        /// <summary>
        /// Gibt die Preview zurück, auf der gezeichnet wird
        /// </summary>
        public View2DPreviewCrtl PreView
        {
            // Every drawing helper writes to this control, so it must be assigned before
            // CreateSectionPair or any Draw method runs.
            get { return preview; }
            set { preview = value; }
        }

        #region Fields

        /// <summary>
        /// Gibt an, ob ein Gaubenprofil dargestellt wird; dann entfallen Decke und Wandsockel.
        /// </summary>
        private bool isDormer;
        /// <summary>
        /// Set to an empty vector by the three-argument constructor and copied by the copy
        /// constructor when not null.
        /// </summary>
        private Vector2 horizontalOffset;
        private bool floatingDisplay;
        /// <summary>
        /// Gibt an, ob die Sektion vom Basisdach abweicht.
        /// </summary>
        private bool sectionDiffersFromBase;
        /// <summary>
        /// When true, CalcProfiles computes the ridge purlin and ridge straps in the extra final
        /// step, DrawSection always draws the ridge purlin, and SectionDiffersFromBase always
        /// reports no difference.
        /// </summary>
        private bool setStandards;
        /// <summary>
        /// Left side of the profile, drawn unmirrored starting at x = 0.
        /// </summary>
        private Section leftSection;
        /// <summary>
        /// Right side of the profile, drawn mirrored. The left and right sections point at each
        /// other through OppoSection.
        /// </summary>
        private Section rightSection;
        /// <summary>
        /// Only read for dormers: DormerOffsetX measures against its reference edge, and
        /// CreateParentRoofSection clones it to build the parent roof's profile.
        /// </summary>
        private Section parentSection;
        /// <summary>
        /// Roof model used to look up base sections and surfaces. The copy constructor replaces it
        /// with a deep clone of originalRoofShape.
        /// </summary>
        private BaseRoofShape roofShape;
        private BaseRoofShape originalRoofShape;
        /// <summary>
        /// The three measure flags are read only in CreateConstMeasure. All default to false and
        /// are not copied by the copy constructor.
        /// </summary>
        private bool withMeasureEavesHeight;
        private bool withGroundMeasureLine;
        private bool withProfileMeasureLine;
        /// <summary>
        /// Drawing priorities handed to the preview with each polygon. They group elements by kind:
        /// walls and ceiling, rafters, edges, tie pieces, purlins and battens, and drills, which
        /// use the largest value.
        /// </summary>
        private const int PriorityWall = 8;
        private const int PriorityRafter = 9;
        private const int PriorityMarker = 10;
        private const int PriorityEdge = 11;
        private const int PriorityTiePiece = 12;
        private const int PriorityPurlin = 13;
        private const int PriorityOverlay = 14;
        private const int PriorityDrill = 20;

        /// <summary>
        /// Thickness of the ceiling slab drawn below y = 0. The base wall under the ceiling is
        /// lowered by this amount as well.
        /// </summary>
        private double ceilingThickness = 0.2;
        /// <summary>
        /// Index of the crease to highlight on each side. -1 means none. CreateSectionPair sets
        /// them and DrawSection picks one by the section's Mirroring flag.
        /// </summary>
        private int leftHighlightIndex = -1;
        private int rightHighlightIndex = -1;
        /// <summary>
        /// When true and the single section has AutoSectionWidth, CalcProfiles takes the last
        /// crease's width from the base roof surfaces through GetShedSectionEaveLenght.
        /// </summary>
        private bool hipWidthFromSurface = true;

        /// <summary>
        /// Fill colour passed to DrawCrease for every rafter and double rafter, highlighted or not.
        /// </summary>
        private Color creaseColor = Color.WhiteSmoke;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gibt an, ob die Firstpfette gesetzt werden soll, oder nicht.
        /// </summary>
        public bool SetStandards
        {
            // Read by CalcProfiles, DrawSection and SectionDiffersFromBase, so changing it only
            // takes effect at the next CreateSectionPair.
            get { return setStandards; }
            set { setStandards = value; }
        }

        /// <summary>
        /// Stellt die Option zur Verfügung, die Gaubenbreite aus der Zeichenfläche zu lesen.
        /// </summary>
        public bool GetHipProfileWidthFromSurface
        {
            // Consulted only on the single-section path of CalcProfiles.
            get { return hipWidthFromSurface; }
            set { hipWidthFromSurface = value; }
        }

        /// <summary>
        /// Stellt die Option zur Verfügung, die Traufhöhe mit zu vermessen.
        /// </summary>
        public bool WithMeasureEavesHeight
        {
            // Adds a vertical height measure at the outer end of the first crease on each side,
            // unless that crease is a verge.
            get { return withMeasureEavesHeight; }
            set { withMeasureEavesHeight = value; }
        }

        /// <summary>
        /// Stellt die Option zur Verfügung, die vollen Außenmaße der Dachseite zu vermessen. 
        /// </summary>
        public bool WithGroundMeasureLine
        {
            // Adds a measure from xOffset over the left section's CeilingWidth. It is drawn only
            // when a left section exists.
            get { return withGroundMeasureLine; }
            set { withGroundMeasureLine = value; }
        }
        /// <summary>
        /// Stellt die Option zur Verfügung, die Minimalmaße der Profildarstellung zu vermessen. 
        /// </summary>
        public bool WithProfileMeasureLine
        {
            // Adds a measure over each section's own SectionWidth on the middle measure row.
            get { return withProfileMeasureLine; }
            set { withProfileMeasureLine = value; }
        }

        public Color CreaseColor
        {
            // Colour used for all rafter polygons of the creases.
            get { return creaseColor; }
            set { creaseColor = value; }
        }

        #endregion Properties

        /// <summary>
        /// Zeichenklasse für ein Sektionspaar (Roof+Gaube) ohne Sektion
        /// </summary>
        public ProfileDrawManager() { }

        /// <summary>
        /// Zeichenklasse für ein Sektionspaar
        /// </summary>
        /// <param name="secLeft">linke Darstellung</param>
        /// <param name="secRight">rechte Darstellung</param>
        public ProfileDrawManager(Section secLeft, Section secRight)
        {
            // Stores the sections only. Unlike the three-argument constructor, it neither calls
            // Init nor sets Mirroring, so the caller must have prepared both sections.
            this.leftSection = secLeft;
            this.rightSection = secRight;
        }




        /// <summary>
        /// Zeichenklasse für ein Sektionspaar. Sie wird bei Gauben für die Wirkung der zuvor am Dach angebrachten Einschnitte verwendet.
        /// </summary>
        /// <param name="secLeft">linke Darstellung</param>
        /// <param name="secRight">rechte Darstellung</param>
        /// <param name="roof"></param>
        public ProfileDrawManager(Section secLeft, Section secRight,
            BaseRoofShape roof)
        {
            // Either section may be null. Each non-null section is initialised against the other
            // one and gets its side flag here.
            this.leftSection = secLeft;
            this.rightSection = secRight;

            this.isDormer = false;
            this.horizontalOffset = new Vector2();

            // Both roof references start as the same object. Only the copy constructor makes
            // roofShape a separate clone.
            this.roofShape = roof;
            this.originalRoofShape = roof;

            if (secLeft != null)
            {
                secLeft.Init(secRight);
                // Mirroring decides the side everywhere: false means left (drawn as is), true
                // means right (flipped about MirrorPosition by ProfileUtil.MirroringHor).
                secLeft.Mirroring = false;
            }
            if (secRight != null)
            {
                secRight.Init(secLeft);
                secRight.Mirroring = true;
            }

        }


        /// <summary>
        /// Clone-Sicherheitskonstruktor, der das Üergebnis des Objektes klont.
        /// </summary>
        /// <param name="source"></param>
        public ProfileDrawManager(ProfileDrawManager source)
        {
            // Sections, the parent section and the roof are cloned, so recalculating the copy
            // leaves the source manager's objects unchanged. The measure flags, highlight indices,
            // crease colour and sectionDiffersFromBase keep their defaults.
            if (source.leftSection != null)
            {
               leftSection = source.leftSection.Clone() as Section;
            }
           if (source.rightSection != null)
           {
               rightSection = source.rightSection.Clone() as Section;
           }

           // originalRoofShape keeps pointing at the source's roof, so every further copy clones
           // from that same roof rather than from an earlier clone.
           originalRoofShape = source.originalRoofShape;

           if(originalRoofShape != null)
           {
              roofShape = originalRoofShape.CloneWithChildren(null, true, null, true) as BaseRoofShape;
                // Called with the original roof, the cloned sections and the cloned roof right
                // after cloning, before any section is used with the new roofShape.
                BaseRoofShape.GetSectionGuidsFromClonedRoof(originalRoofShape, leftSection, rightSection, roofShape);

           }

           
            if (source.parentSection != null)
            {
               parentSection = source.parentSection.Clone() as Section;
            }

            isDormer = source.isDormer;

            // Clone does not link the copies to each other here, so the opposite links are set
            // again, but only when both sides exist.
            if (leftSection != null && rightSection != null)
            {
                leftSection.OppoSection = rightSection;
                rightSection.OppoSection = leftSection;
            }

            ceilingThickness = source.ceilingThickness;
            // The offset vector is cloned rather than shared, and a null offset stays null.
            horizontalOffset = source.horizontalOffset == null ? null : source.horizontalOffset.Clone() as Vector2;
           setStandards = source.setStandards;
           floatingDisplay = source.floatingDisplay;

            hipWidthFromSurface = source.hipWidthFromSurface;
        }


       

        #region Grundzeichenfunktionen für Profile
        /// <summary>
        /// Zeichnen eines Polygons mit Linienstärke 0,25 ohne Linientyp
        /// </summary>
        /// <param name="poly">Polygon</param>
        /// <param name="col">Farbe</param>
        /// <param name="transparent"></param>
        /// <param name="drawingPriority"></param>
        private void DrawPoly(Poly2 poly, Color col, bool transparent, int drawingPriority)
        {
            // Default border width 0.25 with a solid pen.
            DrawObject(poly, col, 0.25f, PenStyle.Solid, transparent, drawingPriority);
        }

        /// <summary>
        /// Zeichnen eines Polygons mit BorderWidth und ohne Linientyp
        /// </summary>
        /// <param name="poly">Polygon</param>
        /// <param name="col">Farbe</param>
        /// <param name="borderWidth">Linienstärke</param>
        /// <param name="transparent"></param>
        /// <param name="drawingPriority"></param>
        private void DrawPoly(Poly2 poly, Color col, float borderWidth, bool transparent, int drawingPriority)
        {
            DrawObject(poly, col, borderWidth, PenStyle.Solid, transparent, drawingPriority);
        }

        /// <summary>
        /// Funktion zum Zeichnen eines Polys in der Preview. 
        /// </summary>
        /// <param name="poly">Polygon, das gezeichnet wird</param>
        /// <param name="col">Farbe</param>
        /// <param name="BorderWidth">Linienstärke</param>
        /// <param name="penStyle">Linientyp</param>
        /// <param name="transparent"></param>
        /// <param name="drawingPriority"></param>
        protected virtual void DrawObject(Poly2 poly, Color col, float BorderWidth, PenStyle penStyle, bool transparent, int drawingPriority)
        {
            try
            {
                // A null polygon is ignored silently, so callers may pass results that can be
                // missing.
                if (poly == null) return;

                Color col2 = Color.Black;
                // Transparent drawing turns the fill to alpha 110 and the outline to black at
                // alpha 120. Otherwise the outline is opaque black and the fill keeps its own
                // alpha.
                if (transparent)
                {
                    col = Color.FromArgb(110, col.R, col.G, col.B);
                    col2 = Color.FromArgb(120, 0, 0, 0);
                }
                LineProperties lp = new LineProperties(LineStyle.Strokes, BorderWidth, col2);
                HatchFillProperties prop = new HatchFillProperties(FillStyle.Continuous, col);

                // The polygon is always added as a directly filled polygon with the given
                // priority. Failures are logged with the stack trace and swallowed.
                preview.AddPoly(poly, drawingPriority, Filled2DType.POLYGON_DIRECT, lp, prop);
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
            }
        }
        /// <summary>
        /// Funktion zum Zeichnen einer Linie in der Preview.
        /// </summary>
        /// <param name="axisPoly">Polygon, dessen erste beide Punkte die Linie bilden</param>
        /// <param name="col">Farbe</param>
        /// <param name="borderWidth">Linienstärke</param>
        /// <param name="transparent"></param>
        private void DrawAxisLine(Poly2 axisPoly, Color col, float borderWidth, bool transparent)
        {
            try
            {
                LineProperties p = new LineProperties(LineStyle.Strokes, borderWidth, col);
                p.PenStyle = PenStyle.Dashdot;
                // Only the first two points of axisPoly are used, so it needs at least two. The
                // line is dash-dotted in the given colour and width.
                Line2 q = new Line2(axisPoly.Points[0], axisPoly.Points[1]);

                preview.AddLine(q, p);
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
            }
        }
        /// <summary>
        ///  draws intersection marker. 
        /// </summary>
        private void DrawCrossMarker(Poly2 poly, bool transparent)
        {
            // Polygons with an area below 0.00001 get no marker, which skips degenerate purlin
            // outlines.
            if (System.Math.Abs(poly.Area) < 0.00001)
            {
                return;
            }
            // The cross consists of the diagonals from point 0 to point 2 and from point 1 to
            // point 3, so it assumes at least four points in order around the outline, as in a
            // rectangular purlin section.
            Poly2 marker = new Poly2();
            marker.Points.Add(new Vector2(poly.Points[0]));
            marker.Points.Add(new Vector2(poly.Points[2]));
            DrawPoly(marker, Color.Black, transparent, 20);

            marker = new Poly2();
            marker.Points.Add(new Vector2(poly.Points[1]));
            marker.Points.Add(new Vector2(poly.Points[3]));
            DrawPoly(marker, Color.Black, transparent, 20);
        }


        private void DrawVergeWall(Section section)
        {
            // The wall block is jambWallDistance wide and 4 high, starting at x = 0, and is
            // flipped to the right side when the section is mirrored.
            double jambWallDistance = section.JampSillProps.JambWallDistance;
            Poly2 p = new Poly2();
            p.Points.Add(new Vector2(0.0, 0.0));
            p.Points.Add(new Vector2(0.0, 4.0));
            p.Points.Add(new Vector2(jambWallDistance, 4.0));
            p.Points.Add(new Vector2(jambWallDistance, 0.0));
            ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, p);
            DrawPoly(p, Color.LightGray, false, 10);

            // The projection sketch is drawn only for a lone section whose single crease was found
            // to be a verge by DrawJambWall. For example LayerDistance 1 and Projection 0.4 put
            // the left edge at x = 0.6 and the right edge at 3.6.
            if (section.RoofCreases.Count == 1 && section.OppoSection == null)
            {
                // The crease is cast to Crease to read LayerDistance. Projection comes from the
                // base crease entry.
                double layerXPos = (section.RoofCreases[0] as Crease).LayerDistance;
                double creaseProjection = section.RoofCreases[0].Projection;

                // v1/v2 are the top line at height 4, v4/v3 the lower line at height 0.5, and both
                // are 3 wide.
                Vector2 v1 = new Vector2(layerXPos - creaseProjection, 4.0);
                Vector2 v4 = new Vector2(layerXPos - creaseProjection, 0.5);
                Vector2 v3 = new Vector2(3.0 + layerXPos - creaseProjection, 0.5);
                Vector2 v2 = new Vector2(3.0 + layerXPos - creaseProjection, 4.0);
                Poly2 createProjLine = new Poly2();

                createProjLine.Points.Add(v1);
                createProjLine.Points.Add(v2);
                ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, createProjLine);
                DrawPoly(createProjLine, Color.LightGray, false, 10);

                createProjLine = new Poly2();
                createProjLine.Points.Add(v4);
                createProjLine.Points.Add(v3);

                ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, createProjLine);

                DrawPoly(createProjLine, Color.LightGray, false, 10);


                Poly2 createProjArrowLeft = new Poly2();
                Poly2 createProjArrowRight = new Poly2();
                Poly2 createProjArrow = new Poly2();
                // The first arrow stands vertically at the top right corner, from 4.5 down to 3.5.
                createProjArrow.Points.Add(new Vector2(v2.x, v2.y + 0.5));
                createProjArrow.Points.Add(new Vector2(v2.x, v2.y - 0.5));
                ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, createProjArrow);
                DrawObject(createProjArrow, Color.Red, 1, PenStyle.Arrow, false, 10);

                // The horizontal arrow runs from the right edge back to the left edge at height (4
                // - 0.5) / 2 + 0.5 = 2.25.
                createProjArrowLeft.Points.Add(new Vector2(v2.x, (v2.y - v3.y) / 2.0 + 0.5));
                createProjArrowLeft.Points.Add(new Vector2(v1.x, (v2.y - v3.y) / 2.0 + 0.5));
                ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, createProjArrowLeft);
                DrawObject(createProjArrowLeft, Color.Red, 1, PenStyle.Arrow, false, 10);

                // The last arrow stands vertically at the lower right corner, from 1.0 down to
                // 0.0. Every point is mirrored before drawing, like the outlines.
                createProjArrowRight.Points.Add(new Vector2(v3.x, v3.y + 0.5));
                createProjArrowRight.Points.Add(new Vector2(v3.x, v3.y - 0.5));

                ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, createProjArrowRight);
                DrawObject(createProjArrowRight, Color.Red, 1, PenStyle.Arrow, false, 10);

            }
        }
        protected virtual void CreateCreasePitch(Crease cr, double measureFaktor)
        {
            try
            {
                // Looks up the polygon already added to the preview for this crease, so it only
                // works after the crease has been drawn. If none is found, nothing happens.
                Poly2 p = ProfileUtil.FindPolygonInPreview(preview, cr);
                if (p == null)
                {
                    return;
                }
                // The end point is normally the polygon's last point. For a verge only point 1 is
                // used, so the pitch line covers the first edge only.
                int OhneDachVorstand = p.Points.Count - 1;
                if (cr.IsVerge)
                {
                    OhneDachVorstand = 1;
                }
                Vector2 start = p.Points[0];
                Vector2 end = p.Points[OhneDachVorstand];
                Line2 l2 = new Line2(start, end);
                // A zero-length pitch line is skipped before the midpoint and the parallel offset
                // are computed.
                if (Brivelin.CyMath.Util.Abs(l2.Length) < 0.00001)
                {
                    return;
                }
                Vector2 cp = new Vector2(start.x + (end.x - start.x) / 2.0, start.y + (end.y - start.y) / 2.0);


                if ((cr.ParentSection as Section).Mirroring == true)
                {
                    // Mirrored (right) creases offset the parallel by the rafter height plus 0.2
                    // scaled units, and left creases by -0.6 scaled units.
                    l2 = l2.CreateParallel(cr.Rafter.Height + 0.2 * measureFaktor);
                }
                else
                {
                    l2 = l2.CreateParallel(-0.6 * measureFaktor);
                }
                Vector2 cpp = new Vector2(l2.PerpendicularPoint(cp));
            } catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
            }

        }
        protected virtual void CreateConstMeasure(double xOffset)
        {
            try
            {
                // Every measure offset is scaled by the preview's GraphicsScale divided by 20, so
                // a scale of 40 doubles them.
                double measureFaktor = preview.GraphicsScale / 20.0;
                // Three measure rows: the partial crease widths, the profile widths and the full
                // ground width, each further out than the one before.
                double[] measureOffsets = { -0.6, -0.9, -1.2 };
                bool multipleCreases = false;
                double groundBreit = 0;

                // Without any section there is nothing to measure. The ground width comes from the
                // left section when present, otherwise from the right one.
                if (leftSection != null)
                {
                    groundBreit = leftSection.CeilingWidth;
                }
                else if (rightSection != null)
                {
                    groundBreit = rightSection.CeilingWidth;
                }
                else
                {
                    return;
                }

                if (leftSection != null)
                {
                    multipleCreases = leftSection.RoofCreases.Count > 1;
                }
                if (rightSection != null)
                {
                    multipleCreases = rightSection.RoofCreases.Count > 1;
                }

                //Wenn keine richtigen Gratlinien gezeichnet werden, müssen die Maße verschoben werden
                if (!multipleCreases)
                {

                    // With a single crease per side the partial row is not drawn, so all rows move
                    // in by half the first offset: -0.6, -0.9, -1.2 become -0.3, -0.6, -0.9.
                    double toplineVerschiebung = (measureOffsets[0] / 2);

                    for (int i = 0; i < measureOffsets.Length; i++)
                    {
                        measureOffsets[i] -= toplineVerschiebung;
                    }
                }
                if (withGroundMeasureLine)
                {

                    if (leftSection != null)
                    {
                        // The ground line runs along y = 0 from xOffset over the left section's
                        // CeilingWidth on the outermost row, and it is tied to the left section's
                        // dialog page tag.
                        Line2 groundLine = new Line2(new Vector2(xOffset, 0.0), new Vector2(groundBreit + xOffset, 0.0));
                        ProfileUtil.DrawMeasureLength(preview, groundLine, measureOffsets[2] * measureFaktor, false, (leftSection.Tag as CyGUI.Base.CyUserDialogPage));
                    }
                }


                if (leftSection != null)
                {
                    // The eaves cap crease gets its pitch line first, then each roof crease in
                    // order.
                    CreateCreasePitch(leftSection.EavesCapCrease, measureFaktor);


                    if (withProfileMeasureLine)
                    {
                        Line2 profileLine = new Line2(new Vector2(xOffset, 0.0), new Vector2(leftSection.SectionWidth + xOffset, 0.0));
                        ProfileUtil.DrawMeasureLength(preview, profileLine, measureOffsets[1] * measureFaktor, false, (leftSection.Tag as CyGUI.Base.CyUserDialogPage));
                    }

                    // Partial measures on the left are laid end to end from xOffset. For example,
                    // widths 3 and 2 give segments from 0 to 3 and from 3 to 5 with xOffset 0.
                    double horVersatz = 0;
                    foreach (Crease cr in leftSection.RoofCreases)
                    {
                        if (multipleCreases)
                        {
                            Line2 teillänge = new Line2(new Vector2(xOffset + horVersatz, 0.0), new Vector2(xOffset + horVersatz + cr.SectionWidth, 0.0));
                            ProfileUtil.DrawMeasureLength(preview, teillänge, measureOffsets[0] * measureFaktor, false, (cr.Tag as CyGUI.Base.CyUserDialogPage));
                            horVersatz += cr.SectionWidth;
                        }
                        if (cr != null)
                        {
                            CreateCreasePitch(cr, measureFaktor);

                        }

                    }
                    if (withMeasureEavesHeight)
                    {
                        try
                        {
                            if (!leftSection.RoofCreases[0].IsVerge)
                            {

                                // The height measure is placed 0.5 outside the first crease's
                                // overhang on the left, at that crease's height. An empty crease
                                // list or any other error here is swallowed so the rest of the
                                // measures still draw.
                                double x = -leftSection.RoofCreases[0].Overhang - 0.5;
                                double y = leftSection.RoofCreases[0].Height;
                                ProfileUtil.DrawMeasureHeight(preview, new Vector2(x, y), 0.25, true, false, eMoveDirection.Left);
                            }
                        }
                        catch
                        {
                        }
                    }

                }
                if (rightSection != null)
                {
                    CreateCreasePitch(rightSection.EavesCapCrease, measureFaktor);

                    if (withProfileMeasureLine)
                    {
                        // The right profile measure ends at the right section's CeilingWidth and
                        // extends left by its SectionWidth, because the right side is drawn
                        // mirrored.
                        Line2 profileLine = new Line2(new Vector2(rightSection.CeilingWidth - rightSection.SectionWidth, 0.0), new Vector2(rightSection.CeilingWidth, 0.0));
                        ProfileUtil.DrawMeasureLength(preview, profileLine, measureOffsets[1] * measureFaktor, false, (rightSection.Tag as CyGUI.Base.CyUserDialogPage));
                    }

                    // Partial measures on the right run inwards from CeilingWidth when a left
                    // section exists. For example, CeilingWidth 10 with widths 3 and 2 gives
                    // segments from 7 to 10 and from 5 to 7. Without a left section they start at
                    // 0.
                    double verschiebung = 0.0;
                    if (leftSection != null)
                    {
                        verschiebung = rightSection.CeilingWidth;
                    }
                    foreach (Crease cr in rightSection.RoofCreases)
                    {
                        if (multipleCreases)
                        {
                            Line2 Teillänge = new Line2(new Vector2(verschiebung - cr.SectionWidth, 0.0), new Vector2(verschiebung, 0.0));
                            ProfileUtil.DrawMeasureLength(preview, Teillänge, measureOffsets[0] * measureFaktor, false, (cr.Tag as CyGUI.Base.CyUserDialogPage));
                            verschiebung -= cr.SectionWidth;
                        }
                        if (cr != null)
                        {
                            CreateCreasePitch(cr, measureFaktor);
                        }

                    }
                    if (withMeasureEavesHeight)
                    {
                        try
                        {
                            if (!rightSection.RoofCreases[0].IsVerge)
                            {
                                // The right height measure sits 0.5 beyond the overhang past
                                // xOffset plus the ground width, and its arrow moves to the right.
                                double x = xOffset + groundBreit + rightSection.RoofCreases[0].Overhang + 0.5;
                                double y = rightSection.RoofCreases[0].Height;
                                ProfileUtil.DrawMeasureHeight(preview, new Vector2(x, y), 0.25, true, false, eMoveDirection.Right);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }

        }

        private void DrawRidgeStraps(Section section, bool transparent)
        {
            // Straps are drawn only when they are to be created and the ridge purlin is to be
            // created as well.
            if (section == null || section.RidgeStraps.Create == false || section.RidgePurlin.ToCreate != true)
            {
                return;
            }

            Poly2 tiePiecePoly = section.RidgeStraps.CreateTiePiecePoly(0.0, false, null, null, null);
            if (tiePiecePoly == null)
            {
                return;
            }
            // The strap polygon is mirrored for the right side, and the tags on its first two
            // points are cleared before drawing.
            ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, tiePiecePoly);
            tiePiecePoly.Points[0].Tag = null;
            tiePiecePoly.Points[1].Tag = null;

            // For verge and purlin-verge straps, only the part overlapping the ridge purlin of the
            // last crease is drawn. The first contour of the clipped intersection is used.
            if (section.RidgeStraps.Location == eTiePieceLocation.verge || section.RidgeStraps.Location == eTiePieceLocation.purlinVerge)
            {
                //spezielle Technik, Linie nicht über gesamten Brettbreite
                TemplatePurlin purlin = null;
                Poly2Ex p2ex = null;
                Poly2 tpln = null;
                Crease cr = section.LastCrease;

                purlin = section.RidgePurlin;
                p2ex = new Poly2Ex(cr.GetPurlinPoly(purlin, cr, true));
                tpln = new Poly2(new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.ptIntersection, new Poly2Ex(tiePiecePoly), p2ex)).Contours[0]);
                DrawPoly(tpln, Color.Gold, transparent, PriorityTiePiece);
            }
            else
            {
                DrawPoly(tiePiecePoly, Color.Gold, transparent, PriorityTiePiece);
            }
        }

        private void DrawRidgeStrapPiece(Section section)
        {
            try
            {
                // Same conditions as DrawRidgeStraps, but the strap is drawn unclipped through the
                // overridable DrawTiePiece. DrawSection calls this only for the left section.
                if (section != null && section.RidgePurlin != null && section.RidgeStraps != null && section.RidgeStraps.Create && section.RidgePurlin.ToCreate)
                {
                    Poly2 tiePiecePoly = section.RidgeStraps.CreateTiePiecePoly(0.0, false, null, null, null);
                    ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, tiePiecePoly);
                    DrawTiePiece(tiePiecePoly, false, section.RidgeStraps);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        private void DrawVergeTiePieces(Section section)
        {
            if (section == null)
            {
                return;
            }
            // For every verge crease, each tie piece is drawn unclipped. The drill lists are
            // filled by CreateTiePiecePoly and then dropped.
            foreach (Crease cr in section.RoofCreases)
            {
                if (cr.IsVerge && cr.TiePieces != null)
                {
                    foreach (TiePiece tiePiece in cr.TiePieces)
                    {
                        Poly2 tiePiecePoly = tiePiece.CreateTiePiecePoly(section.MirrorPosition, section.Mirroring, new Poly2List(), new Poly2List(), new Poly2List());
                        DrawTiePiece(tiePiecePoly, false, tiePiece);
                    }
                }
            }
        }

        private void DrawTiePieces(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            // The out values of the detailed overload are not used here. Only verge creases are
            // passed on.
            Poly2 tiePiecePoly;
            Poly2List rafterDrills1;
            Poly2List rafterDrills2;
            Poly2List purlinDrills;
            foreach (Crease cr in section.RoofCreases)
            {
                if (cr.IsVerge)
                    DrawTiePieces(section, transparent, cr, out tiePiecePoly, out rafterDrills1, out rafterDrills2, out purlinDrills);
            }
        }

        private void DrawTiePieces(Section section, bool transparent, Crease crease, out Poly2 tiePiecePoly, out Poly2List rafterDrills1, out Poly2List rafterDrills2, out Poly2List purlinDrills)
        {
            tiePiecePoly = null;
            rafterDrills1 = null;
            rafterDrills2 = null;
            purlinDrills = null;
            // The out parameters end up holding the lists of the last tie piece, and stay null
            // when the crease has no tie pieces.
            foreach (TiePiece tiePiece in crease.TiePieces)
            {
                rafterDrills1 = new Poly2List();
                rafterDrills2 = new Poly2List();
                purlinDrills = new Poly2List();
                // CreateTiePiecePoly already applies the mirroring and fills the three drill
                // lists, which are drawn after the tie piece itself.
                tiePiecePoly = tiePiece.CreateTiePiecePoly(section.MirrorPosition, section.Mirroring, rafterDrills1, rafterDrills2, purlinDrills);
                // Verge and purlin-verge tie pieces are clipped only when they have a purlin
                // index.
                if ((tiePiece.Location == eTiePieceLocation.verge ||
                tiePiece.Location == eTiePieceLocation.purlinVerge) && tiePiece.PurlinIndex > -1)
                {


                    TemplatePurlin purlin = null;
                    TemplatePurlin purlin2 = null;
                    Poly2Ex p2ex = null;
                    Poly2 tpln = null;
                    // Only tie pieces with a valid purlin index reach this point.
                    purlin = crease.Purlins[tiePiece.PurlinIndex];
                    
                    // The purlin outline is mirrored with its own crease's parent section, so it
                    // lines up with the already mirrored tie piece before clipping.
                    Poly2 purlinPoly = crease.GetPurlinPoly(purlin, crease, false);
                    ProfileUtil.MirroringHor((crease.ParentSection as Section).Mirroring, (crease.ParentSection as Section).MirrorPosition, purlinPoly);
                    p2ex = new Poly2Ex(purlinPoly);
                    tpln = new Poly2(new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.ptIntersection, new Poly2Ex(tiePiecePoly), p2ex)).Contours[0]);
                    // When the tie piece also reaches a purlin on the opposite section, the
                    // clipped shape is clipped again by that purlin, so it ends up being the
                    // overlap of all three outlines.
                    int oppoCreaseIndex = tiePiece.FindOppositeCreaseIndex();
                    if (oppoCreaseIndex > -1)
                    {
                        int oppoPurlinIndex = tiePiece.FindOppositePurlinIndex(section.OppoSection.RoofCreases[oppoCreaseIndex] as Crease);
                        if (oppoPurlinIndex > -1)
                        {
                            purlin2 = section.OppoSection.RoofCreases[oppoCreaseIndex].Purlins[oppoPurlinIndex];
                            Crease oppoCrease = section.OppoSection.RoofCreases[oppoCreaseIndex] as Crease;
                            Poly2 purlinPoly2 = oppoCrease.GetPurlinPoly(purlin2, oppoCrease, false);
                            ProfileUtil.MirroringHor((oppoCrease.ParentSection as Section).Mirroring, (oppoCrease.ParentSection as Section).MirrorPosition, purlinPoly2);
                            p2ex = new Poly2Ex(purlinPoly2);
                            tpln = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.ptIntersection, new Poly2Ex(tpln), p2ex)).Contours[0];
                        }
                    }
                    // Clipping yields fresh points, so the tags of the first two points are copied
                    // back from the unclipped polygon to keep them on the drawn shape.
                    tpln.Points[0].Tag = tiePiecePoly.Points[0].Tag;
                    tpln.Points[1].Tag = tiePiecePoly.Points[1].Tag;
                    DrawPoly(tpln, Color.Gold, transparent, PriorityTiePiece);
                }
                else
                {
                    DrawPoly(tiePiecePoly, Color.Gold, transparent, PriorityTiePiece);
                }
                // The drills of both rafters are drawn after the tie piece, followed by each
                // purlin drill with a width of 2.
                DrawRafterDrill(rafterDrills1, transparent, tiePiece);
                DrawRafterDrill(rafterDrills2, transparent, tiePiece);
                foreach (Poly2 drillPoly in purlinDrills)
                {
                    DrawPurlinDrill(drillPoly, transparent, tiePiece);
                }
            }

        }


        /// <summary>
        /// Overridable hooks let subclasses draw each element kind differently. They receive the
        /// model object that belongs to the polygon.
        /// </summary>
        protected virtual void DrawTiePiece(Poly2 tiePiecePoly, bool transparent, TiePiece tieP)
        {
            DrawPoly(tiePiecePoly, Color.Gold, transparent, PriorityTiePiece);
        }
       
        protected virtual void DrawPurlinDrill(Poly2 purlinDrillPoly, bool transparent, TiePiece tp)
        {
            DrawPoly(purlinDrillPoly, Color.Black, 2f, transparent, PriorityDrill);
        }
        protected virtual void DrawRafterDrill(Poly2List rafterDrillPolys, bool transparent, TiePiece tp)
        {
            // The first rafter drill polygon is filled white and all later ones black.
            Color col = Color.White;

            foreach (Poly2 p in rafterDrillPolys)
            {
                DrawPoly(p, col, transparent, PriorityDrill);
                col = Color.Black;
            }
        }


        private void DrawSectionEdge(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            // The projection edge is drawn only when it is enabled and the inferior purlin stands
            // on an Edstep footing. Edge.Create fills the edge outline and two bolt outlines with
            // the mirroring applied.
            if (section.Edge.CreateProjectionEdge && section.InferiorPurlin.LocationType == ePurlinLocationType.Edstep)
            {
                Poly2 edgePoly = new Poly2();
                Poly2 edgePolyBreit1 = new Poly2();
                Poly2 edgePolyBreit2 = new Poly2();

                section.Edge.Create(edgePoly, ref edgePolyBreit1, ref edgePolyBreit2, section.Mirroring, section.MirrorPosition);


                DrawProjectionEdge(edgePoly, transparent, section.Edge);
                DrawEdgeBolt(edgePolyBreit1, transparent, section.Edge);
                DrawEdgeBolt(edgePolyBreit2, transparent, section.Edge);
            }
        }

        protected virtual void DrawProjectionEdge(Poly2 edgePoly, bool transparent, ProjectionEdge edge)
        {
            DrawPoly(edgePoly, Color.Orange, transparent, PriorityEdge);
        }
        protected virtual void DrawEdgeBolt(Poly2 edgeBoltPoly, bool transparent, ProjectionEdge edge)
        {
            DrawPoly(edgeBoltPoly, Color.Black, transparent, PriorityDrill);
        }

        private void DrawSectionRidgePurlin(Section section, Color col, bool transparent)
        {
            // Needs a section whose ridge purlin is to be created. The purlin outline is taken
            // from the last crease and closed before drawing, and a cross marker is added on top.
            if (section == null || !section.RidgePurlin.ToCreate)
            {
                return;
            }
            TemplatePurlin purlin = section.RidgePurlin;
            if (!purlin.ToCreate)
            {
                return;
            }
            Crease cr = section.RoofCreases[section.RoofCreases.Count - 1] as Crease;
            Poly2 poly = new Poly2();
            poly = cr.GetPurlinPoly(purlin, cr, true);
            poly.Closed = true;
            DrawRidgePurlin(poly, col, transparent, purlin);
            DrawCrossMarker(poly, transparent);
        }

        protected virtual void DrawRidgePurlin(Poly2 purlinPoly, Color col, bool transparent, TemplatePurlin purlin)
        {
            DrawPoly(purlinPoly, col, transparent, PriorityPurlin);
        }

        private void DrawCrease(Section section, int creaseIndex, Color color, bool transparent, bool highlight)
        {
            try
            {
                // Draws one crease. A verge gets only its rafter, while other creases get purlins,
                // rafter, optional double roof, battens and hall purlins. An index outside
                // RoofCreases throws, and the exception is logged.
                Section r = section;
                if (r == null)
                {
                    return;
                }
                Crease cr = (r.RoofCreases[creaseIndex]) as Crease;
                Crease oppoCrease = null;
                Poly2 afterCrease = new Poly2();
                Poly2 beforeCrease = new Poly2();
                Poly2List centrePurlinPolys = new Poly2List();
                Poly2List battens = new Poly2List();

                Poly2List rafterDrills1 = new Poly2List();
                Poly2List purlinDrills = new Poly2List();

                if (cr.IsVerge)
                {
                    cr.CreateRafterView(r.MirrorPosition, r.Mirroring, afterCrease, 0.0, oppoCrease);
                    DrawRafter(afterCrease, color, transparent, cr);
                    return;
                }
                // Only the last crease next to an opposite section passes that section's last
                // crease to the view builders, so the rafter and the double roof can be shaped
                // against it at the ridge.
                if (creaseIndex + 1 == r.RoofCreases.Count && r.OppoSection != null)
                {
                    oppoCrease = r.OppoSection.LastCrease;
                }

                cr.CreateRafterView(r.MirrorPosition, r.Mirroring, afterCrease, 0.0, oppoCrease);
                // All geometry is built first, with mirroring, into local lists, and drawn
                // afterwards in a fixed order.
                cr.CreatePurlinPolys(r.MirrorPosition, r.Mirroring, centrePurlinPolys);

                cr.Battens.Create(r.MirrorPosition, r.Mirroring, battens);
                cr.HallPurlins.Create(r.MirrorPosition, r.Mirroring, rafterDrills1, purlinDrills);

                cr.CreateDoubleRoofView(r.MirrorPosition, r.Mirroring, beforeCrease, 0.0, oppoCrease);
                if (highlight)
                {
                    // The highlight arrow starts at the midpoint between the rafter outline's
                    // first and last point. It points across the rafter (direction angle minus
                    // Util.HalfPI), and its length is 1.2 times the rafter height.
                    Vector2 p1 = afterCrease.Points[0];
                    Vector2 p2 = afterCrease.Points[afterCrease.Points.Count - 1];
                    Vector2 p3 = (p1 + p2) * 0.5;
                    Vector2 direction = p2 - p1;
                    double angle = System.Math.Atan2(direction.y, direction.x) - Util.HalfPI;
                    Poly2 polyArrrow = ProfileUtil.CreateArrow(p3, angle, cr.Rafter.Height * 1.2, 0.5);

                    DrawPoly(polyArrrow, Color.Blue, true, PriorityRafter);
                    
                }

                // The purlins are drawn in two passes around the rafter: those with burr type
                // IDENTICAL_TO_PARENT before it, and those with INFERIOR after it. Both counters
                // restart at 0 for each pass.
                int r1Index = 0;
                int r2Index = 0;

                DrawCentrePurlinsAndRafters(creaseIndex, transparent, r, cr, centrePurlinPolys, ref r1Index, ref r2Index);

                DrawRafter(afterCrease, color, transparent, cr);
                if (cr.WithDoubleRoof)
                    DrawDoubleRafter(beforeCrease, color, transparent, cr);

                r1Index = 0;
                r2Index = 0;
                DrawCentrePurlinsAndRafters2(creaseIndex, transparent, r, cr, centrePurlinPolys, ref r1Index, ref r2Index);



                DrawBattens(battens, transparent, cr.Battens);
                DrawHallPurlins(rafterDrills1, purlinDrills, transparent);
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
            }
        }
        /// <summary>
        /// loop through the center purlins
        /// </summary>
        /// <param name="creaseIndex"></param>
        /// <param name="transparent"></param>
        /// <param name="r"></param>
        /// <param name="cr"></param>
        /// <param name="centrePurlinPolys"></param>
        /// <param name="r1Index"></param>
        /// <param name="r2Index"></param>
        private void DrawCentrePurlinsAndRafters(int creaseIndex, bool transparent, Section r, Crease cr, Poly2List centrePurlinPolys, ref int r1Index, ref int r2Index)
        {

            // On crease 0 the first polygon is the section's inferior purlin and follows
            // InferiorPurlin.BurrType. Every other polygon is matched to cr.Purlins by r2Index,
            // which skips that first one. For example, on crease 0 polygons 1 and 2 map to
            // Purlins[0] and Purlins[1]. On later creases polygon i maps to Purlins[i].
            foreach (Poly2 poly in centrePurlinPolys)
            {
                if (creaseIndex == 0 && r1Index == 0)
                {
                    if (r.InferiorPurlin.BurrType == ePurlinBurrType.IDENTICAL_TO_PARENT)
                    {

                        // The purlin object is read from the tag on the polygon's first point and
                        // handed to the overridable hook.
                        TemplatePurlin p = poly.Points[0].Tag as TemplatePurlin;
                        DrawInferiorPurlin(poly, transparent, p);
                        DrawCrossMarker(poly, transparent);
                    }
                    r1Index++;
                    continue;
                } 
                if (cr.Purlins[r2Index].BurrType == ePurlinBurrType.IDENTICAL_TO_PARENT)
                {
                    TemplatePurlin p2 = poly.Points[0].Tag as TemplatePurlin;
                    DrawCentrePurlin(poly, transparent, p2);
                    DrawCrossMarker(poly, transparent);
                }
                r2Index++;
                r1Index++;

            }


        }
        private void DrawCentrePurlinsAndRafters2(int creaseIndex, bool transparent, Section r, Crease cr, Poly2List centrePurlinPolys, ref int r1Index, ref int r2Index)
        {
           

            // Same index mapping as the first pass, but only purlins with burr type INFERIOR are
            // drawn here, after the rafter.
            foreach (Poly2 poly in centrePurlinPolys)
            {
                if (creaseIndex == 0 && r1Index == 0)
                {
                    if (r.InferiorPurlin.BurrType == ePurlinBurrType.INFERIOR)
                    {

                        TemplatePurlin p = poly.Points[0].Tag as TemplatePurlin;
                        DrawInferiorPurlin(poly, transparent, p);
                        DrawCrossMarker(poly, transparent);
                    }
                    r1Index++;
                    continue;
                }


                if (cr.Purlins[r2Index].BurrType == ePurlinBurrType.INFERIOR)
                {
                    TemplatePurlin p2 = poly.Points[0].Tag as TemplatePurlin;
                    DrawCentrePurlin(poly, transparent, p2);
                    DrawCrossMarker(poly, transparent);
                }

                r2Index++;
                r1Index++;
            }

        }

        protected virtual void DrawRafter(Poly2 rafterPoly, Color rafterColor, bool transparent, Crease rafter)
        {
            // Rafter outlines are closed before drawing so the fill covers the whole profile.
            rafterPoly.Closed = true;
            DrawPoly(rafterPoly, rafterColor, transparent, PriorityRafter);

        }
        protected virtual void DrawDoubleRafter(Poly2 rafterPoly, Color rafterColor, bool transparent, Crease rafter)
        {
            rafterPoly.Closed = true;
            DrawPoly(rafterPoly, rafterColor, transparent, PriorityRafter);
        }
        protected virtual void DrawCentrePurlin(Poly2 purlinPoly, bool transparent, TemplatePurlin purlin)
        {
            purlinPoly.Closed = true;
            DrawPoly(purlinPoly, Color.Orange, transparent, PriorityPurlin);
        }
        protected virtual void DrawInferiorPurlin(Poly2 purlinPoly, bool transparent, TemplatePurlin purlin)
        {
            purlinPoly.Closed = true;
            // Inferior purlins with an area below 0.00001 are skipped, since a degenerate outline
            // would only draw a line.
            if (Brivelin.CyMath.Util.Abs(purlinPoly.Area) >= 0.00001)
                DrawPoly(purlinPoly, Color.Orange, transparent, PriorityPurlin);
        }
        protected virtual void DrawBattens(Poly2List battensPolys, bool transparent, Battens battens)
        {
            foreach (Poly2 p in battensPolys)
            {
                // Empty batten polygons are skipped. The batten set is stored on the first point's
                // tag before drawing.
                if (p.Points.Count > 0)
                {
                    p.Points[0].Tag = battens;
                    p.Closed = true;
                    DrawPoly(p, Color.Orange, transparent, PriorityPurlin);
                }
            }
        }
        protected virtual void DrawHallPurlins(Poly2List polys, Poly2List axisList, bool transparent)
        {

            // Hall purlin outlines are filled and crossed. axisList holds axis polygons whose Tag
            // is unboxed as a bool to decide whether the dash-dot axis is drawn.
            foreach (Poly2 p in polys)
            {
                p.Closed = true;
                DrawPoly(p, Color.Orange, transparent, PriorityPurlin);
                DrawCrossMarker(p, transparent);
            }

            foreach (Poly2 p in axisList)
            {
                if ((bool)(p.Tag))
                {
                    DrawAxisLine(p, Color.Black, 0.5f, transparent);
                }
            }

            // Consecutive axis polygons are measured against each other using their second points,
            // ordered left to right. For example, x = 2 and x = 0.5 swap so the measure runs from
            // 0.5 to 2. Gaps of 0.005 or less get no measure.
            for (int k = 0; k < axisList.Count - 1; k++)
            {
                int k2 = k + 1;
                Poly2 p1 = axisList[k];
                Poly2 p2 = axisList[k2];

                Vector2 p1Front = p1.Points[1];
                Vector2 p1Back = p2.Points[1];

                if (p1Front.x > p1Back.x)
                {
                    Vector2 to = p1Front; // Tausch

                    p1Front = p1Back;
                    p1Back = to;
                }

                if (p1Front.GetDistanceTo(p1Back) > 0.005)
                {
                    Line2 l = new Line2(p1Front, p1Back);
                    ProfileUtil.DrawMeasureLength(preview, l, 0, false, null);
                }



            }
        }
        private void DrawEavesCap(Section section, bool transparent)
        {
            // Nothing is drawn unless the eaves cap is enabled. Its rafter is filled light yellow
            // and its battens are drawn like the other battens.
            if (!section.EavesCapCrease.CreateEavesCap)
            {
                return;
            }
            Poly2 rafterPoly = new Poly2();
            Poly2List battens = new Poly2List();
            (section.EavesCapCrease as Crease).CreateRafterView(section.MirrorPosition, section.Mirroring, rafterPoly, 0.0, null);
            (section.EavesCapCrease as Crease).Battens.Create(section.MirrorPosition, section.Mirroring, battens);
            DrawRafter(rafterPoly, Color.LightYellow, transparent, section.EavesCapCrease);
            DrawBattens(battens, transparent, (section.EavesCapCrease as Crease).Battens);
        }

        private void DrawCeilingArea(double width, double thickness, bool transparent)
        {
            // A ceiling of almost zero width is skipped. Otherwise the rectangle runs from x = 0
            // to width, between y = -thickness and 0, and (width, thickness) is passed as its
            // size.
            if (Brivelin.CyMath.Util.Abs(width) < 0.00001)
            {
                return;
            }
            Poly2 poly = new Poly2();
            poly.Points.Add(new Vector2(0.0, -thickness));
            poly.Points.Add(new Vector2(0.0, 0.0));
            poly.Points.Add(new Vector2(width, 0.0));
            poly.Points.Add(new Vector2(width, -thickness));
            poly.Closed = true;
            DrawCeiling(poly, transparent, new Vector2(width, thickness));
        }
        /// <summary>
        /// Zeichnen der Decke des Daches und nicht der Decke der Gaube!
        /// </summary>
        /// <param name="ceilingPoly"></param>
        /// <param name="transparent"></param>
        /// <param name="size"></param>
        protected virtual void DrawCeiling(Poly2 ceilingPoly, bool transparent, Vector2 size)
        {
            // Ceiling and walls share the lowest drawing priority among the elements.
            ceilingPoly.Closed = true;
            DrawPoly(ceilingPoly, Color.LightGray, transparent, PriorityWall);
        }

        private void DrawJambWall(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
           
            // A section with exactly one crease that is a verge also gets the verge wall and
            // projection sketch.
            if (section.RoofCreases.Count == 1 && section.RoofCreases[0].IsVerge)
            {
                DrawVergeWall(section);
            }
            double jampWallDist = section.JampSillProps.JambWallDistance;
            double suppHeight = section.InferiorPurlin.SuppHeight;
            // The inferior purlin's support is drawn only when its height exceeds 0.0001. Location
            // types other than the two handled cases leave the polygon empty.
            if (suppHeight > 0.0001)
            {
                ePurlinLocationType locationType = section.InferiorPurlin.LocationType;
                double angleX = section.InferiorPurlin.AngleX;
                double groundDist = section.InferiorPurlin.GroundDist;
                Poly2 purlinPoly = new Poly2();
                switch (locationType)
                {
                    case ePurlinLocationType.NoGroundContact:
                        // Without ground contact the support is a rectangle jampWallDist wide and
                        // suppHeight high, starting at the origin.
                        purlinPoly.Points.Add(new Vector2(0.0, 0.0));
                        purlinPoly.Points.Add(new Vector2(0.0, suppHeight));
                        purlinPoly.Points.Add(new Vector2(jampWallDist, suppHeight));
                        purlinPoly.Points.Add(new Vector2(jampWallDist, 0.0));
                        break;
                    case ePurlinLocationType.Edstep:

                        //Wegen Winkel => Gleichung
                        double angleXr = angleX;
                        // The perpendicular is taken 90 degrees below the purlin angle, and long
                        // helper lines of length 100 are intersected to get the corner points.
                        double perpendicularAngle = Brivelin.CyMath.Util.DegreesToRadians(Brivelin.CyMath.Util.RadiansToDegrees(angleX) - 90.0);
                        Line2 line1 = new Line2(0, 0, 0, 100);
                        Line2 jambWallDistLine = new Line2(jampWallDist, 0, jampWallDist, 100);
                        Line2 subPuBaseLine = new Line2(0, 0, 100, 0);
                        Line2 rightLine1 = new Line2(groundDist, suppHeight, groundDist + 100 * System.Math.Cos(angleXr), suppHeight + 100 * System.Math.Sin(angleXr));
                        Line2 perpendicularLine = new Line2(groundDist, suppHeight, groundDist + 100 * System.Math.Cos(perpendicularAngle), suppHeight + 100 * System.Math.Sin(perpendicularAngle));

                        Vector2 result = new Vector2();
                        var polyPoints = new Vector2List();

                        // The five corners, in order, are: the support point (groundDist,
                        // suppHeight); the point where the perpendicular meets the vertical at
                        // jampWallDist; the foot of that vertical on y = 0; the origin; and the
                        // point where the line at angleX through the support point meets x = 0.
                        polyPoints.Add(new Vector2(groundDist, suppHeight));

                        perpendicularLine.IntersectLine(jambWallDistLine, result);
                        polyPoints.Add(new Vector2(result));
                        jambWallDistLine.IntersectLine(subPuBaseLine, result);
                        polyPoints.Add(new Vector2(result));
                        line1.IntersectLine(subPuBaseLine, result);
                        polyPoints.Add(new Vector2(result));
                        line1.IntersectLine(rightLine1, result);
                        polyPoints.Add(new Vector2(result));



                        for (int i1 = 0; i1 < 5; i1++)
                        {
                            purlinPoly.Points.Add(new Vector2(polyPoints[i1].x, polyPoints[i1].y));
                        }
                        break;
                }
                ProfileUtil.MirroringHor(section.Mirroring, section.MirrorPosition, purlinPoly);
                // For a dormer the support is always drawn transparent, whatever the caller
                // passed.
                if (isDormer)
                {
                    transparent = true;
                }
                purlinPoly.Closed = false;
                DrawWall(purlinPoly, transparent, jampWallDist);
            }
            // Outside dormers a base wall 0.3 high and jampWallDist wide is added under the
            // ceiling. For example, with thickness 0.2 it spans y from -0.5 to -0.2.
            if (!isDormer)
            {
                suppHeight = 0.3;
                Poly2 wallPoly = new Poly2();
                wallPoly.Points.Add(new Vector2(0.0, 0.0));
                wallPoly.Points.Add(new Vector2(0.0, suppHeight));
                wallPoly.Points.Add(new Vector2(jampWallDist, suppHeight));
                wallPoly.Points.Add(new Vector2(jampWallDist, 0.0));
                wallPoly.Closed = false;
                wallPoly.Translate(0.0, -this.ceilingThickness - suppHeight);
                DrawWall(wallPoly, transparent, jampWallDist);
            }
        }
        /// <summary>
        /// Zeichnen der Wand des Daches, nicht der Wand der Gaube!
        /// </summary>
        /// <param name="wallPoly"></param>
        /// <param name="transparent"></param>
        /// <param name="size"></param>
        protected virtual void DrawWall(Poly2 wallPoly, bool transparent, double size)
        {
            DrawPoly(wallPoly, Color.LightGray, transparent, PriorityWall);
        }
        #endregion
        private void DrawSection(Section section, bool transparent, bool drawRidge)
        {

            // Order matters: tie pieces and ridge parts first, then creases, edges, straps, tie
            // pieces, eaves cap and walls. Each section adds some parts of its opposite, so the
            // left and right calls must both run to get a complete pair.
            if (section == null) return;

            if (!section.Mirroring)
            {
                // Only the left (unmirrored) section draws the verge tie pieces, for itself and
                // for the opposite side.
                DrawVergeTiePieces(section);
                if (section.OppoSection != null)
                {
                    DrawVergeTiePieces(section.OppoSection);
                }
            }
            if (!section.Mirroring)
            {
                DrawRidgeStrapPiece(section);
            }
            if (setStandards)
            {
                DrawSectionRidgePurlin(section, Color.Orange, transparent);
            }
            // The ridge purlin is drawn once for the pair: by the left section when its burr type
            // is SUPERIOR, and by the right section (line below the crease loop) when the left's
            // type is INFERIOR.
            if (section.RidgePurlin.BurrType == ePurlinBurrType.SUPERIOR & drawRidge && !section.Mirroring && section.OppoSection != null)
            {
                DrawSectionRidgePurlin(section, Color.Orange, transparent);
            }
            int highlightIndex = -1;
            if (!section.Mirroring)
            {
                highlightIndex = leftHighlightIndex;
            }
            else
            {
                highlightIndex = rightHighlightIndex;
            }

            // All creases except the highlighted one are drawn transparent and without an arrow.
            // The highlighted crease is drawn afterwards with the caller's transparency and the
            // highlight arrow.
            for (int k = 0; k < section.RoofCreases.Count; k++)
            {
                if (k != highlightIndex)
                {
                    DrawCrease(section, k, creaseColor, true, false);
                }
            }
            // A highlight index of -1 means no highlight. An index outside the crease list only
            // makes DrawCrease log an error.
            if (highlightIndex != -1)
            {
                if (!transparent)
                {
                    DrawCrease(section, highlightIndex, creaseColor, transparent, true); //Aufhellung
                }
                else
                {
                    DrawCrease(section, highlightIndex, creaseColor, transparent, true);
                }
            }




            DrawSectionEdge(section, transparent);
            if (section.Mirroring && section.OppoSection != null && section.OppoSection.RidgePurlin.BurrType == ePurlinBurrType.INFERIOR & drawRidge)
            {
                DrawSectionRidgePurlin(section.OppoSection, Color.Orange, transparent);
            }
            if (drawRidge && !section.Mirroring)
            {
                DrawRidgeStraps(section, transparent);
            }
            // The right section draws the opposite section's ridge straps, so with drawRidge both
            // sides contribute strap drawings.
            if (section.Mirroring && section.OppoSection != null)
            {
                DrawRidgeStraps(section.OppoSection, transparent);
            }


            DrawTiePieces(section, transparent);
            // Verge tie pieces of the opposite section are drawn again from the right section,
            // which passes the transparency flag.
            if (section.Mirroring && section.OppoSection != null)
            {
                DrawTiePieces(section.OppoSection, transparent);
            }
            DrawEavesCap(section, transparent);
            DrawJambWall(section, transparent);
        }

        /// <summary>
        /// Darstellung des (Dach-)Sektionspaares
        /// </summary>
        protected void DrawSectionPair()
        {
            // Requires a left section. A dormer is shifted by DormerOffsetX and drawn without a
            // ceiling, while a roof gets a ceiling as wide as the left section's ceiling.
            if (isDormer)
            {
                leftSection.DrawOffset = this.DormerOffsetX;
            }
            else
            {
                DrawCeilingArea(this.leftSection.CeilingWidth, this.ceilingThickness, false);
            }
            DrawSection(this.leftSection, false, true);
            DrawSection(this.rightSection, false, true);
            // Measures are added last and start at the left section's draw offset, so the dormer's
            // measures follow its shift.
            CreateConstMeasure(leftSection.DrawOffset);
           
        }

        /// <summary>
        /// Prüfen, ob zwei Sektionen in Anzahl, Höhe und Neigung der Knicke übereinstimmen.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns>true: identisch; false: ungleich</returns>
        private bool SectionsAreEqual(Section first, Section second)
        {
            // Equal means the same number of creases and, index by index, LayerHeight and Pitch
            // within 0.0001. Other crease properties are not compared.
            if (first.RoofCreases.Count != second.RoofCreases.Count)
            {
                return false;
            }
            for (int i = 0; i < first.RoofCreases.Count; i++)
            {
                Crease cr1 = first.RoofCreases[i] as Crease;
                Crease cr2 = second.RoofCreases[i] as Crease;
                if (Brivelin.CyMath.Util.Abs(cr1.LayerHeight - cr2.LayerHeight) > 0.0001)
                {
                    return false;
                }
                if (Brivelin.CyMath.Util.Abs(cr1.Pitch - cr2.Pitch) > 0.0001)
                {
                    return false;
                }
            }
            return true;
        }

        private bool SectionDiffersFromBase(Section section)
        {
            try
            {
                // With setStandards the section is never reported as different. A lookup that
                // fails with an exception is logged and also counts as not different.
                if (setStandards)
                {
                    return false;
                }
                BaseRoofSection baseSection1 = roofShape.FindRoofSection(section.BaseObjectReference, true);
                if (baseSection1 == null)
                {
                    return false;
                }
                // A fresh Section is built from the base roof section's reference edge and filled
                // from the base data, so the comparison is against the unedited base profile.
                Section outLeft = new Section((baseSection1.SectionProperties.Data as RoofSection).ReferenceEdge, false);
                baseSection1.CreateAndFillSectionData(ref outLeft);
                if (SectionsAreEqual(section, outLeft))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Ermittelt die Breite einer Schleppsektion aus dem größten Abstand der Dachflächenpunkte zur Bezugskante; sonst 4,5.
        /// </summary>
        private double GetShedSectionEaveLenght(Crease crease)
        {
            // Falls back to 4.5 when the roof, the base section or the matching base crease cannot
            // be found, or when no surface corner lies at a positive distance.
            double width = 4.5;
            double maxDistance = -1.0;
            if (roofShape == null)
            {
                return width;
            }
            try
            {
                // The base section is found through the left section's reference, and the crease
                // is matched by its CreaseIndex among that section's base creases.
                BaseRoofSection baseSection = roofShape.FindRoofSection(leftSection.BaseObjectReference, true);
                if (baseSection == null)
                {
                    return width;
                }
                BaseObjectCollList baseCreases = baseSection.FindChildren(typeof(BaseRoofCrease), false);
                if (baseCreases.Count < 1)
                {
                    return width;
                }
                if (crease.CreaseIndex >= baseCreases.Count)
                {
                    return width;
                }
                BaseRoofCrease baseCrease = baseCreases[crease.CreaseIndex] as BaseRoofCrease;
                BaseObjectCollList surfaces = baseCrease.FindChildren(typeof(BaseRoofSurface), false);
                // Side effect: the crease takes over the base crease's CreaseReference before the
                // distance search.
                crease.CreaseReference = (baseCrease.CreaseProperties.Data as RoofCrease).CreaseReference;
                Vector2 point = new Vector2();
                Line2 referenceLine = new Line2((baseSection.SectionProperties.Data as RoofSection).ReferenceEdge);
                foreach (Brivelin.CyCore.IBaseObject surfaceObject in surfaces)
                {
                    CyMath.Geo3D.Poly3 surfacePoly = (surfaceObject as BaseRoofSurface).RoofSurface as CyMath.Geo3D.Poly3;
                    // Each 3D surface corner is projected onto x/y and measured against the
                    // reference edge line. For example, distances 0, 3.2 and 5.1 give a width of
                    // 5.1.
                    foreach (Vector3 corner in surfacePoly.Points)
                    {
                        point.x = corner.x;
                        point.y = corner.y;
                        double distance = referenceLine.GetDistanceTo(point);
                        if (distance > 0.0 && distance > maxDistance)
                        {
                            maxDistance = distance;
                        }
                    }
                }
                if (maxDistance > 0.0)
                {
                    width = maxDistance;
                }
                return width;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return width;
            }
        }



        /// <summary>
        /// Erzeugt bei Gauben den Zeichenmanager des Stammdaches und berechnet dessen Profile.
        /// </summary>
        /// <returns>Zeichenmanager des Stammdaches oder null</returns>
        protected ProfileDrawManager CreateParentRoofSection()
        {
            // Returns null unless this manager shows a dormer with a known parent section. The
            // caller treats null as having no parent roof.
            if (!isDormer || parentSection == null)
            {
                return null;
            }

            // The parent section and its opposite are cloned and linked to each other, so
            // calculating the parent profile leaves the original sections untouched.
            Section rs1 = parentSection.Clone() as Section;
            Section rs2 = null;
            if (rs1.OppoSection != null)
            {
                rs2 = rs1.OppoSection.Clone() as Section;
                rs1.OppoSection = rs2;
                rs2.OppoSection = rs1;
            }
            
            // The parent manager uses the same roofShape and is calculated right away, so its
            // sections are ready for the intersection test in CalcProfiles(ProfileDrawManager).
            ProfileDrawManager parentManager = new ProfileDrawManager(rs1, rs2, this.roofShape);
            parentManager.CalcProfiles();
            return parentManager;
        }

        /// <summary>
        /// Gaubendarstellung der Hintergrundfläche.
        /// </summary>
        /// <param name="parentRoof">Zeichenmanager des Stammdaches</param>
        protected void CreateBackSectionForDormer(ProfileDrawManager parentRoof)
        {

            if (parentRoof == null)
            {
                return;
            }
            // The parent roof's left section is drawn transparent behind the dormer, on a ceiling
            // as wide as that section.
            DrawCeilingArea(parentRoof.leftSection.SectionWidth, this.ceilingThickness, true);
            DrawSection(parentRoof.leftSection, true, true);



        }
        /// <summary>
        /// Zeichnet das Sektionspaar neu; die Indizes bezeichnen die hervorgehobenen Knicke.
        /// </summary>
        /// <param name="LeftHighlightCreaseIndex"></param>
        /// <param name="RightHighlightCreaseIndex"></param>
        public virtual void CreateSectionPair(int LeftHighlightCreaseIndex, int RightHighlightCreaseIndex)
        {
            try
            {
                // The preview is cleared first, so each call draws a complete new picture.
                this.PreView.ClearObjectList();

                // The indices must be stored before drawing because DrawSection reads them. Pass
                // -1 for a side without highlight.
                leftHighlightIndex = LeftHighlightCreaseIndex;
                rightHighlightIndex = RightHighlightCreaseIndex;
                ProfileDrawManager node = CreateParentRoofSection();

                // The profiles are recalculated before anything is drawn, because the drawing
                // reads the computed widths, heights and purlins.
                CalcProfiles(node);

                CreateBackSectionForDormer(node);

                this.DrawSectionPair();
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Neuberechnung des gesamten Basisdach- und Gaubendaches, mit Stamm-Gauben-Bezug.
        /// </summary>
        /// <returns></returns>
        public bool CalcProfiles()
        {
            try
            {
                // sectionDiffersFromBase starts as true and is only recalculated on the
                // single-section path.
                sectionDiffersFromBase = true;
                if (leftSection == null && rightSection == null)
                {
                    return false;
                }
                if (leftSection != null && rightSection != null)
                {
                    // Parents and creases are set up on both sides before the ridge is
                    // intersected, because the last creases' heights and pitches are read next.
                    leftSection.SetParents();
                    leftSection.CalcCreases();
                    rightSection.SetParents();
                    rightSection.CalcCreases();
                    double xt = leftSection.CeilingWidth;
                    Crease leftCrease = leftSection.LastCrease;
                    Crease rightCrease = rightSection.LastCrease;
                    // With a verge on both sides there is no ridge to intersect and the
                    // calculation stops with false.
                    if (leftCrease.IsVerge && rightCrease.IsVerge)
                    {
                        return false;
                    }
                    double distanceX = 0.0;
                    double beginLeft = 0.0;
                    if (leftCrease.IsVerge)
                    {
                        beginLeft = leftCrease.LayerDistance;
                    }
                    // line1 rises from the left side at the left pitch, and line2 rises from the
                    // right side (at xt, moved in for a verge) towards the left. Their
                    // intersection gives the ridge x. For example, xt = 10, both heights 3 and 45
                    // degrees meet at x = 5.
                    Line2 line1 = new Line2();
                    line1.p1.y = leftCrease.LayerHeight;
                    line1.p1.x = beginLeft;
                    line1.p2.x = line1.p1.x + 100.0 * System.Math.Cos(leftCrease.Pitch);
                    line1.p2.y = line1.p1.y + 100.0 * System.Math.Sin(leftCrease.Pitch);
                    if (leftCrease.IsVerge)
                    {
                        // For a verge the pitch line is moved parallel by the negative overhang
                        // before intersecting.
                        line1.CreateParallel(-leftCrease.Overhang, line1);
                    }
                    double x2 = xt;
                    if (rightCrease.IsVerge)
                    {
                        x2 -= rightCrease.LayerDistance;
                    }
                    Line2 line2 = new Line2();
                    line2.p1.y = rightCrease.LayerHeight;
                    line2.p1.x = x2;
                    line2.p2.x = line2.p1.x - 100.0 * System.Math.Cos(rightCrease.Pitch);
                    line2.p2.y = line2.p1.y + 100.0 * System.Math.Sin(rightCrease.Pitch);
                    if (rightCrease.IsVerge)
                    {
                        line2.CreateParallel(-rightCrease.Overhang, line2);
                    }

                    Vector2 res = new Vector2();
                    line1.IntersectLine(line2, res);

                    bool calcIntersection = false;
                    distanceX = res.x;


                    // The ridge split is used only when the intersection lies strictly between
                    // both layer distances and the left section has AutoSectionWidth. In the
                    // example, the widths become 5 - 0 and 10 - 5 - 0.
                    if (distanceX > leftCrease.LayerDistance && distanceX < xt - rightCrease.LayerDistance)
                    {
                        if ((leftCrease.ParentSection as Section).AutoSectionWidth)
                        {
                            calcIntersection = true;
                        }
                    }

                    if (calcIntersection)
                    {
                        if ((leftCrease.ParentSection as Section).AutoSectionWidth)
                        {
                            leftCrease.SectionWidth = res.x - leftCrease.LayerDistance;
                            rightCrease.SectionWidth = xt - res.x - rightCrease.LayerDistance;
                            // Heights are recomputed after the widths change, since they depend on
                            // them.
                            leftCrease.ComputeHeight();
                            rightCrease.ComputeHeight();
                        }
                        else
                        {
                            if (Brivelin.CyMath.Util.Abs(leftCrease.SectionWidth) < 0.00001 && !leftCrease.IsVerge)
                            {
                                leftCrease.SectionWidth = 4.0;
                            }
                            if (Brivelin.CyMath.Util.Abs(leftCrease.SectionWidth) < 0.00001 && !leftCrease.IsVerge)
                            {
                                leftCrease.SectionWidth = 4.0;
                            }
                        }
                    }
                    // A verge crease always ends with width 0, whatever the intersection gave.
                    if (leftCrease.IsVerge)
                    {
                        leftCrease.SectionWidth = 0.0;
                    }
                    if (rightCrease.IsVerge)
                    {
                        rightCrease.SectionWidth = 0.0;
                    }

                    // The dependent parts are computed only after the widths are final: ridge
                    // purlin, ridge straps (left only), battens, eaves heights from the layer
                    // heights, eaves caps and hall purlins.
                    leftSection.ComputeRidgePurlin(false);
                    leftSection.RidgeStraps.Compute();
                    rightSection.ComputeRidgePurlin(false);
                    leftCrease.Battens.Compute();
                    rightCrease.Battens.Compute();
                    leftCrease.EavesHeight = leftCrease.GetEavesHeight(leftCrease.LayerHeight);
                    rightCrease.EavesHeight = rightCrease.GetEavesHeight(rightCrease.LayerHeight);
                    leftSection.EavesCapCrease.Compute();
                    rightSection.EavesCapCrease.Compute();
                    leftSection.CalcHallPurlins();
                    rightSection.CalcHallPurlins();
                }
                else
                {
                    // With one section, whichever side exists is used.
                    Section s;
                    if (leftSection != null)
                    {
                        s = leftSection;
                    }
                    else
                    {
                        if (rightSection == null)
                        {
                            return false;
                        }
                        s = rightSection;
                    }
                    Crease lastCrease = s.LastCrease;
                    s.SetParents();
                    s.CalcCreases();
                    // The base comparison and the optional width from the roof surfaces are done
                    // after the creases are recalculated.
                    sectionDiffersFromBase = SectionDiffersFromBase(s);
                    if (s.AutoSectionWidth && hipWidthFromSurface)
                    {
                        lastCrease.SectionWidth = this.GetShedSectionEaveLenght(lastCrease);
                    }
                    // A verge as last crease gets width 0 and its eaves height, and the method
                    // returns here, before centre purlins, battens, hall purlins and the
                    // setStandards step.
                    if (lastCrease.IsVerge)
                    {
                        lastCrease.SectionWidth = 0.0;
                        lastCrease.EavesHeight = lastCrease.GetEavesHeight();
                        return true;
                    }
                    lastCrease.EavesHeight = lastCrease.GetEavesHeight();
                    // Centre purlins and battens depend on the eaves height just set. The eaves
                    // height is then read again after the battens are computed.
                    lastCrease.ComputeCentrePurlins();
                    if (lastCrease.Battens != null)
                    {
                        lastCrease.Battens.Compute();
                    }
                    lastCrease.EavesHeight = lastCrease.GetEavesHeight();
                    s.CalcHallPurlins();
                }
                // With setStandards the left ridge purlin is computed with the true flag, followed
                // by the ridge straps, after all other calculations.
                if (setStandards && leftSection != null)
                {
                    leftSection.ComputeRidgePurlin(true);
                    leftSection.RidgeStraps.Compute();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
                return false;
            }
        }

        /// <summary>Neuberechnung Dachprofil bei Gaube
        /// 
        /// </summary>
        /// <param name="parentRoof"></param>
        /// <returns></returns>
        public bool CalcProfiles(ProfileDrawManager parentRoof)
        {
            try
            {
                // The plain calculation runs first. The dormer joint is only added when it
                // succeeded and a parent roof manager exists.
                bool res = CalcProfiles();
                if (res && parentRoof != null)
                {
                    Crease leftCrease = leftSection.RoofCreases[0] as Crease;
                    if (leftCrease.Typ == eCreaseTyp.Shed)
                    {
                        // Only a Shed first crease is joined. Its old joint is cleared first, so
                        // it stays null when no intersection is found.
                        leftCrease.JointedCrease = null;
                        Vector2 vec1 = new Vector2();
                        // The rafter line is shifted by DormerOffsetX into the parent's
                        // coordinates and intersected with the parent's left section.
                        Line2 testLine = leftCrease.GetRafterLine();
                        testLine.p1.x = testLine.p1.x + DormerOffsetX;
                        testLine.p2.x = testLine.p2.x + DormerOffsetX;
                        Crease jointedCr = parentRoof.leftSection.GetIntersectionPoint(testLine, vec1);
                        if (jointedCr != null)
                        {
                            // The width runs from the layer distance to the hit point, converted
                            // back by the offset, with a minimum of 0.1. For example, a hit at x
                            // 7.5, LayerDistance 0.5 and offset 2 give 5.0. It is also stored as
                            // FixWidth.
                            leftCrease.SectionWidth = leftCrease.FixWidth = Math.Max(0.1, vec1.x - leftCrease.LayerDistance - this.DormerOffsetX);
                            leftCrease.JointedCrease = jointedCr;
                            // Creases and battens are recalculated so they follow the new joined
                            // width.
                            leftSection.CalcCreases();
                            leftCrease.Battens.Compute();
                        }
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
                return false;
            }
        }
        /// <summary>
        /// Initialisierung der Sektionsdaten der beiden Darstellungssektionen (links/rechts) eines Roof-Daches von der oppositeList. 
        /// </summary>
        /// <param name="baseSection1"></param>
        /// <param name="outLeft"></param>
        /// <param name="outRight"></param>
        /// <param name="profileChanged"></param>
        /// <returns></returns>
        public static bool InitSectionPairData(BaseRoofSection baseSection1, ref Section outLeft, ref Section outRight, ref bool profileChanged)
        {
            try
            {
                BaseDormerShape baseDormerShape = null;
                BaseRoofShape baseRoof = null;

                // Both outputs are reset to null first, so a false result leaves no stale sections
                // behind.
                outLeft = outRight = null;

                BaseRoofSection baseSection2 = baseSection1.OpposideSection;

                // A section belongs either to a dormer or to a roof. When it belongs to neither,
                // the method returns false.
                baseDormerShape = baseSection1.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
                if (baseDormerShape == null)
                {
                    baseRoof = baseSection1.ParentRoofShape;
                    if (baseRoof == null)
                    {
                        return false;
                    }

                }

                if (baseSection1 != null)
                {
                    // The given section becomes the left (unmirrored) side, and its opposite
                    // section, when present, becomes the mirrored right side.
                    baseSection1.CreateAndFillSectionData(ref outLeft);
                    outLeft.Mirroring = false;
                }
                if (baseSection2 != null)
                {
                    baseSection2.CreateAndFillSectionData(ref outRight);
                    outRight.Mirroring = true;
                }

                // For a roof with both sides present, the section with the lower index in the roof
                // becomes the left side. When the opposite section comes first, the two are
                // swapped and profileChanged is set to true. The flag is never reset to false
                // here.
                if (baseDormerShape == null && baseRoof != null && outLeft != null && outRight != null)
                {
                    int leftSectionIndex = baseRoof.FindRoofSectionIndex(baseSection1);
                    int rightSectionIndex = baseRoof.FindRoofSectionIndex(baseSection2);
                    if (rightSectionIndex < leftSectionIndex)
                    {
                        //gibt es schon in Drehrichtung von vorne
                        Section temp = outLeft;
                        outLeft = outRight;
                        outRight = temp;
                        profileChanged = true;
                    }

                    // The two outputs are linked to each other only on this roof path. Dormer
                    // sections stay unlinked.
                    outLeft.OppoSection = outRight;
                    outRight.OppoSection = outLeft;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace ,LoggingType.Error);
                return false;
            }

        }

        /// <summary>
        /// Es wird eine Section zurück gegeben
        /// </summary>
        /// <returns></returns>
        public Section GetSection(eSectionType secType)
        {
            // The default branch returns the left section.
            switch (secType)
            {
                case eSectionType.DormerSection: return leftSection;
                case eSectionType.RoofSection: return rightSection;
                default: return leftSection;
            }
        }

        /// <summary>
        /// Gibt den Abstand der beiden rechten horizontalen Positionen (X-Position) der Gaube zur originalen Darstellung des Parentdaches der Gaube aus.
        /// </summary>
        public double DormerOffsetX
        {
            get
            {
                // Without a parent section the offset is 0. Otherwise it is the distance from the
                // parent reference edge's start point to its perpendicular foot on the left
                // section's reference edge, which needs a left section.
                double val = 0;
                if (parentSection != null)
                {
                    CyMath.Geo3D.Line3 l1 = leftSection.ReferenceEdge;
                    CyMath.Geo3D.Line3 l2 = parentSection.ReferenceEdge;
                    val = l1.PerpendicularPoint(l2.p1).GetDistanceTo(l2.p1);
                }
                return val;
            }
        }

        /// <summary>
        /// Gibt die SectionWidth der linken Sektion zurück.
        /// </summary>
        public double SectionLeftWidth
        {
            get
            {
                // Reads the left section directly, so it requires a left section to exist.
                return leftSection.SectionWidth;
            }
        }
    }
}
