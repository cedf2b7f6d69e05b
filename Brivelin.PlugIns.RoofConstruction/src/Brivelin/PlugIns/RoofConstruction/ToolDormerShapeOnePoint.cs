/*
 * Specializes the one-point dormer tool for shape dormers. It builds BaseDormerShape objects from
 * the property list and keeps a buffer of roof surfaces that have no BaseDormerShape ancestor.
 * When picking, it chooses the target surface only from that buffer.
 */
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.RoofConstruction
{
    public class ToolDormerShapeOnePoint : DormerToolOnePoint
    {
        public ToolDormerShapeOnePoint(Brivelin.CyCore.Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, eDormerTypes dormerType) :
                                                                            base(doc, foil, undoText, cursor, exclusiveMode, dormerType)
        {
        }


        /// <summary>
        /// Every DormerShapeProperties entry gets the cursoring flag before the dormer is built, so
        /// preview (true) and final (false) dormers can share one list; other property types pass
        /// through untouched.
        /// </summary>
        protected override BaseDormer NewDormer(CyMath.Vector2 refPoint, RoofSection pickedSection, BasePropertiesCollList propsList, bool cursorring)
        {
            // set cursoring

            foreach (BaseProperties p in propsList)
            {
                var dp = p as DormerShapeProperties;
                if(dp != null)
                    dp.IsCursoring = cursorring;
            }

            // create new object

            return new BaseDormerShape(document, pickedSection, cursorring, propsList);
        }


        protected override void CreateSufaceBuffer()
        {
            try
            {
                // mSurfaces is reached through the type name, so it is a static buffer shared by
                // every instance; it is replaced rather than cleared on each rebuild.
                DormerToolBase.mSurfaces = new List<AECRoofSurface>();

                Type dormerType = typeof(BaseDormerShape);

                foreach (BaseRoofSurface s in foil.BaseObjectList.OfType<BaseRoofSurface>())
                {
                    // Surfaces already under a BaseDormerShape, and surfaces without RoofSurface
                    // geometry, are left out and so can never be picked.
                    if (s.FindParent(dormerType) == null)
                        if (s.RoofSurface != null)
                            mSurfaces.Add(s);
                }
            }
            catch (Exception e)
            {
                // Only the stack trace is logged; mSurfaces keeps whatever was added before the
                // failure.
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }

        protected override AECRoofSurface PickRoofSurface(CyMath.Ray viewRay, ref CyMath.Vector3 outInterPt)
        {
            // The base result is discarded; the returned surface comes only from mSurfaces.
            base.PickRoofSurface(viewRay, ref outInterPt);

            return BaseRoofShape.PickRoofSurface(mSurfaces, viewRay, ref outInterPt);
        }



        protected override Type DormerObjectType
        {
            get { return typeof(BaseDormerShape); }
        }

        protected override Type DormerPropertiesType
        {
            get { return typeof(DormerShapeProperties); }
        }

    }
}
