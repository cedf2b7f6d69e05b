// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>
	/// The base of the scene nodes: local transform (changed through the core's transform control),
	/// children, measurements, lines and snap points; its bounds are those of its children.
	/// </summary>
	[Serializable]
	public class SceneNode : ISceneNode
	{
		private readonly List<ISceneNode> children = new List<ISceneNode>();
		private readonly Transform3D localTransform = new Transform3D();
		private readonly Transform3D textureTransform = new Transform3D();
		private readonly Measurement3DList measures = new Measurement3DList();
		private readonly ColoredLine3List lines3D = new ColoredLine3List();
		private readonly List<Vector3> snapPoints = new List<Vector3>();
		private readonly Brivelin.CyUtil.IO.FileChunkList nonVisualChunks = new Brivelin.CyUtil.IO.FileChunkList();
		private ISceneNode parent;
		private ITransformControl transformControl;

		[field: NonSerialized]
		public event EventHandler BoundsChanged;

		/// <summary>The node's data chunks that are not drawn (object information of library files).</summary>
		public Brivelin.CyUtil.IO.FileChunkList NonVisualChunks { get { return nonVisualChunks; } }

		public int SolidMaterialIndex { get; set; } = -1;

		public SceneNode()
		{
			Visible = true;
			localTransform.Changed += OnTransformChanged;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			localTransform.Changed += OnTransformChanged;
		}

		public string Name { get; set; }
		public object Tag { get; set; }
		public ISceneNode Parent
		{
			get { return parent; }
			set
			{
				if (parent == value)
					return;
				if (parent != null)
					parent.RemoveChild(this);
				if (value != null)
					value.AddChild(this);
			}
		}

		public ISceneNode Root
		{
			get { return parent == null ? this : parent.Root; }
		}

		public virtual IMaterial Material { get; set; }
		public bool Selectable { get; set; }
		public bool Selected { get { return IsSelected; } set { IsSelected = value; } }
		public bool IsInternal { get; set; }
		public bool Visible { get; set; }
		public bool IsSelected { get; set; }
		public bool IsTransparent { get; set; }

		public bool Transparent { get { return IsTransparent; } set { IsTransparent = value; } }

		/// <summary>Keeps the node's resources when its owner is disposed.</summary>
		public bool LockDispose { get; set; }

		public Guid GUID { get; set; }

		public bool IsHighlighted { get; set; }

		/// <summary>The same flag as IsHighlighted.</summary>
		public bool Highlighted { get { return IsHighlighted; } set { IsHighlighted = value; } }
		public bool IsCustomized { get; set; }
		public Vector3 GhostOffset { get; set; }
		public bool HasGhost { get { return GhostOffset != null; } }

		public IList<ISceneNode> Children { get { return children; } }

		public int ChildCount { get { return children.Count; } }

		public ISceneNode GetChild(int index) { return children[index]; }

		public void AddChild(ISceneNode child)
		{
			children.Add(child);
			SceneNode node = child as SceneNode;
			if (node != null)
				node.parent = this;
			RaiseBoundsChanged();
		}

		public void HardCenterObject()
		{
			IBounds bounds = WorldBounds;
			var box = bounds as Brivelin.CyMath.Geo3D.BBox3;
			if (bounds == null || bounds.BoxMin == null || bounds.BoxMax == null || (box != null && box.IsEmpty))
				return;
			LocalTransform.Move(-(bounds.BoxMin.x + bounds.BoxMax.x) / 2, -(bounds.BoxMin.y + bounds.BoxMax.y) / 2, -(bounds.BoxMin.z + bounds.BoxMax.z) / 2);
		}

		public void RemoveChild(ISceneNode child)
		{
			if (children.Remove(child))
			{
				SceneNode node = child as SceneNode;
				if (node != null)
					node.parent = null;
				RaiseBoundsChanged();
			}
		}

		/// <summary>A serialised copy of the node and its children; the stand-in copies everything whatever the flags.</summary>
		public ISceneNode Clone(bool withMaterials, bool withInternals)
		{
			ISceneNode oldParent = parent;
			parent = null;
			try
			{
				using (var stream = new System.IO.MemoryStream())
				{
					var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					formatter.Serialize(stream, this);
					stream.Position = 0;
					return (ISceneNode)formatter.Deserialize(stream);
				}
			}
			finally
			{
				parent = oldParent;
			}
		}

		public void ExtractLights(ISceneNodeList lights)
		{
			if (this is ILightNode)
				lights.Add(this);
			foreach (ISceneNode child in children)
				child.ExtractLights(lights);
		}

		public Transform3D LocalTransform { get { return localTransform; } }

		/// <summary>The local transform followed by the parent's world transform.</summary>
		public Transform3D WorldTransform
		{
			get
			{
				if (parent == null)
					return new Transform3D(localTransform);
				return new Transform3D(localTransform.Matrix * parent.WorldTransform.Matrix);
			}
		}

		/// <summary>Where the node's origin lies in the world.</summary>
		public Vector3 GetWorldPosition()
		{
			return new Vector3().Transformed(WorldTransform.Matrix);
		}

		public Transform3D TextureTransform { get { return textureTransform; } }

		/// <summary>The core's transform control (App.Scene.NodeTransformControl) aimed at this node.</summary>
		public ITransformControl TransformControl
		{
			get
			{
				if (transformControl == null)
				{
					transformControl = SceneManager.CreateTransformControl();
					transformControl.Target = this;
				}
				return transformControl;
			}
		}

		/// <summary>The world bounds of the children (and of the node's own geometry).</summary>
		public virtual IBounds WorldBounds
		{
			get
			{
				BoundingBox box = new BoundingBox();
				foreach (ISceneNode child in children)
					box.AddBounds(child.WorldBounds);
				return box;
			}
		}

		public bool HasMeasures { get { return measures.Count > 0; } }
		public IMeasurement3DList Measures { get { return measures; } }
		public bool HasLines3D { get { return lines3D.Count > 0; } }
		public IColoredLine3List Lines3D { get { return lines3D; } }
		public bool HasSnapPoints { get { return snapPoints.Count > 0; } }
		public IList<Vector3> SnapPoints { get { return snapPoints; } }

		public virtual IDisplayList DisplayList { get { return null; } }

		/// <summary>The nearest hit among the children; <paramref name="r"/>'s length becomes its distance.</summary>
		public virtual bool GetRayIntersection(Ray r, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
		{
			bool found = false;
			face = -1;
			foreach (ISceneNode child in children)
			{
				int childFace;
				if (child.GetRayIntersection(r, ref node, pos, nrm, tex, out childFace))
				{
					found = true;
					face = childFace;
				}
			}
			return found;
		}

		private void OnTransformChanged(object sender, EventArgs e)
		{
			RaiseBoundsChanged();
		}

		/// <summary>Tells the listeners, and the parent's, that the bounds have changed.</summary>
		protected void RaiseBoundsChanged()
		{
			if (BoundsChanged != null)
				BoundsChanged(this, EventArgs.Empty);
			SceneNode node = parent as SceneNode;
			if (node != null)
				node.RaiseBoundsChanged();
		}

		/// <summary>The size of the node's world bounds (x, y and z extent); zero without geometry.</summary>
		public Vector3 GetWorldExtends()
		{
			IBounds bounds = WorldBounds;
			if (bounds == null || bounds.BoxMin == null || bounds.BoxMax == null)
				return new Vector3(0, 0, 0);
			return bounds.BoxMax.Subtracted(bounds.BoxMin);
		}

		/// <summary>Removes the node's children.</summary>
		public void RemoveChildren()
		{
			children.Clear();
			RaiseBoundsChanged();
		}
	}
}
