// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A contour line: the terrain has its height along it.</summary>
    [Serializable]
    public class TerrainFormHeightLine : BaseObject
    {
        public TerrainFormHeightLine(Document document, TerrainFormHeightLineProperties props) : base(document)
        {
            var own = new TerrainFormHeightLineProperties(new Vector3List());
            props.CopyValuesTo(own);
            own.Parent = this;
            objectProps.Add(own);
        }

        protected TerrainFormHeightLine(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormHeightLineProperties Props
        {
            get { return (TerrainFormHeightLineProperties)objectProps.GetTypedObject(typeof(TerrainFormHeightLineProperties)); }
        }

        /// <summary>The element's properties pages over a copy of its properties; OK takes the copy back.</summary>
        public override DialogResult ShowDialog(IWin32Window owner)
        {
            return TerrainDialogs.ShowPages(this);
        }
    }
}
