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
		public BaseLayoutProperties()
		{
		}

		public BaseLayoutProperties(Type objectType, int objectSubType)
			: base(objectType, objectSubType)
		{
		}

		/// <summary>A layout of one layer for objects of the type; createLayers says whether the layer is made.</summary>
		public BaseLayoutProperties(Type type, int subType, bool createLayers)
			: base(type, subType)
		{
			if (createLayers)
				Layers.Add(new BaseLayer(0.24));
		}

		/// <summary>A copy of the source (its layers); without a source (a dormer not built yet) the defaults.</summary>
		public BaseLayoutProperties(BaseLayoutProperties source) : base(source ?? new BaseLayoutProperties())
		{
			if (source != null)
				Layers.AddRange(source.Layers);
		}

		/// <summary>The sub type the layout was made for (its properties' <see cref="Brivelin.CyCore.BaseProperties.ObjectSubType"/>).</summary>
		public virtual int BaseObjectSubType
		{
			get { return ObjectSubType; }
		}

		/// <summary>The layers, from one side of the wall to the other.</summary>
		public List<BaseLayer> Layers { get; } = new List<BaseLayer>();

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

		public event EventHandler ThicknessChanged;

		/// <summary>Scales the layers' widths in proportion so that they add up to the thickness (without layers, sets it).</summary>
		public virtual void AdjustLayout(double thickness)
		{
			double width = Width;
			if (Layers.Count == 0 || width <= 0)
			{
				this.thickness = thickness;
				return;
			}
			foreach (BaseLayer layer in Layers)
				layer.Width *= thickness / width;
		}

		public virtual dynamic UpdateLayoutChanges(params object[] args)
		{
		    return null;
		}

		public virtual dynamic InsertLayerFromIndex(params object[] args)
		{
		    return null;
		}

		public virtual dynamic SwapLayer(params object[] args)
		{
		    return null;
		}

		public virtual dynamic RemoveLayer(params object[] args)
		{
		    return null;
		}

		public virtual dynamic Changed { get; set; }

		/// <summary>Gives the layout one material when it has none.</summary>
		public virtual void CreateDefaultMaterials()
		{
			if (Materials.Count == 0)
				Materials.Add(new Brivelin.CyAEC.Materials.AECMaterial());
		}
	}
}
