// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A scene: its objects, lights, measurements, lines and snap targets (the core's is App.Scene.SceneGraph).</summary>
	public interface ISceneGraph
	{
		bool LockDispose { get; set; }
		ISceneNodeList Lights { get; }
		ISceneNodeList Objects { get; }
		IDisplayListList DrawableObjects { get; }
		IMeasurement3DList Measures { get; }
		IColoredLine3List Lines3D { get; }
		ISceneNodeList SnapTargets { get; }
		ISceneNodeList ObjectsWithSnapPoints { get; }
		IBounds WorldBounds { get; }
		bool Empty { get; }
		ISceneGraph Clone();
		void CopyValuesFrom(ISceneGraph source);
		void CopyValuesTo(ISceneGraph destination);
		void AddObject(ISceneNode node);
		void RemoveObject(ISceneNode node);
		void ObjectReparented(ISceneNode node);
		void ClearScene();
		bool GetRayIntersection(Ray r, ISceneNode ignoreNode, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);
		bool GetRayIntersection(Ray r, ISceneNodeList ignoreNodes, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);
		bool SaveAsObject(string filename);
		Measurement3D NewMeasure();
		void RemoveMeasure(int Index);
		void UpdateSnapPoints();
	}
}
