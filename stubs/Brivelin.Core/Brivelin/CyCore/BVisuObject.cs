// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyCore
{
    /// <summary>A model object shown by a scene node of its own.</summary>
    [Serializable]
    public class BVisuObject : BaseObject
    {
        protected BVisuObject(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [NonSerialized] private SceneNode m_node = new SceneNode();

        public BVisuObject(Document document) : base(document)
        {
        }

        /// <summary>The scene node that shows the object.</summary>
        public override CyVisu.Public.ISceneNode GetVisualizationObject()
        {
            return m_node ?? (m_node = new SceneNode());
        }
    }
}
