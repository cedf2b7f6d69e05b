// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Ceiling
{
    /// <summary>A tool that places an element (hole) into a ceiling.</summary>
    public abstract class CeilingElementTool : ToolPointsBase
    {
        protected CeilingElementTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
            : base(doc, foil, undoText, cursor, exclusiveMode, numberOfPoints)
        {
        }

        /// <summary>Rebuilds the cursor from the element placed.</summary>
        protected virtual void UpdateCursor()
        {
        }

        /// <summary>Rebuilds the cursor's 3D lines from the element placed.</summary>
        protected virtual void UpdateCursor3D()
        {
        }

        /// <summary>The properties the element placed is built with: the cursor element's (its options window edits them).</summary>
        public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties
        {
            get { return cursoringObject == null ? base.Properties : cursoringObject.Properties; }
        }

        /// <summary>The element shown at the cursor before it is placed.</summary>
        public virtual BaseOpening CursoringObject
        {
            get { return cursoringObject; }
        }

        /// <summary>The ceiling under the cursor, or null.</summary>
        public virtual BaseCeiling InsertionCeiling
        {
            get { return insertionCeiling; }
        }

        /// <summary>The element shown at the cursor before it is placed.</summary>
        protected BaseOpening cursoringObject;

        /// <summary>The ceiling under the cursor the element is placed into, or null.</summary>
        protected BaseCeiling insertionCeiling;

        /// <summary>The cursor moved: the ceiling under it (in plan) is the one the element goes into.</summary>
        public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnMouseMove(sender, e, viewMap);
            BEnvironment environment = AECManager.GetEnvironment(document);
            insertionCeiling = environment == null || currentPoint == null ? null : environment.GetObjectAtPos(ObjectSearchScope.eAll, foil, typeof(BaseCeiling), new Brivelin.CyMath.Vector2(currentPoint)) as BaseCeiling;
            return result;
        }

        /// <summary>Called when the element's position starts or stops changing.</summary>
        protected virtual void OnChangingPosition(bool changing)
        {
        }
    }
}
