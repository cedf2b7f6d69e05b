// Stand-in for the program's missing core framework.
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu.Public;

namespace Brivelin.Cy3DLibrary
{
    /// <summary>Writes 3D library objects (scene nodes) through the scene manager.</summary>
    public class Writer : IFileWriter
    {
        public string[] Extensions
        {
            get { return new[] { ".cyg" }; }
        }

        public string Description
        {
            get { return "3D library object"; }
        }

        public void Write(string fileName, object data)
        {
            var node = data as ISceneNode;
            if (node != null)
            {
                SceneManager.WriteSceneNode(node, fileName);
            }
        }
    }
}
