/*
 * Adds 2D text labels for the module fields of one solar row and takes the layout from the flex
 * grid of the parent solar area. It first walks a chain of objects: row properties, parent area,
 * area properties, a GridFlex grid and a Form view. If any of them is missing it inserts nothing
 * and reports no error. For each column of this element's row that holds a module, it builds a
 * display text and measures it with a Graphics object from the form. It then moves the field point
 * into world coordinates and inserts the text into the 2D view as a selectable object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Xml;
using Brivelin.CyGUI.Tools;
using Brivelin.CyGUI.Model;
using Brivelin.CyUtil.Serialization;

using Brivelin.CyMath.Collections;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC;
using Brivelin.CyAEC.HouseData;
using Brivelin.CyAEC.HouseData.Dachflaechenkomponenten;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.DataChanging;

using Brivelin.PlugIns.SolarPlants.Flat.Internals;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;

namespace Brivelin.PlugIns.SolarPlants.Flat.FlatBase
{
    /// <summary>
    /// Elementklasse von Modulschienen in einer Zeile 
    /// </summary>
    [Serializable]
    public class FlatRoofElementBase : SolarModulRowElement
    {
        #region Construction & Destruction
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="doc">Dokument</param>
        /// <param name="props">Eigenschaftsobjekt</param>
        public FlatRoofElementBase(Brivelin.CyCore.Document doc, SolarModulRowProperties props) : base(doc, props)
        {
        }

        /// <summary>
        /// Kopierkonstruktor
        /// </summary>
        /// <param name="source">Quelle der Kopie</param>
        public FlatRoofElementBase(SolarModulRowElement source) : base(source)
        {
        }

        /// <summary>
        /// Deserialisationskonstruktor
        /// </summary>
        /// <param name="info">Info-Objekt</param>
        /// <param name="context">Kontext</param>
        public FlatRoofElementBase(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

        #region V2D Stuff
        /// <summary>
        /// Fügt an diesem Element die 2d-Reppräsentationsbeschriftungen ein
        /// </summary>
        /// <param name="viewMan2D"></param>
        [SuppressMessage("Microsoft.Portability", "CA1902:AvoidIncompatibleStringComparisonMethodOverloads", Justification="<Pending>")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Literale dürfen nicht als lokalisierte Parameter übergeben werden", MessageId = "Brivelin.CyCore.V2D.Document.InsertText(Brivelin.CyCore.BaseObject,Brivelin.CyMath.Vector3,System.String,System.Drawing.Font,System.Double,System.Double,Brivelin.CyMath.Geo2D.TextData3,Brivelin.CyCore.V2D.V2DObjectBehaviorFlags,System.Int32)")]
        [SuppressMessage("Microsoft.Globalization", "CA1309:CompareOrdinal bevorzugen", MessageId = "System.String.IndexOf(System.String)")]
        protected override void Insert2DRepLabels(ViewMan2D viewMan2D) {
            SolarModulRowProperties rowProps = RowProps;
            if (rowProps == null) {
                return;
            }
            BaseSolarArea parentArea = this.ParentAreaElement;
            if (parentArea == null) {
                return;
            }
            SolarAreaProperties solarAreaProps = parentArea.Props;
            if (solarAreaProps == null) {
                return;
            }
            GridFlex grid = solarAreaProps.Grid as GridFlex;
            if (grid == null) {
                return;
            }
            // The Form is needed only to create a Graphics object for measuring text; a view that
            // is not a Form gets no labels.
            Form form = (viewMan2D.View) as Form;
            if (form == null) {
                return;
            }
            System.Drawing.Graphics g = form.CreateGraphics(); 
            // The Graphics object is disposed in finally, so it is released even when measuring or
            // inserting a label throws.
            try {

                Int32 positionNumber;
                int xCnt = grid.FieldCountX;
                int yCnt = grid.FieldCountY;
                // A grid with no fields in either direction yields no labels.
                if (xCnt > 0 && yCnt > 0) {

                    for (int col = 0; col < xCnt; col++) {
                        // The row is fixed by this element's RowIndex; only the column changes in
                        // the loop.
                        int row = rowProps.RowIndex;

                        if (grid.Fields[col, row].PlaceModule) {
                            positionNumber = grid.Fields[col, row].PositionNumber;

                            // Assignable fields show the next number, e.g. a stored position 4 is
                            // displayed as 5.
                            if (grid.Fields[col, row].IsAssignable) {
                                positionNumber++;
                            }

                            // The display direction passed on is the inverse of SwapEastWest,
                            // together with the element's set and system index offsets.
                            string text = grid.Fields[col, row].GetDisplayText(positionNumber, !grid.SwapEastWest, this.displaySystemSetIndexOffset, this.displaySystemIndexOffset);

                            double textWidth = 0;
                            double textHeight = 0;
                            // A label is inserted only when the text box could be measured;
                            // otherwise this field is skipped without text.
                            if (SolarPlants.TryTextBoxDinLegacy(g, solarAreaProps.Font, solarAreaProps.TextData, text, ref textWidth, ref textHeight)) {
                                Vector3 pos = new Vector3(solarAreaProps.Grid.GetGridFieldPoint(col, row));
                                // The grid field point is in grid local coordinates and is moved
                                // into world coordinates with the grid's local-to-world
                                // transformation.
                                pos.Transform(solarAreaProps.Grid.LocalToWorldTransformation);

                                viewMan2D.InsertText(
                                    this, pos, text,
                                    solarAreaProps.Font, textWidth, textHeight, solarAreaProps.TextData, V2DObjectBehaviorFlags.Selectable,
                                    drawingPriority);
                            }
                        }
                    }
                }

            } finally {
                g.Dispose();
            }
        }
        #endregion
    }
}
