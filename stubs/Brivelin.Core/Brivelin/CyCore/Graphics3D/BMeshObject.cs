// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>A 3D mesh object of a library file, placed at a position of the model.</summary>
    [Serializable]
    public class BMeshObject : BaseObject
    {
        public BMeshObject(Document document, string fileName) : base(document)
        {
            FileName = fileName;
            Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            Position = new Vector3();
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

        public string FileName { get; }
        public Vector3 Position { get; set; }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            Position = matrix.MultPoint(Position);
        }
    }
}
