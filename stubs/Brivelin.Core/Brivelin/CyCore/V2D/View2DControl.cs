// Stand-in for the program's missing core framework.
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A 2D view: a plain panel that holds the drawing objects handed to it (drawing them is the
	/// engine's part).
	/// </summary>
	public class View2DControl : UserControl, ISupportInitialize
	{
		private readonly V2DObjectList objects = new V2DObjectList();

		public V2DObjectList Objects
		{
			get { return this.objects; }
		}

		public void ClearView()
		{
			this.objects.Clear();
			this.Invalidate();
		}

		public void Add(V2DObjectList list, bool zoomAll)
		{
			if (list != null)
				this.objects.AddRange(list);
			this.Invalidate();
		}

		public void BeginInit() { }

		public void EndInit() { }
	}
}
