// Stand-in for the program's missing core framework (namespace Brivelin.CyCore, where the callers find it; the file stays beside the model types).
using System;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyCore
{
    /// <summary>The north arrow of a project: its rotation (radians) gives the building's alignment.</summary>
    [Serializable]
    public class BNorthArrow : BVisuObject
    {
        protected BNorthArrow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BNorthArrow(Document document) : base(document)
        {
            objectProps.Add(new NorthArrowProperties());
        }

        /// <summary>The arrow's properties (among its properties).</summary>
        public NorthArrowProperties Props
        {
            get { return objectProps.GetTypedObject(typeof(NorthArrowProperties)) as NorthArrowProperties; }
        }

        /// <summary>The document's north arrow, or null when it has none.</summary>
        public static BNorthArrow FindNorthArrow(Document document)
        {
            foreach (IBaseObject baseObject in AECManager.GetEnvironment(document).GetObjects(ObjectSearchScope.Everthing, null, typeof(BNorthArrow)))
            {
                return (BNorthArrow)baseObject;
            }
            return null;
        }

        /// <summary>Turns the arrow's node about the axis through the centre.</summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            GetVisualizationObject().LocalTransform.Rotate(center, axis, angle);
        }
    }
}
