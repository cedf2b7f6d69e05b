// Stand-in for the program's missing core framework.
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu.Public;

namespace Brivelin.Cy3DLibrary
{
    /// <summary>Reads 3D library objects (scene nodes written by the scene manager).</summary>
    public class Loader : IFileLoader
    {
        public string[] Extensions
        {
            get { return new[] { ".cyg" }; }
        }

        public string Description
        {
            get { return "3D library object"; }
        }

        public object Load(string fileName)
        {
            return SceneManager.LoadSceneNode(fileName);
        }
    }
}
