// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>A 3D mesh object of a library file, placed at a position of the model.</summary>
    [Serializable]
    public class BMeshObject : BaseObject
    {
        /// <summary>The lines mesh objects are drawn with in plan and section views.</summary>
        public static Brivelin.CyGUI.Drawing.LineProperties MeshLineProps = new Brivelin.CyGUI.Drawing.LineProperties();

        public BMeshObject(Document document, string fileName) : base(document)
        {
            FileName = fileName;
            Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            Position = new Vector3();
        }

        /// <summary>The mesh of a library file as a scene node, placed at the origin.</summary>
        public BMeshObject(Document document, ISceneNode mesh, string fileName) : this(document, fileName)
        {
            Mesh = mesh;
        }

        protected BMeshObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            FileName = info.GetString("FileName");
            Position = (Vector3)info.GetValue("Position", typeof(Vector3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FileName", FileName);
            info.AddValue("Position", Position);
        }

        /// <summary>The library file's node (its .cyg file), placed at the object's position; none when the file cannot be read.</summary>
        public override CyVisu.Public.ISceneNode GetVisualizationObject()
        {
            CyVisu.Public.ISceneNode node = CyVisu.Public.SceneManager.LoadSceneNode(FileName);
            if (node == null)
                return null;
            CyVisu.Public.IGroupNode placed = CyVisu.Public.SceneManager.CreateGroupNode();
            placed.Name = Name;
            placed.AddChild(node);
            placed.LocalTransform.MoveTo(Position);
            return placed;
        }

        /// <summary>The object's outline in plan: the rectangle its placed mesh covers; none without a mesh.</summary>
        public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            CyVisu.Public.ISceneNode node = GetVisualizationObject();
            var bounds = node == null ? null : node.WorldBounds as Brivelin.CyMath.Geo3D.BBox3;
            if (bounds == null || bounds.IsEmpty)
                return null;
            var plan = new Brivelin.CyMath.Geo2D.BBox2();
            plan.AddBounds(bounds);
            return plan.CreatePolygon();
        }

        public string FileName { get; }

        /// <summary>The object's mesh (null where it was placed by its file only).</summary>
        [field: NonSerialized]
        public ISceneNode Mesh { get; private set; }

        /// <summary>The distinct materials of the mesh's nodes, in the order of the nodes.</summary>
        public IMaterialList VisualizationMaterials
        {
            get
            {
                MaterialList list = new MaterialList();
                if (Mesh != null)
                    AddMaterials(Mesh, list);
                return list;
            }
        }

        private static void AddMaterials(ISceneNode node, MaterialList list)
        {
            if (node.Material != null && !list.Contains(node.Material))
                list.Add(node.Material);
            for (int i = 0; i < node.ChildCount; i++)
                AddMaterials(node.GetChild(i), list);
        }
        public Vector3 Position { get; set; }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            Position = matrix.MultPoint(Position);
        }
    }
}
