/*
 * Creates a polygonal foundation from picked points. The constructor prepares the foundation
 * properties the same way as the circle tool, raises the working plane to the story height and
 * installs FoundationPolygonCursor. NoPoints then either finishes the polygon with a valid result
 * or aborts the tool.
 */
using System;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using static Brivelin.CyMath.Util;

using Brivelin.CyUtil;
using Brivelin.PlugIns.ConstructionalParts.Slab;
using Brivelin.PlugIns.VisuMan;

using Application = Brivelin.CyCore.Application;
using Math = Brivelin.CyMath.Math;

using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    public class FoundationToolPolygon : ToolPolygon
    {
        /// <summary>
        /// Looked up the same way as in FoundationToolCircle: properties registered for
        /// BaseFoundation under ID.Common.
        /// </summary>
        private BasePropertiesCollList _addProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseFoundation),
                                                                                                ID.Common);

        public FoundationToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor,
            ExclusiveMode exclusiveMode, bool makeAdjacents, FoundationType type) : 
            base(doc, foil, undoText, cursor, exclusiveMode, makeAdjacents)
        {
            // The fallback uses the parameterless BaseFoundationProperties; the requested type is
            // applied afterwards by InitType.
            if (_addProps.Count == 0)
            {
                Logging.Log(this, "FoundationToolRectangle", "No base properties registered!", LoggingType.Error);
                _addProps.Add(new BaseFoundationProperties());
                _addProps.Add(new BaseLayoutProperties(typeof(BaseFoundation), ID.Common, true));
            }

            var typedObject = _addProps.GetTypedObject(typeof(BaseFoundationProperties));
            (typedObject as BaseFoundationProperties)?.InitType(type);

            foreach (BaseProperties prop in _addProps)
            {
                ((AECProperties) prop).Materials.InstantiateVisuMaterials(true);
            }

            BStory storyFromFoil = AECManager.GetStoryFromFoil(Document, Foil);

            if (storyFromFoil != null && typedObject != null)
            {
                WorkingPlaneOffset = storyFromFoil.Height;
            }
            Cursor = new FoundationPolygonCursor(this);
        }

        /// <summary>
        /// Needs more than two points, the fewest that enclose an area. Two or fewer points abort
        /// the tool. Three or more points with no current building or story lead to neither
        /// finishing nor aborting, so the tool stays as it is.
        /// </summary>
        public override void NoPoints()
        {
            if (Count > 2)
            {
                var env = AECManager.GetEnvironment(Document);
                if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
                {
                    BusyCheckInclusive = false;

                    // Every vertex gets WorkingPlaneOffset as its z, which is the story height
                    // when the constructor found the foil's story. Duplicate points are then
                    // removed before the tool finishes with Result.Valid.
                    foreach (Vector3 t in Poly.Points)
                    {
                        t.z = WorkingPlaneOffset;
                    }

                    Poly.RemoveDuplicatedPoints(true);

                    ToolResult = Result.Valid;
                    Finish();
                }
            }
            else
            {
                Abort();
            }
        }
    }
}
