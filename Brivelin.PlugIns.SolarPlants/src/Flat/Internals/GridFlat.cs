/*
 * Lays a grid of fields over a solar area whose rows may each have their own gap, and keeps
 * per-row geometry in GridRow objects. RebuildGrid reads the field size and row elements from
 * parentArea, counts rows by stepping along Y with each row's gap, sizes fields and nodes, and
 * fills rowDistances and rowPositionsY. The node, field, polygon and row-bound queries then space
 * columns evenly in X and take row starts from rowPositionsY. Copying runs CopyValuesTo, then the
 * destination's CopyValuesFrom, then this grid's CopyGridTo. Only gridRows and the common-distance
 * settings are serialized, so rowDistances stays null after loading until a rebuild, and the node
 * queries fall back to Grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements;

using Brivelin.PlugIns.SolarPlants.Flat.Flex;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
	/// <summary>
	/// Bildet eine einzelne Reihe der Anlage ab.
	/// </summary>
	[Serializable]
	public class GridRow : ISerializable
	{
        /// <summary>
        /// Koordinaten der Profilachsen die in dieser Reihe verlaufen.
        /// </summary>
		Line3[] axisCoords = null;

        /// <summary>
        /// Axis lines of this row; GetProfileAxisLengths reads every entry, and the copy
        /// constructor clones each one.
        /// </summary>
        internal Line3[] AxisCoords
        {
            get { return this.axisCoords; }
            set { this.axisCoords = value; }
        }

        /// <summary>
        /// 2D-Koordinaten der Felder die in dieser Reihe vorkommen. 
        /// </summary>
        Vector2[] standCoords = null;

        /// <summary>
        /// Stand positions of this row; StandsCnt sums the lengths of these arrays over all rows.
        /// </summary>
        internal Vector2[] StandCoords
        {
            get { return this.standCoords; }
            set { this.standCoords = value; }
        }

        #region Constructor

        internal GridRow()
        {
        }

        /// <summary>
        /// Builds an independent copy: each axis line is cloned on its own, so editing a line of
        /// the copy leaves the source untouched. The stand array is copied with Array.Clone, which
        /// copies the array but not any objects its entries refer to. Null arrays in the source
        /// stay null.
        /// </summary>
        internal GridRow(GridRow source)
        {
            this.axisCoords = null;
            this.standCoords = null;

            if (source.axisCoords != null)
            {
                this.axisCoords = new Line3[source.axisCoords.Length];
                for (int i = 0; i < source.axisCoords.Length; i++)
                {
                    this.axisCoords[i] = source.axisCoords[i].Clone() as Line3;
                }
            }

            if (source.standCoords != null)
            {
                this.standCoords = source.standCoords.Clone() as Vector2[];
            }
        }


        #endregion

        #region Serialisierung

        /// <summary>
        /// Reads the same two keys that GetObjectData writes; a missing key makes GetValue throw,
        /// as there is no fallback here.
        /// </summary>
        public GridRow(SerializationInfo info, StreamingContext context)
        {
            this.axisCoords = (Line3[])info.GetValue("axisCoords", typeof(Line3[]));
            this.standCoords = (Vector2[])info.GetValue("standCoords", typeof(Vector2[]));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("axisCoords", this.axisCoords);
            info.AddValue("standCoords", this.standCoords);

        }

        #endregion

    }

    /// <summary>
    /// Beschreibt das verwendete Raster für einen Gruppenbereich.
    /// </summary>
    [Serializable]
    public class GridFlex : Grid
    {
        /// <summary>
        /// After RebuildGrid this holds len1 + 1 entries, one gap per row index: the space between
        /// the end of row i and the start of row i + 1.
        /// </summary>
        protected double[] rowDistances = null;     //Eine flaches Array mit dem Abstand zwischen den Reihen

        protected GridRow[] gridRows = null;
        /// <summary>
        /// Exposes the array itself, not a copy; CopyGridTo also hands this same array to the
        /// destination, so two grids can share their rows.
        /// </summary>
        internal GridRow[] GridRows
        {
            get { return this.gridRows; }
        }


        #region Common Row Distance related Properties

        /// <summary>
        /// RebuildGrid turns this on whenever the area's row properties ask for a common distance,
        /// but never turns it off; only the setter, CopyGridTo or deserialization can clear it.
        /// </summary>
        protected bool useCommonRowDistance = false;
        internal bool UseCommonRowDistance
        {
            get { return this.useCommonRowDistance; }
            set { this.useCommonRowDistance = value; }
        }

        /// <summary>
        /// The single gap used for every row while useCommonRowDistance is set; RebuildGrid takes
        /// it from DistanceToNext of the area's row properties.
        /// </summary>
        protected double theCommonRowDistance = 0;
        internal double TheCommonRowDistance
        {
            get { return this.theCommonRowDistance; }
            set { this.theCommonRowDistance = value; }
        }

        #endregion

        /// <summary>
        /// Supplies the plant properties, row properties and row elements that RebuildGrid reads.
        /// The constructors, RebuildForArea and CopyGridTo set it, and it is not serialized.
        /// </summary>
        protected BaseSolarArea parentArea = null;

        /// <summary>
        /// Start Y of each row relative to offsetY, with len1 + 1 entries. Entry i is the sum of
        /// sizeY plus rowDistances[j] over all rows j below i. It is reset to null at the start of
        /// every RebuildGrid.
        /// </summary>
        protected double[] rowPositionsY = null;

        #region Properties

   

        /// <summary>
        /// Field width after RebuildGrid; when DefaultDirY is set it holds the field's Y size,
        /// because X and Y are swapped there.
        /// </summary>
        internal double SizeX
        {
            get { return sizeX; }
        }

        internal double SizeY
        {
            get { return sizeY; }
        }

        /// <summary>
        /// Always returns a new, empty list; this grid keeps its axis lines per row in GridRows.
        /// </summary>
        internal override Line3List ProfileAxes
        {
            get { return new Line3List(); }
        }

        #endregion // Properties

        #region Methods

        #region Constructor
        public GridFlex(BaseSolarArea parentArea)
            : base(parentArea.Props)
        {
            this.parentArea = parentArea;
        }

        /// <summary>
        /// RebuildGrid later overwrites this size with the plant properties' field size, unless
        /// that size is below 1e-06.
        /// </summary>
        public GridFlex(BaseSolarArea parentArea, Vector2 fieldSize)
            : base(parentArea.Props)
        {
            this.parentArea = parentArea;
            this.SetFieldSize(fieldSize.x, fieldSize.y);
        }

        /// <summary>
        /// Only the base copy runs here; the GridFlex fields are passed on through CopyValuesFrom
        /// and CopyGridTo.
        /// </summary>
        public GridFlex(GridFlex srcGrid)
            : base(srcGrid)
        {
        }

        #endregion

        #region Serialisierung

        /// <summary>
		/// Initialisiert eine Instanz aus serialisierten Daten.
		/// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">Der Kontext der Serialisierung.</param>
        protected GridFlex(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
            // All three reads share one try block. If gridRows is missing, the two common-distance
            // values are not read either and keep their defaults (false and 0); the exception is
            // swallowed.
            try
            {
                this.gridRows = (GridRow[])info.GetValue("gridRows", typeof(GridRow[]));

                this.useCommonRowDistance = (bool)info.GetValue("useCommonRowDistance", typeof(bool));
                this.theCommonRowDistance = (double)info.GetValue("theCommonRowDistance", typeof(double));
            }
            catch { };
		}

		#endregion


        /// <summary>
        /// Gibt eine neue Instanz dieser Klasse zurück. 
        /// Die Werte werden vom spez. Objekt übernommen.
        /// </summary>
        /// <returns>Die Instanz.</returns>
        public override Object Clone()
        {
            return new GridFlex(this);
        }

        /// <summary>
        /// Überträgt die Eigenschaftswerte in das spez. Zielobjekt.
        /// </summary>
        /// <param name="destination">Das Zielobjekt der Eigenschaften.</param>
        /// <remarks>Es werden alle für ein Clone-Objekt notwendigen 
        /// Informationen übertragen.</remarks>
        public override void CopyValuesTo(Grid destination)
        {
            // The base copy runs before the null check. For another grid, the call goes on to
            // destination.CopyValuesFrom(this), which for a GridFlex destination ends in this
            // grid's CopyGridTo with dataOnly false.
            base.CopyValuesTo(destination);
            //Vorbedingungen ab überprüfen
            if (null == destination)
                throw new BaseArgumentNullException("destination");
            //Objekt ist gleich Zielobjekt
            if (destination == this)
                return;
            //Werte übertragen:
            destination.CopyValuesFrom(this);
        }


        /// <summary>
        /// Überträgt die Eigenschaftswerte aus dem spez. Quellobjekt.
        /// </summary>
        /// <param name="source">Das Quellobjekt der Eigenschaften.</param>
        public override void CopyValuesFrom(Grid source)
        {
            // CopyGridTo is virtual, so the source's own override decides what is written into
            // this grid.
            base.CopyValuesFrom(source);
            //Vorbedingungen ab überprüfen
            if (null == source)
                throw new BaseArgumentNullException("source");
            //Objekt ist gleich Zielobjekt
            if (source == this)
                return;
            // Werte des Original-Objek- tes:
            source.CopyGridTo(this, false);
        }

		/// <summary>
		/// Füllt einen SerializationInfo Eintrag mit den Daten der 
        /// serialisierbaren Objektdaten.
		/// </summary>
		/// <param name="info">SerializationInfo Objekt.</param>
		/// <param name="context">Der Kontext der Serialisierung.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // rowDistances, rowPositionsY and parentArea are not written, so a loaded grid needs
            // RebuildForArea or another rebuild before the row-based coordinates apply.
            base.GetObjectData(info, context);

            info.AddValue("gridRows", this.gridRows);

            info.AddValue("useCommonRowDistance", this.useCommonRowDistance);
            info.AddValue("theCommonRowDistance", this.theCommonRowDistance);
        }

        #region Grid related methods

        /// <summary>
        /// Anzahl der Felder
        /// </summary>
        public override Int32 StandsCnt
        {
            get
            {
                // Example: rows holding 3 and 5 stands plus one null row give 8. A result of -1
                // means no row array exists; 0 means rows exist but none of them has stands.
                if (GridRows != null)
                {
                    return (from a in GridRows
                            where a != null && a.StandCoords != null
                            select a.StandCoords.Length).Sum();
                }

                return -1;
            }
        }

        public override DoubleList GetProfileAxisLengths(eProfileMountingType type)
        {
            if(GridRows == null)
                return null;

            // Any exception, such as a null entry in GridRows, turns the result into null rather
            // than a partial list.
            try
            {
                DoubleList lengths = new DoubleList();

                foreach (GridRow row in GridRows)
                {
                    if (row.AxisCoords != null )
                    {
                        foreach (Line3 line in row.AxisCoords)
                        {
                            // Each axis length is added twice, so a row with axes of 4.0 and 2.5
                            // yields 4.0, 4.0, 2.5, 2.5; the mounting type is not used here.
                            lengths.Add(line.Length);
                            lengths.Add(line.Length);
                        }
                    }
                }

                return lengths;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Stores the size without swapping; RebuildGrid swaps it into sizeX and sizeY according to
        /// DefaultDirY.
        /// </summary>
        internal void SetFieldSize(double xx, double yy)
        {
            this.fieldSizeX = xx;
            this.fieldSizeY = yy;
        }

        internal override void RebuildForArea(object owner)
        {
            // If owner is not a BaseSolarArea, parentArea becomes null and the field-size update
            // is skipped, but Rebuild still runs.
            this.parentArea = owner as BaseSolarArea;

            if (null != parentArea)
            {
                ISolarAreaPlantProperties isolarAreaPlantProperties = parentArea.IPlantProperties;
                if (isolarAreaPlantProperties != null)
                {
                    Vector2 fieldSize = isolarAreaPlantProperties.FieldSize;
                    this.SetFieldSize(fieldSize.x, fieldSize.y);
                }
            }
            Rebuild();
        }

        /// <summary>
        /// This grid's spacing and row data are written into destination. The spacing array is
        /// cloned; the other arrays are passed by reference.
        /// </summary>
        internal override void CopyGridTo(Grid destination, bool dataOnly)
        {
            // Precondition: destination must be a GridFlex. Otherwise each cast below yields null,
            // and the first assignment throws NullReferenceException after the base copy has
            // already run.
            base.CopyGridTo(destination, dataOnly);

            (destination as GridFlex).useCommonRowDistance = this.useCommonRowDistance;
            (destination as GridFlex).theCommonRowDistance = this.theCommonRowDistance;

            (destination as GridFlex).rowDistances = this.rowDistances == null ? null : (double[])this.rowDistances.Clone();
            (destination as GridFlex).gridRows = this.gridRows;
            (destination as GridFlex).rowPositionsY = this.rowPositionsY;
            (destination as GridFlex).parentArea = this.parentArea;
        }

        /// <summary>
        /// Berechnen der Raster.
        /// </summary>
        protected override void RebuildGrid()
        {
            // Cleared first so that every exit below, including the early return for a tiny field
            // size, leaves no old row positions behind.
            this.rowPositionsY = null;

            if (null == this.contour)
                throw new BaseInvalidOperationException("Rebuild local contour before creating the grid!");

            // The common distance is copied only when the row properties ask for it; otherwise the
            // flag and value from earlier calls stay as they were.
            if (this.parentArea.RowProperties != null && this.parentArea.RowProperties.UseCommonRowDistance)
            {
                this.useCommonRowDistance = true;
                this.theCommonRowDistance = this.parentArea.RowProperties.DistanceToNext;
            }

            // Geräfte-Typ
            ISolarAreaPlantProperties props = this.parentArea.IPlantProperties;

            // When either field dimension is below 1e-06, this returns without touching fields,
            // nodes or rowDistances, which also avoids dividing by a zero size further down.
            if (props.FieldSize.x < 1e-06 || props.FieldSize.y < 1e-06)
            {
                return;
            }

            //Feldgröße übertragen
            this.SetFieldSize(props.FieldSize.x, props.FieldSize.y);

            //Raster-Versatz zum Gruppen-Nullpunkt übertragen
            this.offsetX = parent.DefaultDirY ? this.gridOffsetY : this.gridOffsetX;
            // When DefaultDirY is set, X and Y of the offsets and sizes are swapped, so all later
            // counting along Y uses the field's X dimension.
            this.offsetY = parent.DefaultDirY ? this.gridOffsetX : this.gridOffsetY;

            this.sizeX = parent.DefaultDirY ? this.fieldSizeY : this.fieldSizeX;
            this.sizeY = parent.DefaultDirY ? this.fieldSizeX : this.fieldSizeY;
            BBox2 bbox = contour.GetBBox();
            bbox.min.x = 0;
            bbox.min.y = 0;
            //Anzahl der Zeilen und Spalten aus der BoundingBox und der Zellengrösse errechnen
            int cntX = Util.RoundToInt((bbox.Width - this.offsetX) / (this.sizeX));
            // Example: Height 10.2, offsetY 0.2 and sizeY 2 give 10 / 2 = 5 rows before the row
            // elements are considered.
            int cntY = Util.RoundToInt((bbox.Height - this.offsetY) / (this.sizeY));

            //umwandeln in BaseObjektList
            BaseObjectCollList solarModulRows = new BaseObjectCollList();
            // Only SolarModulRowElement children count, in the order the area lists them. During
            // counting below, this order, not RowIndex, decides which gap applies to which row.
            foreach (IAECElement elem in this.parentArea.Children)
            {
                SolarModulRowElement solarModulRow = elem as SolarModulRowElement;
                if (solarModulRow != null)
                {
                    solarModulRows.Add(solarModulRow);
                }
            }

            //Rundung gemäss dem DistanceToNext berücksichtigen

            if (solarModulRows.Count > 0)
            {
                // When row elements exist they replace the plain count: posY walks along Y, adding
                // each row's height and then its gap, and counts rows until max is passed.
                cntY = 0;
                double posY = 0;
                double max = bbox.Height - offsetY;
                if (!this.useCommonRowDistance)
                {
                    foreach (SolarModulRowElement o in solarModulRows)
                    {
                        posY += this.sizeY;
                        if (posY > max)
                            break;
                        posY += o.RowProps.DistanceToNext;
                        cntY++;
                    }

                    // Rows beyond the listed elements are added with no gap, and the last step may
                    // pass max. Example: max 10, sizeY 2 and two rows with gap 1 give posY 2, 3,
                    // 5, 6, then 8, 10, so cntY is 4.
                    while (posY < max)
                    {
                        posY += this.sizeY;
                        cntY++;
                    }
                }
                else
                {
                    foreach (SolarModulRowElement o in solarModulRows)
                    {
                        posY += this.sizeY;
                        if (posY > max)
                            break;
                        // Each row element that fits gets its DistanceToNext overwritten with the
                        // common value; elements after the break keep their own value.
                        o.RowProps.DistanceToNext = theCommonRowDistance;
                        posY += o.RowProps.DistanceToNext;
                        cntY++;
                    }

                    // Unlike the individual branch, the extra rows here also get the common gap.
                    while (posY < max)
                    {
                        posY += this.sizeY;
                        posY += theCommonRowDistance;
                        cntY++;
                    }
                }
            }

            if (cntX > 0 && cntY > 0)
            {
                //Raster neu erzeugen:
                int len0 = GetMaxLen(cntX);
                int len1 = GetMaxLen(cntY);
                // fields is reused and cleared with ResetFields when both dimensions still match;
                // otherwise it is replaced by a new array.
                if (this.fields == null ||
                    this.fields.GetLength(0) != len0 ||
                    this.fields.GetLength(1) != len1)
                {
                    this.fields = new GridField[len0, len1];
                }
                else
                {
                    ResetFields();
                }

                // Nodes are one larger than fields in each direction. They are reallocated only
                // when their size changes and are never cleared here.
                if (this.nodes == null ||
                    this.nodes.GetLength(0) != len0 + 1 ||
                    this.nodes.GetLength(1) != len1 + 1)
                {
                    this.nodes = new GridNode[len0 + 1, len1 + 1];
                }

                //RowDistannzen zurücksetzten!
                if (rowDistances == null ||
                    rowDistances.Length != len1 + 1)
                {
                    rowDistances = new double[len1 + 1];
                }

                if (!this.useCommonRowDistance)
                {
                    //Rowdistances auf 0 setzten
                    for (int i = 0; i <= len1; i++)
                    {
                        rowDistances[i] = 0;
                    }

                    //Rowdistances von Rows Übertragen
                    if (solarModulRows.Count > 0)
                    {
                        foreach (SolarModulRowElement o in solarModulRows)
                        {
                            SolarModulRowProperties solarModulRowProps = o.RowProps;
                            // Only rows with RowIndex in 0..len1-1 get their gap, so the default
                            // -1 is skipped. When two rows share an index, the later one in child
                            // order wins. The last entry, at len1, stays 0.
                            if (solarModulRowProps.RowIndex >= 0 && solarModulRowProps.RowIndex < len1)
                                rowDistances[solarModulRowProps.RowIndex] = solarModulRowProps.DistanceToNext;
                        }
                    }

                    //RowCordinatenListe erstellen
                    double y = 0;
                    rowPositionsY = new double[len1 + 1];
                    // Example: sizeY 2 with gaps 1, 0 and 0.5 gives row starts 0, 3, 5 and 7.5.
                    for (int irow = 0; irow <= len1; irow++)
                    {
                        this.rowPositionsY[irow] = y;
                        y = y + this.sizeY + rowDistances[irow];
                    }
                }
                else //userCommonRowDistance == true
                {
                    for (int i = 0; i <= len1; i++)
                    {
                        rowDistances[i] = theCommonRowDistance;
                    }

                    double y = 0;
                    rowPositionsY = new double[len1 + 1];
                    // Rows are spaced evenly here: start i is i × (sizeY + common gap), for
                    // example 0, 2.5, 5 for sizeY 2 and gap 0.5.
                    for (int irow = 0; irow <= len1; irow++)
                    {
                        this.rowPositionsY[irow] = y;
                        y = y + this.sizeY + rowDistances[irow];
                    }
                }

                //Alle Felder resetten
                for (int xx = 0; xx < len0; xx++)
                {
                    for (int yy = 0; yy < len1; yy++)
                    {
                        fields[xx, yy].ModuleIndex = -1;
                        fields[xx, yy].SystemIndex = new SystemIndex(-1, -1);
                        // Every field loses its module and system assignment. A field is marked
                        // ignored only when it lies beyond both cntX and cntY; fields past only
                        // one of the counts are not changed here.
                        if (xx >= cntX && yy >= cntY)
                        {
                            fields[xx, yy].IgnoreField = true;
                        }

                    }
                }


            }
            else
            {
                // With no column or no row, fields and nodes are dropped. rowDistances keeps its
                // previous array while rowPositionsY stays null.
                this.fields = null;
                this.nodes = null;
            }






        }


        /// <summary>
        /// Gibt den Y-Koordinaten der Raster-Knoten als Vector2 zurück
        /// </summary>
        /// <param name="index0">Der X-Index des Knotens.</param>
        /// <param name="index1">Der Y-Index des Knotens.</param>
        /// <returns>Der Koordinaten-Vektor.</returns>
        public override Vector2 GetGridNodePoint(Int32 index0, Int32 index1)
        {
            // Every exception is caught and turned into null, so callers must expect a null point,
            // for example when index1 is more than one past the last row start.
            try
            {
                if (rowDistances == null)
                    return base.GetGridNodePoint(index0, index1);

                // Negative indices give the origin (0, 0) itself, not the grid offset.
                if (index0 < 0 ||
                    index1 < 0)
                {
                    return new Vector2(0.0, 0.0);
                }

                // Columns are spaced evenly by sizeX, rows by rowPositionsY. An index1 equal to
                // the array length gives the top of the last row, its start plus sizeY. Example:
                // offset (0.5, 0.2), sizeX 2 and rowPositionsY[2] = 5 put node (3, 2) at (6.5,
                // 5.2).
                if (index1 < rowPositionsY.Length)
                    return new Vector2(this.offsetX + index0 * this.sizeX,
                                       this.offsetY + rowPositionsY[index1]);
                else
                    return new Vector2(this.offsetX + index0 * this.sizeX,
                                          this.offsetY + rowPositionsY[index1 - 1] + this.sizeY);
            }
            catch
            {
                return null;
            }
        }

        public override Vector2 GetGridFieldPoint(int index0, int index1)
        {
            // Returns the centre of the field: the node corner plus half a field in each
            // direction.
            if (rowDistances == null)
                return base.GetGridFieldPoint(index0, index1);

            int cnt0 = fields.GetLength(0);
            // This check accepts indices from 0 up to and including the field count, and fields
            // must be non-null at this point.
            if (index0 < 0 || index0 > cnt0)
                throw new BaseArgumentOutOfRangeException("node", "Invalid grid index.");

            int cnt1 = fields.GetLength(1);
            if (index1 < 0 || index1 > cnt1)
                throw new BaseArgumentOutOfRangeException("node", "Invalid grid index.");


            if (index1 < rowPositionsY.Length)
                return new Vector2(this.offsetX + index0 * this.sizeX + 0.5f * this.sizeX,
                                    this.offsetY + rowPositionsY[index1] + 0.5f * this.sizeY);

            return new Vector2(this.offsetX + index0 * this.sizeX + 0.5f * this.sizeX,
                              this.offsetY + rowPositionsY[index1 - 1] + 1.5f * this.sizeY);
        }


        public override Poly2 GetGridFieldPoly(int index0, int index1)
        {
            int cnt0 = fields.GetLength(0);
            if (index0 < 0 || index0 > cnt0)
                throw new BaseArgumentOutOfRangeException("node", "Invalid grid index.");

            int cnt1 = fields.GetLength(1);
            if (index1 < 0 || index1 > cnt1)
                throw new BaseArgumentOutOfRangeException("node", "Invalid grid index.");

            // The top edge is the bottom plus sizeY, not the next row's node, so the gap after the
            // row is not part of the field. Example: sizeY 2 and node y 3 give y from 3 to 5, even
            // if the next row starts at 6.
            Poly2 p = new Poly2(4, true);
            Vector2 p0 = this.GetGridNodePoint(index0, index1);
            Vector2 p1 = this.GetGridNodePoint(index0 + 1, index1);

            p.AddPoint(p0);
            p.AddPoint(p1);
            p.AddPoint(new Vector2(p1.x, p1.y + this.sizeY));
            p.AddPoint(new Vector2(p0.x, p0.y + this.sizeY));

            return p;
        }

        public BBox2 GetGridRowBounds(int index1)
        {
            int cnt0 = fields.GetLength(0);
            int cnt1 = fields.GetLength(1);

            if (index1 < 0 || index1 > cnt1)
                throw new BaseArgumentOutOfRangeException("node", "Invalid grid index.");

            Vector2 p0 = this.GetGridNodePoint(0, index1);
            // The right corner is taken at column cnt0 + 1, so x = offsetX + (cnt0 + 1) × sizeX;
            // GetGridNodePoint computes X arithmetically and does not check this index. Raising
            // p1.y by sizeY gives the row's top without its gap.
            Vector2 p1 = this.GetGridNodePoint(cnt0 + 1, index1);
            p1.y += this.sizeY;

            return new BBox2(p0, p1);
        }


        internal override double[] GetRowDistances()
        {
            // Hands out the internal array, not a copy, so a caller's changes alter this grid's
            // spacing; before the first rebuild the result is null.
            return rowDistances;
        }

        internal virtual Dictionary<string, double> GetRowDistanceList()
        {
            // Always returns a new, empty dictionary here; derived grids can override it.
            return new Dictionary<string, double>();
        }


        #endregion // Grid related methods



        #endregion // Methods

    }
}
