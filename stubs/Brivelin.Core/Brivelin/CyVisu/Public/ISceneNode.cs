// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A node of a scene: transform, children, geometry, measurements, lines, snap points.</summary>
	public interface ISceneNode
	{
		string Name { get; set; }
		object Tag { get; set; }
		ISceneNode Parent { get; }
		int ChildCount { get; }
		ISceneNode GetChild(int index);
		void AddChild(ISceneNode child);
		void RemoveChild(ISceneNode child);
		bool IsInternal { get; set; }
		bool Visible { get; set; }
		bool IsSelected { get; set; }
		bool IsTransparent { get; set; }
		bool Selected { get; set; }
		bool Transparent { get; set; }
		bool Selectable { get; set; }
		bool LockDispose { get; set; }
		Guid GUID { get; set; }
		IMaterial Material { get; set; }
		bool IsHighlighted { get; set; }
		bool IsCustomized { get; set; }
		bool HasGhost { get; }
		Vector3 GhostOffset { get; set; }
		Transform3D LocalTransform { get; }
		Transform3D WorldTransform { get; }
		Transform3D TextureTransform { get; }
		ITransformControl TransformControl { get; }
		IBounds WorldBounds { get; }
		/// <summary>The node's data chunks that are not drawn (object information of library files).</summary>
		Brivelin.CyUtil.IO.FileChunkList NonVisualChunks { get; }
		event EventHandler BoundsChanged;
		bool HasMeasures { get; }
		IMeasurement3DList Measures { get; }
		bool HasLines3D { get; }
		IColoredLine3List Lines3D { get; }
		bool HasSnapPoints { get; }
		IList<Vector3> SnapPoints { get; }
		IDisplayList DisplayList { get; }
		bool GetRayIntersection(Ray r, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);
	}
}
