// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyMath;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Places an object: the object is moved to the point taken and inserted into the foil.</summary>
    public class ToolPlaceObject : Tool
    {
        /// <summary>Tools that place the objects of a file category; unknown categories use ToolPlaceObject.</summary>
        public static readonly SpecializedToolTypeMap SpecializedToolTypes = new SpecializedToolTypeMap();

        private readonly BaseObject m_object;

        public ToolPlaceObject(BaseObject baseObject, Document doc, BFoil foil, string undoText, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, null, exclusiveMode)
        {
            m_object = baseObject;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            var mesh = m_object as BMeshObject;
            if (mesh != null)
            {
                mesh.Position = new Vector3(point);
            }
            Document.Insert(m_object, Foil, Document.UndoMode.Standard);
            // Its one step is done: the tool ends (a finished tool stays otherwise).
            document.ToolStack.Pop(Result.Finished);
            return Result.Finished;
        }

        /// <summary>The placing tool of each file category.</summary>
        public class SpecializedToolTypeMap
        {
            private readonly Dictionary<IFileTypeCategory, Type> m_types = new Dictionary<IFileTypeCategory, Type>();

            public Type this[IFileTypeCategory category]
            {
                get
                {
                    Type type;
                    return category != null && m_types.TryGetValue(category, out type) ? type : typeof(ToolPlaceObject);
                }
                set { m_types[category] = value; }
            }
        }
    }
}
