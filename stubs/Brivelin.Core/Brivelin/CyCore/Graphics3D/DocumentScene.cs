// Stand-in for the program's missing core framework (the document's part of the 3D scene).
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>
    /// Keeps a document's objects in the application's scene (<see cref="SceneManager.SceneGraph"/>): each
    /// object with a 3D representation (<see cref="BaseObject.GetVisualizationObject"/>) is a node of it,
    /// added, built anew and removed as the object is.
    /// </summary>
    internal class DocumentScene
    {
        private readonly Document m_document;
        private readonly Dictionary<BaseObject, ISceneNode> m_nodes = new Dictionary<BaseObject, ISceneNode>();

        public DocumentScene(Document document)
        {
            m_document = document;
        }

        /// <summary>Takes in the objects the document holds now; the changed object's node (if given) is built anew.</summary>
        public void Update(BaseObject changed)
        {
            if (SceneManager.SceneGraph == null)
                return;
            if (changed != null)
                Remove(changed);
            var present = new HashSet<BaseObject>();
            Collect(m_document.DocumentGroup, present);
            Collect(m_document.FoilShell, present);
            foreach (BaseObject gone in m_nodes.Keys.Where(o => !present.Contains(o)).ToList())
                Remove(gone);
            foreach (BaseObject baseObject in present.Where(o => !m_nodes.ContainsKey(o)))
            {
                ISceneNode node = baseObject.GetVisualizationObject();
                m_nodes.Add(baseObject, node);
                if (node != null)
                    SceneManager.SceneGraph.AddObject(node);
            }
        }

        /// <summary>Takes every node of the document out of the scene (the document is closed).</summary>
        public void Clear()
        {
            foreach (BaseObject baseObject in m_nodes.Keys.ToList())
                Remove(baseObject);
        }

        private static void Collect(IBaseObject parent, HashSet<BaseObject> objects)
        {
            if (parent == null)
                return;
            foreach (IBaseObject child in parent.BaseObjectList)
            {
                if (child is BaseObject)
                    objects.Add((BaseObject)child);
                Collect(child, objects);
            }
        }

        private void Remove(BaseObject baseObject)
        {
            ISceneNode node;
            if (!m_nodes.TryGetValue(baseObject, out node))
                return;
            m_nodes.Remove(baseObject);
            if (node != null)
                SceneManager.SceneGraph.RemoveObject(node);
        }
    }
}
