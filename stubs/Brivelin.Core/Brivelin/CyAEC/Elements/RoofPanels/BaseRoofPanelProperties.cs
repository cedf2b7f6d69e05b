// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Controls;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// The properties of a panel laid on a roof (solar module, roof panel): its size, its 3D object
	/// file with the product details and data sheet, its kind, position and orientation.
	/// </summary>
	[Serializable]
	public class BaseRoofPanelProperties : AECProperties
	{
		/// <summary>The kinds of panels.</summary>
		public enum RoofPanelType
		{
			Generic,
			Module,
			Photovoltaic,
			FlatPanel,
			/// <summary>The module a mounting system lays on the roof, as the yield evaluation names it.</summary>
			FlatRoofPanel = Module,
			RigidPanel
		}

		/// <summary>Where a panel lies on the roof.</summary>
		public enum RoofPanelPositionType
		{
			OnRoof,
			Facesheet
		}

		public BaseRoofPanelProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		public BaseRoofPanelProperties(BaseRoofPanelProperties source) : base(source)
		{
			Width = source.Width;
			Height = source.Height;
			Depth = source.Depth;
			DepthOffset = source.DepthOffset;
			ObjectFile = source.ObjectFile;
			FileInfo = source.FileInfo;
			PdfChunk = source.PdfChunk;
			PanelType = source.PanelType;
			PositionType = source.PositionType;
			Orientation = source.Orientation;
		}

		protected BaseRoofPanelProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			width = info.GetDouble("Width");
			height = info.GetDouble("Height");
			depth = info.GetDouble("Depth");
			DepthOffset = info.GetDouble("DepthOffset");
			objectFile = info.GetString("ObjectFile");
			PanelType = (RoofPanelType)info.GetValue("PanelType", typeof(RoofPanelType));
			PositionType = (RoofPanelPositionType)info.GetValue("PositionType", typeof(RoofPanelPositionType));
			Orientation = (PanelOrientation)info.GetValue("Orientation", typeof(PanelOrientation));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Width", width);
			info.AddValue("Height", height);
			info.AddValue("Depth", depth);
			info.AddValue("DepthOffset", DepthOffset);
			info.AddValue("ObjectFile", objectFile);
			info.AddValue("PanelType", PanelType);
			info.AddValue("PositionType", PositionType);
			info.AddValue("Orientation", Orientation);
		}

		/// <summary>The panel's width (across the roof's slope), height (up the slope) and thickness.</summary>
		public double Width { get { return width; } set { width = value; } }

		public double Height { get { return height; } set { height = value; } }

		public double Depth { get { return depth; } set { depth = value; } }

		protected double width = 1.0;
		protected double height = 1.6;
		protected double depth = 0.04;

		/// <summary>The distance of the panel above the roof surface.</summary>
		public double DepthOffset { get; set; }

		/// <summary>The panel's 3D object file; a path marked relative ("*\\...") lies in the modules' folder.</summary>
		public string ObjectFile
		{
			get
			{
				if (!Brivelin.CyUtil.IO.PathListItem.IsRelativePath(objectFile))
					return objectFile;
				string path = Brivelin.CyUtil.IO.IOManager.IOCategories[AECCategoryType.Module].DefaultPaths.GetAbsolutePath(objectFile);
				return path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			}
			set { objectFile = value; }
		}

		protected string objectFile = string.Empty;

		/// <summary>The product details of the object file (null: none).</summary>
		public IProductDetails FileInfo { get; set; }

		/// <summary>The data sheet of the product (null: none).</summary>
		public byte[] PdfChunk { get; set; }

		public RoofPanelType PanelType { get; set; }

		public RoofPanelPositionType PositionType { get; set; }

		public PanelOrientation Orientation { get; set; }

		/// <summary>
		/// Takes the product details of a loaded 3D object. The details a catalogue object carries
		/// are read by the catalogue engine; here the object brings none, so the panel keeps none.
		/// </summary>
		public void UpdateObjectFileInfoFromSceneNode(ISceneNode sceneNode)
		{
			FileInfo = null;
			PdfChunk = null;
		}
	}
}
