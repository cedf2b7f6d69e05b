using System;
using System.Drawing;

using Size		= System.Drawing.Size;

using Brivelin.CyUtil;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Drawing;



namespace Brivelin.CyGUI.Sketches
{
	/// <summary>
	/// Abstract <b>SketchPrimitive</b> class which serves as a base-class for all sketch
	/// primitives.
	/// </summary>
	//===========================================================================
	public abstract class SketchPrimitive : ICloneable, IDisposable
	{
		//----- attributes -----------------------------------------------------

		private		int							elementID						= -1;
		private		string						toolTipText;
		private		bool						disposed						= false;

		/// <summary>parent ISketchDynamic</summary>
		protected	ISketchDynamic				parent;
		/// <summary>line properties</summary>
		protected	LineProperties				lineProps;
		/// <summary>selection flag</summary>
		protected	bool						selected;
		/// <summary>transformation</summary>
		protected	SketchTransformation		transformation					= new SketchTransformation();
		/// <summary>flag, to determine whether this sketch can be selected or not.</summary>
		protected	bool						selectable						= true;
		/// <summary>polygon to select the sketch</summary>
		protected	Poly2						selectPoly						= new Poly2(4, true);

		//----- constructors ---------------------------------------------------

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentSketch">the parent sketch</param>
		//---------------------------------------------------------------------------
		public SketchPrimitive(ISketchDynamic parentSketch)
		{
			// The parent is stored and not owned; Dispose releases only the line properties.
			parent		= parentSketch;
			lineProps	= new LineProperties();
		}


		//----- IClone -----------------------------------------------------------

		/// <summary>Implementation of IClone.</summary>
		/// <remarks>Must be implemented in the derived class.</remarks>
		/// <returns>cloned object</returns>
		//---------------------------------------------------------------------------
		public abstract object Clone();


		//----- IDisposable implementation -------------------------------------

		/// <summary>Frees all resources.</summary>
		/// <param name="disposing">2-phase pattern</param>
		//---------------------------------------------------------------------------
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					if (lineProps != null)
						lineProps.Dispose();
				}
			}
			// Set outside the guard so later Dispose calls are no-ops.
			disposed = true;
		}

		/// <summary>Frees all resources.</summary>
		//---------------------------------------------------------------------------
		public void Dispose()
		{
			// No GC.SuppressFinalize call is made here.
			Dispose(true);
		}


		//----- abstract methods -----------------------------------------------

		/// <summary>
		/// Gets the bounding box of this primitive
		/// </summary>
		/// <returns>a 2D bounding box</returns>
		//---------------------------------------------------------------------------
		public virtual BBox2	GetBox()
		{
			return null;
		}

		/// <summary>
		/// Draws this primitive element with the specified <paramref name="g">graphics</paramref> object,
		/// zoomed by the <paramref name="scaleFactor">scaling factor</paramref> around the given position.
		/// </summary>
		/// <param name="g">the destination graphics object</param>
		/// <param name="scaleFactor">the scaling factor</param>
		/// <param name="pos">the position to define the area to be drawn.</param>
		//---------------------------------------------------------------------------
		public void DrawDetail(Graphics	g, double scaleFactor, Vector2 pos)
		{
			// A copy is zoomed so the stored transformation stays unchanged.
			SketchTransformation	transDetail		= new SketchTransformation(transformation);
			transDetail.SetZoomFactor(pos, scaleFactor);

			Draw(g, transDetail);
		}

		/// <summary>
		/// Draws the sketch with the specified <paramref name="g">graphics</paramref> object and
		/// the given loog mapping <paramref name="trans">transformation</paramref>.
		/// </summary>
		/// <param name="g">the destination graphics object</param>
		/// <param name="trans">the transformation to use</param>
		//---------------------------------------------------------------------------
		public abstract void	Draw(Graphics g, SketchTransformation trans);

		//----- copy method ----------------------------------------------------

		/// <summary>
		/// Copies the values of this primitive into the destination primitive.
		/// </summary>
		/// <param name="destination">the destination object</param>
		//---------------------------------------------------------------------------
		protected virtual void CopyValues(SketchPrimitive destination)
		{
			destination.lineProps.CopyValuesFrom(lineProps);
			destination.selected		= selected;
			// The transformation is copied, not shared, so zooming one primitive leaves the clone
			// unchanged.
			destination.transformation	= new SketchTransformation(transformation);
		}


		//----- properties -----------------------------------------------------

		/// <summary>Gets/Sets the transformation</summary>
		public SketchTransformation Transformation
		{
			get
			{
				return transformation;
			}
			set
			{
				transformation			= value;
			}
		}


		/// <summary>Gets the line properties</summary>
		public LineProperties	LineProps
		{
			get { return lineProps; }
		}

		/// <summary>Gets the selection state</summary>
		public bool		Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		/// <summary>Gets/Sets whether this primitive can be selected</summary>
		public bool		Selectable
		{
			get { return selectable; }
			set { selectable = value; }
		}

		/// <summary>gets the respective 2D polygon for selection</summary>
		public Poly2	SelectPoly
		{
			get { return selectPoly; }

		}

		/// <summary>
		/// The tooltip text for this primitive.
		/// </summary>
		public string	ToolTipText
		{
			get { return toolTipText; }
			set { toolTipText = value; }
		}

		/// <summary>
		///  An assigned identifier for this primitive.
		/// </summary>
		public int		ElementID
		{
			get { return elementID; }
			set { elementID = value; }
		}
	}
}
