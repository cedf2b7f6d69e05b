// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using Brivelin.CyGUI.Base;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Layer
{
	[Serializable]
	public class BaseLayoutProperties : AECProperties
	{
		/// <summary>A layout of one layer, of the thickness.</summary>
		public BaseLayoutProperties()
		{
			Layers.Add(new BaseLayer(thickness));
		}

		/// <summary>A layout of one layer, of the thickness, for objects of the type.</summary>
		public BaseLayoutProperties(Type objectType, int objectSubType)
			: base(objectType, objectSubType)
		{
			Layers.Add(new BaseLayer(thickness));
		}

		/// <summary>A layout of one layer for objects of the type: a layout holds at least one layer, with createLayers or without.</summary>
		public BaseLayoutProperties(Type type, int subType, bool createLayers)
			: this(type, subType)
		{
		}

		/// <summary>A copy of the source (its layers, its thickness set); without a source (a dormer not built yet) the defaults.</summary>
		public BaseLayoutProperties(BaseLayoutProperties source) : base(source ?? new BaseLayoutProperties())
		{
			if (source != null)
			{
				Layers.AddRange(source.Layers);
				thickness = source.thickness;
			}
			else
				Layers.Add(new BaseLayer(thickness));
		}

		/// <summary>The layers, from one side of the wall to the other.</summary>
		public List<BaseLayer> Layers { get; private set; } = new List<BaseLayer>();

		/// <summary>A copy with its own layers: the copy is edited without changing these.</summary>
		public override object Clone()
		{
			var copy = (BaseLayoutProperties)base.Clone();
			copy.Layers = Layers.ConvertAll(layer => new BaseLayer(layer.Width) { Name = layer.Name, LoadBearing = layer.LoadBearing, Separator = layer.Separator, Material = layer.Material });
			return copy;
		}

		/// <summary>The layers' widths together.</summary>
		public double Width
		{
			get
			{
				double width = 0;
				foreach (BaseLayer layer in Layers)
					width += layer.Width;
				return width;
			}
		}

		private double thickness = 0.24;

		/// <summary>The layers' widths together; without layers, the thickness set.</summary>
		public virtual double Thickness
		{
			get { return Layers.Count == 0 ? thickness : Width; }
			set { thickness = value; }
		}

		/// <summary>Reads the stored defaults (the stand-in keeps the values it has).</summary>
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}

		[field: NonSerialized]
		public event EventHandler ThicknessChanged;

		/// <summary>Scales the layers' widths in proportion so that they add up to the thickness (without layers, sets it); a layout of that thickness stays as it is.</summary>
		public virtual void AdjustLayout(double thickness)
		{
			if (thickness == Thickness)
				return;
			double width = Width;
			if (Layers.Count == 0 || width <= 0)
				this.thickness = thickness;
			else
				foreach (BaseLayer layer in Layers)
					layer.Width *= thickness / width;
			UpdateLayoutChanges();
		}

		/// <summary>A layer was edited: the layout is changed, its thickness is that of its layers, its dialog shows it anew.</summary>
		public virtual void UpdateLayoutChanges()
		{
			Changed = true;
			if (ThicknessChanged != null)
				ThicknessChanged(this, EventArgs.Empty);
			FireUpdateDialog(this);
		}

		/// <summary>Inserts a copy of the layer at <paramref name="sourceIndex"/> (and of its material) at <paramref name="targetIndex"/>.</summary>
		public virtual void InsertLayerFromIndex(int sourceIndex, int targetIndex)
		{
			BaseLayer source = Layers[sourceIndex];
			Layers.Insert(targetIndex, new BaseLayer(source.Width) { Name = source.Name, LoadBearing = source.LoadBearing, Separator = source.Separator, Material = source.Material });
			if (sourceIndex < Materials.Count && targetIndex <= Materials.Count)
				Materials.Insert(targetIndex, (Brivelin.CyAEC.Materials.AECMaterial)Materials[sourceIndex].Clone());
			UpdateLayoutChanges();
		}

		/// <summary>Swaps the layers (and their materials) at the two indices.</summary>
		public virtual void SwapLayer(int index, int otherIndex)
		{
			BaseLayer layer = Layers[index];
			Layers[index] = Layers[otherIndex];
			Layers[otherIndex] = layer;
			if (index < Materials.Count && otherIndex < Materials.Count)
			{
				Brivelin.CyAEC.Materials.AECMaterial material = Materials[index];
				Materials[index] = Materials[otherIndex];
				Materials[otherIndex] = material;
			}
			UpdateLayoutChanges();
		}

		/// <summary>Takes the layer (and its material) at the index out of the layout.</summary>
		public virtual void RemoveLayer(int index)
		{
			Layers.RemoveAt(index);
			if (index < Materials.Count)
				Materials.RemoveAt(index);
			UpdateLayoutChanges();
		}

		/// <summary>Whether the layout was changed since it was taken.</summary>
		public virtual bool Changed { get; set; }

		/// <summary>Gives the layout one material when it has none.</summary>
		public virtual void CreateDefaultMaterials()
		{
			if (Materials.Count == 0)
				Materials.Add(new Brivelin.CyAEC.Materials.AECMaterial());
		}
	}
}
