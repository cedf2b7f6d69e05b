using System;
using System.ComponentModel;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// The object the scene tree's property grid shows: the name of the preview's scene and the
	/// number of selected nodes; renaming goes through it so the tree hears of the change.
	/// </summary>
	internal class SceneDocument
	{
		public delegate void SceneDocumentEventHandler(object o);
		public event SceneDocumentEventHandler ObjectNameChanged;
		public event SceneDocumentEventHandler ObjectChanged;

		private readonly BrivelinPreview preview;
		private readonly string filename;

		public SceneDocument(BrivelinPreview preview, string filename)
		{
			this.preview = preview;
			this.filename = filename;
		}

		/// <summary>
		/// When set, a changed property in the grid is passed on as the tree's ObjectChanged.
		/// </summary>
		[Browsable(false)]
		public bool Silent { get; set; }

		[ReadOnly(true)]
		public string Filename
		{
			get { return filename; }
		}

		/// <summary>
		/// The name of the preview's current object, the scene shown under the root node.
		/// </summary>
		public string SceneName
		{
			get { return preview.CurrentObject != null ? preview.CurrentObject.Name : null; }
			set
			{
				if (preview.CurrentObject == null)
					return;
				SetSceneNodeValue(preview.CurrentObject, preview.CurrentObject.Name, value);
			}
		}

		/// <summary>
		/// The number of nodes of the scene that are selected, children included.
		/// </summary>
		public int SelectedObjectsCount
		{
			get
			{
				int count = 0;
				foreach (ISceneNode node in preview.Scene.Objects)
					count += CountSelected(node);
				return count;
			}
		}

		/// <summary>
		/// Renames the node when it still has the old name, then tells the tree.
		/// </summary>
		public void SetSceneNodeValue(ISceneNode node, string oldValue, string newValue)
		{
			if (node == null || node.Name != oldValue || newValue == null)
				return;
			node.Name = newValue;
			if (ObjectNameChanged != null)
				ObjectNameChanged(node);
			if (ObjectChanged != null)
				ObjectChanged(node);
		}

		private static int CountSelected(ISceneNode node)
		{
			if (node == null)
				return 0;
			int count = node.Selected ? 1 : 0;
			for (int i = 0; i < node.ChildCount; i++)
				count += CountSelected(node.GetChild(i));
			return count;
		}
	}
}
