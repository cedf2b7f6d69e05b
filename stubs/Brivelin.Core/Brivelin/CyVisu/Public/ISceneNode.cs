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
		/// <summary>Setting it moves the node from its parent's children to the new parent's.</summary>
		ISceneNode Parent { get; set; }
		ISceneNode Root { get; }
		int ChildCount { get; }
		ISceneNode GetChild(int index);
		void AddChild(ISceneNode child);

		/// <summary>Moves the node so that the centre of its bounds lies at its origin.</summary>
		void HardCenterObject();
		void RemoveChild(ISceneNode child);
		bool IsInternal { get; set; }
		bool Visible { get; set; }
		bool IsSelected { get; set; }
		/// <summary>The same flag as IsSelected.</summary>
		bool Selected { get; set; }
		bool Selectable { get; set; }
		IMaterial Material { get; set; }

		/// <summary>The index of the element's material the node is drawn with; -1 for none.</summary>
		int SolidMaterialIndex { get; set; }
		bool IsTransparent { get; set; }
		bool Transparent { get; set; }
		bool LockDispose { get; set; }
		Guid GUID { get; set; }
		bool IsHighlighted { get; set; }
		/// <summary>The same flag as IsHighlighted.</summary>
		bool Highlighted { get; set; }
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
		/// <summary>A copy of the node and its children, without a parent.</summary>
		ISceneNode Clone(bool withMaterials = true, bool withInternals = true);
		/// <summary>Adds the node and its descendants that are lights to the list.</summary>
		void ExtractLights(ISceneNodeList lights);
		bool GetRayIntersection(Ray r, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);

        /// <summary>The node's origin in world coordinates.</summary>
        Vector3 GetWorldPosition();

        /// <summary>The size of the node's geometry in world coordinates (x, y and z extent).</summary>
        Vector3 GetWorldExtends();
    }
}
