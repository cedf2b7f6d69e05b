/*
 * Creates foundations as boxes drawn with a rectangle cursor. The constructor takes the registered
 * foundation properties for ID.Common and adds a default foundation and layout entry when none are
 * registered. It then sets the foundation type and cone flag and prepares the materials for
 * display. When the foil belongs to a storey and foundation properties exist, the working plane is
 * raised by that storey's height. RestrictPoly lets the base class restrict each drawn polygon,
 * then flattens its corners to the current storey's top.
 */
using System;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Workspace;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo3D.Matchers;
using static Brivelin.CyMath.Util;
using Brivelin.CyUtil;
using Brivelin.PlugIns.VisuMan;
using Application = Brivelin.CyCore.Application;
using Math = Brivelin.CyMath.Math;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    /// <summary>
    /// Rectangle (box) tool for foundations, drawn with a 3D-enabled rectangle cursor.
    /// </summary>
    public class FoundationToolRectangle : ToolBox
    {
        /// <summary>
        /// Looked up when the tool is created; when it is empty, the constructor adds its defaults
        /// to this same list.
        /// </summary>
        private BasePropertiesCollList _addProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseFoundation),
                                                                                                    ID.Common);

        public FoundationToolRectangle(Document doc, BFoil foil, string undoText, Cursor cursor,
            ExclusiveMode exclusiveMode, FoundationType type, bool isConus = false) : 
            base(doc, foil, undoText, cursor, exclusiveMode)
        {
            if (_addProps.Count == 0)
            {
                Logging.Log(this, "FoundationToolRectangle", "No base properties registered!", LoggingType.Error);
                _addProps.Add(new BaseFoundationProperties(type, true));
                _addProps.Add(new BaseLayoutProperties(typeof(BaseFoundation), ID.Common, true));
            }

            // Null when the list holds no BaseFoundationProperties; then the type is not set and
            // the working-plane offset below is not applied.
            var typedObject = _addProps.GetTypedObject(typeof(BaseFoundationProperties));
            (typedObject as BaseFoundationProperties)?.InitType(type, isConus);

            foreach (BaseProperties prop in _addProps)
            {
                ((AECProperties) prop).Materials.InstantiateVisuMaterials(true);
            }

            BStory storyFromFoil = AECManager.GetStoryFromFoil(Document, Foil);

            if (storyFromFoil != null && typedObject != null)
            {
                // The full storey height is used, e.g. a 3.0 high storey gives an offset of 3.0.
                WorkingPlaneOffset = storyFromFoil.Height;
            }
            Cursor = new FoundationRectangleCursor(this, true);
        }

        /// <summary>
        /// Same as the cursor's restriction: corners are pinned to the storey's absolute top, Level
        /// + Height, after the base logic runs.
        /// </summary>
        protected override void RestrictPoly(Poly3 poly, Tool theTool)
        {
            var env = AECManager.GetEnvironment(theTool.Document);

            base.RestrictPoly(poly, theTool);

            if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
            {
                foreach (Vector3 t in poly.Points)
                {
                    // Every corner gets the same z, whatever the base step produced, e.g. Level
                    // 2.5 and Height 3.0 give 5.5; with no building or current storey the base
                    // result stays.
                    t.z = ((AECModelNode) env.CurrentBuilding.CurrentStory).Level +
                          env.CurrentBuilding.CurrentStory.Height;
                }
            }
        }
    }
}
