/*
 * Builds the 3D scene and 2D plan symbols for one row of a generic flat-roof solar plant from the
 * grid data that GenericFlatGrid computes. RebuildVisuObject reads the parent area's
 * GenericFlatProperties and GenericFlatGrid and takes the row's stand points and axis lines. It
 * then adds a cloned stand node per stand point and a cloned module node plus 2D symbol per field
 * that places a module. AddAxisProfiles adds the mounting profiles along each axis. The static
 * symbol and cached file names are shared by every instance until ResetCache clears them.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyPlugIn;
using Brivelin.CyPlugIn.Interfaces;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.FlatBase;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;
using Brivelin.PlugIns.SolarPlants.Resources;
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard
{
	[Serializable]
	public class GenericFlatElement : FlatRoofElementBase
	{
		/// <summary>
		/// Template 2D module symbol shared by all instances. RebuildVisuObject clones and
		/// transforms it once per module field, so it must be set before a rebuild reaches a field
		/// with a module.
		/// </summary>
		internal static V2DObjectList moduleSymbol2D;

		public GenericFlatElement(Document doc, SolarModulRowProperties props) : base(doc, props)
		{
		}

		public GenericFlatElement(GenericFlatElement source) : base(source)
		{
		}

		public GenericFlatElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// A copy gets a fresh objectGuid, so it is a distinct object in the document.
		/// </summary>
		public override object Clone()
		{
			GenericFlatElement obj = new GenericFlatElement(this);
			obj.objectGuid = Guid.NewGuid();
			return obj;
		}

		/// <summary>
		/// Keeps the source's objectGuid so an undo snapshot still refers to the same object.
		/// </summary>
		public override object CloneUndo()
		{
			return new GenericFlatElement(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return nameCase switch
			{
				TypeNameCase.Plural => Strings.strGenericFlatRoofPlural, 
				TypeNameCase.Genitive => Strings.strGenericFlatRoofGenitive, 
				_ => Strings.strGenericFlatRoofSingular, 
			};
		}

		/// <summary>
		/// Clears the static caches shared by every element.
		/// </summary>
		internal static void ResetCache()
		{
			cachedStandFile = "";
			cachedObjectFile = "";
			moduleSymbol2D = null;
		}

		internal static string cachedStandFile = "";

		internal static string cachedObjectFile = "";

		/// <summary>
		/// Asks the first view whose manager is a ViewMan3D. With no document or no 3D view, every
		/// subtype counts as visible.
		/// </summary>
		private bool IsSubTypeVisible(int subType)
		{
			ViewMan3D viewMan3D = null;
			if (objectDocument != null)
			{
				foreach (IView view in objectDocument.Views)
				{
					viewMan3D = view.ViewMap.ViewMan as ViewMan3D;
					if (viewMan3D != null)
					{
						break;
					}
				}
			}
			if (viewMan3D != null)
			{
				return viewMan3D.ViewVisibilities.IsObjectSubTypeVisible(this, subType);
			}
			return true;
		}

		/// <summary>
		/// Adds two parallel profile solids per axis line, but only when sub-type 1 is visible.
		/// Example: with ModuleSlope 20, profileTilt is (90 − 20)° = 70°, about 1.2217 rad.
		/// </summary>
		private void AddAxisProfiles(GenericFlatProperties plantProps, GridFlex grid, Line3[] axisCoords)
		{
			if (axisCoords != null && plantProps != null && visualizationObject != null && IsSubTypeVisible(1))
			{
				double profileTilt = (0.0 - (plantProps.ModuleSlope - 90.0)) * (Math.PI / 180.0);
				// Both offsets are rotated by −ModuleSlope about X, so the profiles follow the
				// module tilt.
				Matrix34 matrix = Matrix34.RotationX((0.0 - plantProps.ModuleSlope) * (Math.PI / 180.0));
				Vector3 profileOffset = new Vector3(0.0, plantProps.ProfileHeightH / 2.0, plantProps.ProfileWidthH / 2.0);
				Vector3 secondProfileOffset = new Vector3(0.0, plantProps.AxisDistance, 0.0);
				profileOffset = matrix.MultNormalNotNormalize(profileOffset);
				secondProfileOffset = matrix.MultNormalNotNormalize(secondProfileOffset);
				SolidCollList solidCollList = new SolidCollList();
				foreach (Line3 line in axisCoords)
				{
					Line3List profileAxes = new Line3List();
					Vector3 axisDirection = line.p2 - line.p1;
					// The axis line is shifted from z 0 up to StandHeight1 plus the rotated
					// half-height and half-width offset. The second profile is displaced by the
					// rotated AxisDistance.
					Vector3 firstStart = new Vector3(line.p1.x, line.p1.y, plantProps.StandHeight1) + profileOffset;
					Vector3 firstEnd = firstStart + axisDirection;
					Vector3 secondStart = firstStart + secondProfileOffset;
					Vector3 secondEnd = secondStart + axisDirection;
					Line3 firstProfileAxis = new Line3(firstStart, firstEnd);
					Line3 secondProfileAxis = new Line3(secondStart, secondEnd);
					profileAxes.Add(firstProfileAxis);
					profileAxes.Add(secondProfileAxis);
					foreach (Line3 profileAxis in profileAxes)
					{
						Solid solid = plantProps.CreateProfileSolid(profileAxis, profileTilt);
						// A null solid from CreateProfileSolid is skipped, not added.
						if (solid != null)
						{
							solidCollList.Add(solid);
						}
					}
				}
				foreach (Solid profileSolid in solidCollList)
				{
					ISceneNode iSceneNode = profileSolid.VisualizationObject(visualizationMaterials);
					visualizationObject.AddChild(iSceneNode);
				}
			}
		}

		/// <summary>
		/// Builds the row only into an empty visualization node. If it already has children,
		/// nothing is rebuilt. Any missing row properties, parent area, area properties, plant
		/// properties or grid also returns early.
		/// </summary>
		protected override void RebuildVisuObject()
		{
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps == null || visualizationObject == null || visualizationObject.ChildCount != 0)
			{
				return;
			}
			BaseSolarArea parentAreaElement = ParentAreaElement;
			if (parentAreaElement == null)
			{
				return;
			}
			SolarAreaProperties props = parentAreaElement.Props;
			if (props == null)
			{
				return;
			}
			if (!(parentAreaElement.IPlantProperties is GenericFlatProperties genericFlatProperties))
			{
				return;
			}
			if (!(props.Grid is GenericFlatGrid genericFlatGrid))
			{
				return;
			}
			((V2DObjectCollList)replacement2D).Clear();
			int fieldCountX = genericFlatGrid.FieldCountX;
			int fieldCountY = genericFlatGrid.FieldCountY;
			// An empty grid, or a row index beyond the grid's rows, leaves the 2D replacement
			// cleared and adds no 3D children.
			if (fieldCountX == 0 || fieldCountY == 0 || rowProps.RowIndex >= fieldCountY)
			{
				return;
			}
			GridRow gridRow = genericFlatGrid.GridRows[rowProps.RowIndex];
			if (gridRow.StandCoords != null)
			{
				for (int i = 0; i < gridRow.StandCoords.Length; i++)
				{
					Vector2 vector = gridRow.StandCoords[i];
					ISceneNode iSceneNode = genericFlatProperties.NodeStand.Clone() as ISceneNode;
					// Each stand clone is lifted by half its bounding-box height on top of its 2D
					// stand point.
					iSceneNode.LocalTransform.Move(vector.x, vector.y, 0.5 * iSceneNode.WorldBounds.BoxHeight);
					visualizationObject.AddChild(iSceneNode);
				}
			}
			if (!props.DefaultDirY)
			{
				Matrix4.RotationZ(Math.PI / 2.0);
			}
			double moduleRotationZ = 0.0;
			// Horizontal orientation turns the module 90° about Z before the slope rotation.
			if (genericFlatProperties.ModuleOrientation == eModulOrientation.horizontal)
			{
				moduleRotationZ = Math.PI / 2.0;
			}
			// Modules sit at the mean of the two stand heights. For example, heights 0.3 and 0.9
			// give 0.6.
			double moduleHeight = (genericFlatProperties.StandHeight1 + genericFlatProperties.StandHeight2) / 2.0;
			ISceneNode moduleNode = genericFlatProperties.SolarModule;
			// Shared per-module transform: a lift of half the module height plus ProfileHeightH,
			// the Z turn and the −ModuleSlope tilt about X. Each field then adds its own
			// translation to the grid point.
			Matrix4 matrix = Matrix4.Translation(0.0, 0.0, 0.5 * moduleNode.WorldBounds.BoxHeight + genericFlatProperties.ProfileHeightH) * Matrix4.RotationZ(moduleRotationZ) * Matrix4.RotationX((0.0 - genericFlatProperties.ModuleSlope) * (Math.PI / 180.0));
			for (int j = 0; j < fieldCountX; j++)
			{
				int rowIndex = rowProps.RowIndex;
				if (!genericFlatGrid.Fields[j, rowIndex].PlaceModule)
				{
					continue;
				}
				Vector2 gridFieldPoint = genericFlatGrid.GetGridFieldPoint(j, rowIndex);
				moduleNode = genericFlatProperties.SolarModule.Clone() as ISceneNode;
				Matrix4 fieldTransform = matrix * Matrix4.Translation(gridFieldPoint.x, gridFieldPoint.y, moduleHeight);
				moduleNode.LocalTransform.Transform(fieldTransform);
				V2DObjectList symbol = moduleSymbol2D.Clone() as V2DObjectList;
				((V2DObjectCollList)symbol).Transform(fieldTransform);
				foreach (V2DObject item in symbol)
				{
					// Assignable fields draw with the area's module line properties, and the
					// others with its system line properties.
					item.LineProps = (genericFlatGrid.Fields[j, rowProps.RowIndex].IsAssignable ? props.ModuleLineProps : props.SystemLineProps);
				}
				visualizationObject.AddChild(moduleNode);
				((V2DObjectCollList)replacement2D).AddRange(symbol);
			}
			AddAxisProfiles(genericFlatProperties, genericFlatGrid, gridRow.AxisCoords);
			// Stands, modules and profiles are built in grid-local coordinates. The grid's
			// local-to-world transform is applied last, to the 3D node and to the 2D symbols
			// alike.
			visualizationObject.TransformControl.SetTransform(genericFlatGrid.LocalToWorldTransformation);
			((V2DObjectCollList)replacement2D).Transform(genericFlatGrid.LocalToWorldTransformation);
		}
	}
}
