/*
 * Grid for flat roofs with opposed mounting that, after the base grid computation, derives rail
 * axis lines and stand positions for every row from the fields marked to hold a module. Compute
 * prepares one GridRow per row distance and then calls CalculateAxisCoordinates for each row. That
 * method turns each run of adjacent module fields into one rail and places stands either at every
 * field edge or at a fixed spacing along the rail. Names, file names and mounting values come from
 * the parent area's GenericFlatOpposedProperties; without them names fall back to "NoName" and
 * Compute adds no rails. Module counts come from the grid's result flags, with -1 on any error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using Brivelin.CyCore.Xml;
using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;

using fri = Brivelin.PlugIns.SolarPlants.Flat.Internals.GridFieldResultFlags;
using nri = Brivelin.PlugIns.SolarPlants.Flat.Internals.GridNodeResultFlags;
using Brivelin.CyAEC.HouseData;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed
{
    /// <summary>
    /// Flachdach: Gegenüber montierte Vertikalschienen
    /// </summary>
    [Serializable]
    public class GenericFlatOpposedRoof : GridFlex
    {
        internal const double AngleMountingBarMaxOptimum = 0.9;
        internal const double AngleMountingBarMaxOptimumExtended = 1.1;

        // -----------------------------------------------------------------------------------------
        // Konstruktoren
        // -----------------------------------------------------------------------------------------
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="parentArea"></param>
        public GenericFlatOpposedRoof(BaseSolarArea parentArea) : base(parentArea)
        {
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="parentArea"></param>
        /// <param name="fieldSize"></param>
        public GenericFlatOpposedRoof(BaseSolarArea parentArea, Brivelin.CyMath.Vector2 fieldSize) : base(parentArea, fieldSize)
        {
        }

        /// <summary>
        /// Kopierkonstruktor
        /// </summary>
        /// <param name="srcGrid"></param>
        public GenericFlatOpposedRoof(GenericFlatOpposedRoof srcGrid) : base(srcGrid)
        {
        }

        /// <summary>
        /// Deserialisationskonstruktor
        /// </summary>
        protected GenericFlatOpposedRoof(SerializationInfo info, StreamingContext ctxt) :
            base(info, ctxt)
        {
            /* no further data used */
        }

        #region IClone Member
        /// <summary>
        /// Erzeugt Kopie von sich.
        /// </summary>
        /// <returns>Objektkopie</returns>
        public override object Clone()
        {
            return new GenericFlatOpposedRoof(this);
        }
        #endregion

        #region IDeepCopyable Member
        /// <summary>
        /// Methode zum Kopieren der Daten.
        /// </summary>
        /// <param name="destination">Objekt, dem die Daten zugewiesen werden sollen.</param>
        public override void CopyValuesTo(Grid destination)
        {
            // The base copy runs before the null and self checks. The destination's CopyValuesFrom
            // then pulls the data through the internal CopyValuesTo(Grid, bool) overload with
            // noChildCopy false.
            base.CopyValuesTo(destination);

            if (destination == null) {
                throw new BaseArgumentNullException("destination");
            }
            if (destination == this) {
                return;
            }
            destination.CopyValuesFrom(this);
        }
        /// <summary>
        /// Methode zum Kopieren der Daten.
        /// </summary>
        /// <param name="source">Objekt, wovon die Daten zkopiert werden sollen.</param>
        public override void CopyValuesFrom(Grid source)
        {
            // Pulls the data by asking source for CopyValuesTo(this, false), the internal overload
            // that only forwards to the base class.
            base.CopyValuesFrom(source);

            if (source == null) {
                throw new BaseArgumentNullException("source");
            }
            if (source == this) {
                return;
            }
            source.CopyValuesTo(this, false);
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Wird aufgerufen nachdem das Objekt fertig deserialisiert wurde
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
        }
        #endregion
        // -----------------------------------------------------------------------------------------
        // Eigenschaften
        // -----------------------------------------------------------------------------------------
        /// <summary>
        /// Bezeichnung des Solaplant-Typs
        /// </summary>
        public override string PlantTypeName {
            get {
                // Without GenericFlatOpposedProperties on the parent area the type name is
                // reported as "NoName".
                var props = parentArea.IPlantProperties as GenericFlatOpposedProperties;
                if (props != null) {
                    return props.TypeName;
                }
                return "NoName";
            }
        }

        /// <summary>
        /// Bezeichnung der Moduldatei
        /// </summary>
        public override string ModuleFile {
            get {
                var props = parentArea.IPlantProperties as GenericFlatOpposedProperties;
                return props != null ? props.ModuleFile : "NoName";
            }
        }

        public override int ModuleCntCommon {
            get {
                // Counts the fields with the PlaceModule result flag; any exception during
                // counting is reported as -1 instead of being thrown.
                try {
                    return GetNumberOfResultingItems(fri.PlaceModule, nri.None);
                } catch {
                    return -1;
                }
            }
        }

        public override int ModuleCntAssigned {
            get {
                // Like ModuleCntCommon, but counts only fields that are both placed and assigned.
                try {
                    return GetNumberOfResultingItems(fri.PlaceModule | fri.Assigned, nri.None);
                } catch {
                    return -1;
                }
            }
        }

        /// <summary>
        /// This mounting type reports zero trays, and TraysEndCnt likewise reports zero.
        /// </summary>
        public override int TraysCnt {
            get { return 0; }
        }

        public override int TraysEndCnt {
            get { return 0; }
        }

        /// <summary>
        /// Bezeichnung der Ständerdatei
        /// </summary>
        public override string StandFile {
            get {
                var props = parentArea.IPlantProperties as GenericFlatOpposedProperties;
                return props != null ? props.StandFile : "NoName";
            }
        }

        /// <summary>
        /// Bezeichnung der Profildatei
        /// </summary>
        /// <param name="type"></param>
        public override string GetProfileFile(eProfileMountingType type)
        {
            var props = parentArea.IPlantProperties as GenericFlatOpposedProperties;
            // Falls back to the base class profile file when the parent area has no
            // GenericFlatOpposedProperties.
            return props != null ? props.GetProfileFile(type) : base.GetProfileFile(type);
        }

        internal override void CopyValuesTo(Grid destination, bool noChildCopy) { base.CopyValuesTo(destination, noChildCopy); }

        // ---------------------------------------------------------------------------
        // Methoden
        // ---------------------------------------------------------------------------
        /// <summary>
        /// Berechnung der Modulmatrix der Schienen
        /// </summary>
        public override void Compute()
        {
            base.Compute();

            // Dimension 0 of fields is the column count and dimension 1 the row count; an empty
            // grid needs no rails.
            int countX = this.fields.GetLength(0);
            int countY = this.fields.GetLength(1);
            if (countX == 0 || countY == 0) {
                return;
            }

            BaseSolarArea solarArea = this.parentArea;
            if (solarArea == null) {
                return;
            }
            if (solarArea.Props == null) {
                return;
            }
            // Rails and stands depend on the opposed-mounting properties; without them the grid
            // keeps only what base.Compute produced.
            var props = solarArea.IPlantProperties as GenericFlatOpposedProperties;
            if (props == null) {
                return;
            }

            // GridRow objects are recreated only when the row count has changed; otherwise the
            // existing ones are reused, and their coordinates are reset row by row below.
            if (this.gridRows == null || this.gridRows.Length != rowDistances.Length) {
                this.gridRows = new GridRow[rowDistances.Length];
                for (int row = 0; row < rowDistances.Length; ++row) {
                    this.gridRows[row] = new GridRow();
                }
            }

            for (int row = 0; row < countY; ++row) {
                CalculateAxisCoordinates(countX, row, props);
            }

        }

        /// <summary>
        /// Fills AxisCoords with one line for each run of adjacent module fields in the row and
        /// StandCoords with the stand positions. A row with no modules is left with both set to
        /// null.
        /// </summary>
        private void CalculateAxisCoordinates(int cntX, int row, GenericFlatOpposedProperties props)
        {

            GridRow gridRow = gridRows[row];
            // Reset first, so a row that has lost all its modules ends with no rails or stands.
            gridRow.AxisCoords = null;
            gridRow.StandCoords = null;

            // Prüfen, ob Reihe Module enthält
            bool testModuleInRow = false;
            for (int col = 0; col < cntX && !testModuleInRow; col++) {
                if (fields[col, row].PlaceModule) {
                    testModuleInRow = true;
                }
            }
            if (!testModuleInRow) {
                return;
            }

            // Achsenkoordinaten für einzelne Schienen
            Line3List axis = new Line3List();
            Vector2List stands = new Vector2List();

            bool lengthStart = false;
            double length = 0;

            // Anzahl Schienenstücke
            int standCnt = 1;

            // With one piece per field, the rail step equals the full field width.
            double len = props.FieldSize.x / standCnt;
            // Each rail is lengthened by this amount at both ends.
            double zz = 0.004;

            for (int col = 0; col < cntX; col++) {
                if (fields[col, row].PlaceModule) {

                    Vector2 p = GetGridFieldPoint(col, row);
                    // Shifts the field point by half a field width, e.g. a point at x 1.5 with
                    // width 1.0 moves to 1.0, the field's left edge.
                    p.x -= props.FieldSize.x * 0.5;

                    // Anfang Länge setzen
                    if (!lengthStart) {
                        // A run starts at column 0 or after a column without a module; its left
                        // edge is remembered in length.
                        int c = col - 1;
                        if (c >= 0) {
                            if (!fields[c, row].PlaceModule) {
                                length = p.x;
                                lengthStart = true;
                            }
                        } else {
                            lengthStart = true;
                            length = p.x;
                        }
                    }

                    // Test ob Feld letztes ist
                    bool test = false;
                    // The field ends a run when it is the last column or when the next column has
                    // no module.
                    int nxt = col + 1;
                    if (nxt < cntX) {
                        test = !fields[nxt, row].PlaceModule;
                    } else {
                        test = true;
                    }

                    // Optional Endständer zu Beginn setzen
                    if (props.StandOnTheEnds) {
                        stands.Add(new Vector2(p.x, p.y));
                    }

                    // p.x is now the right edge of this field.
                    p.x += len;

                    if (test) {

                        // Optional Endständer setzen
                        if (props.StandOnTheEnds) {
                            stands.Add(new Vector2(p.x, p.y));
                        }

                        // The rail lies half a stand depth below the field point in y and runs
                        // from the run's left edge to its right edge, plus zz at each end. For
                        // example, width 1.0 and modules in columns 0 to 2 starting at edge 0 give
                        // a rail from -0.004 to 3.004.
                        double y = p.y - props.StandLengthY * 0.5;

                        axis.Add(new Line3(
                           new Vector3(length - zz, y, 0.0),
                           new Vector3(p.x + zz, y, 0.0))
                           );

                        // Clearing the flag lets the next module field after a gap open a new run.
                        lengthStart = false;
                    }
                }
            }

            // Falls die Endständer nicht an der Schiene angebracht werden,
            if (!props.StandOnTheEnds) {
                foreach (var l in axis) {

                    // Stands are spread over the run length without the zz extensions; runs
                    // shorter than 0.001 get no stands.
                    double len2 = l.Length - 2.0 * zz;
                    if (len2 < 1e-3) {
                        continue;
                    }

                    // rm is the number of whole stand spacings that fit, and rdm is the length
                    // left over.
                    int rm = (int)(len2 / props.StandDistance);
                    double x = props.StandDistance * rm;

                    double rdm = len2 - x;

                    // The stand y returns to the field point row, undoing the half-depth offset of
                    // the rail.
                    double p1y = l.p1.y + props.StandLengthY * 0.5;

                    standCnt = rm;
                    double sp2 = l.p1.x + zz;
                    // A remainder up to 0.6 is split evenly between both ends with rm + 1 stands,
                    // e.g. length 3.0 and spacing 1.2 give stands at 0.3, 1.5 and 2.7 from the run
                    // start. A larger remainder adds one extra stand at the run end, e.g. length
                    // 3.3 gives stands at 0, 1.2, 2.4 and 3.3.
                    if (rdm <= 0.6) {
                        sp2 += rdm / 2;
                    } else {
                        standCnt++;
                    }
                    for (int i = 0; i <= standCnt; ++i) {
                        // Only the extra stand from the large-remainder case reaches i > rm and is
                        // placed at the run end.
                        if (i > rm) {
                            sp2 = l.p1.x + zz + len2;
                        }
                        stands.Add(new Vector2(sp2, p1y));
                        sp2 += props.StandDistance;
                    }
                }
            }
            // The lists are copied to arrays only when they are non-empty, so a row without
            // results keeps null rather than an empty array.
            if (axis.Count > 0) {
                gridRow.AxisCoords = new Line3[axis.Count];
                for (int i = 0; i < axis.Count; ++i) {
                    gridRow.AxisCoords[i] = axis[i];
                }
            }
            if (stands.Count > 0) {
                gridRow.StandCoords = new Vector2[stands.Count];
                for (int i = 0; i < stands.Count; ++i) {
                    gridRow.StandCoords[i] = stands[i];
                }
            }
        }
    }
}
