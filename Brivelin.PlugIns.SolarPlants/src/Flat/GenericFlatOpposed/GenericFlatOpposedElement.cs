using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.Flat.FlatBase;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;
using Brivelin.PlugIns.SolarPlants.Resources;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed {
	/// <summary>
	/// CLass GenericFlatOpposedElement
	/// </summary>
	[Serializable]
	public class GenericFlatOpposedElement : FlatRoofElementBase {
		/// <summary>
		/// These static members are shared by every instance and are reset only through
		/// ResetStaticMembers.
		/// </summary>
		internal static string standFile = "";
		internal static string profileFile = "";
		// module object file whose 2D drawing standLine holds
		internal static string g_objectFile = "";
		// 2D drawing of a module used as template for each placed module
		internal static V2DObjectList standLine;

		/// <summary>
		/// Reset static member of the class
		/// </summary>
		internal static void ResetStaticMembers() {
			standFile = "";
			profileFile = "";
			// standLine must be set again before RebuildVisuObject runs, since it is cloned for
			// each module there.
			standLine = null;
		}

		/// <summary>Constructor for objects directly created from plant plugins.</summary>
		/// <param name="doc"> document for dynamicly creating generic solar area</param>
		/// <param name="props"> props for which this element is to be instantiated</param>
		public GenericFlatOpposedElement(Document doc, SolarModulRowProperties props)
					: base(doc, props) {}

		/// <summary>Copying constructor</summary>
		/// <param name="source"> The instance from whoch all members are copied</param>
		public GenericFlatOpposedElement(GenericFlatOpposedElement source)
					: base(source) {
		}

		/// <summary>De-serializing constructor</summary>
		/// <param name="info"> serialization data of the element</param>
		/// <param name="context"> serialization context</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public GenericFlatOpposedElement(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#region Implementation of ICloneable
		/// <summary>Clone method</summary>
		/// <returns> Full copy of Generic Flat Opposed element</returns>
		public override Object Clone() {
			GenericFlatOpposedElement newElem = new GenericFlatOpposedElement(this);
			// A clone gets a new object identity, while CloneUndo keeps the old one so undo can
			// match the same object.
			newElem.objectGuid = Guid.NewGuid();
			return newElem;
		}

		/// <summary>Clone for undo purposes</summary>
		/// <returns> Copy of Generic Flat Opposed element</returns>
		public override object CloneUndo() {
			return new GenericFlatOpposedElement(this);
		}
		#endregion

		/// <summary>returns localized type name</summary>
		/// <param name="nameCase">eg. TypeNameCase.Genitive, TypeNameCase.Plural</param>
		/// <returns> typename, in our case: Generic Flat Opposed</returns>
		public override string GetTypeName(Brivelin.CyGUI.Base.TypeNameCase nameCase) {
			switch(nameCase) {
			case Brivelin.CyGUI.Base.TypeNameCase.Plural:
				return Strings.strGenericFlatRoofPlural;
			case Brivelin.CyGUI.Base.TypeNameCase.Genitive:
				return Strings.strGenericFlatRoofGenitive;
			default:
				return Strings.strGenericFlatRoofSingular;
			}
		}

		/// <summary>
		/// Only the first view that has a 3D view manager is checked; with none, the subtype counts
		/// as visible.
		/// </summary>
		bool IsSubTypeVisible(int id) {
			ViewMan3D viewMan = null;
			if(objectDocument != null) {
				foreach(IView v in objectDocument.Views) {
					viewMan = v.ViewMap.ViewMan as ViewMan3D;
					if(viewMan != null) {
						break;
					}
				}
			}
			return viewMan == null || viewMan.ViewVisibilities.IsObjectSubTypeVisible(this, id);
		}

		/// <summary>
		/// 3D version of the stand lines is produced by this method.
		/// Each axis line is moved by the profile offset, a second line is added at the far side of the field,
		/// and a profile solid is created for each line and added to the scene.
		/// </summary>
		/// <param name="props"> Area properties for creating the solid items</param>
		/// <param name="standCoordinations"> Axis lines for which the 3d profiles will be produced</param>
		void CreateStandSolidArea(GenericFlatOpposedProperties props, Line3[] standCoordinations) {
			if(standCoordinations == null) {
				return;
			}
			if(props == null || visualizationObject == null) {
				return;
			}
			if(!IsSubTypeVisible(1)) {
				return;
			}
			double diameter = 0;
			// The profile is shifted by half its height in y and half its width in z, so the line
			// runs along the profile centre.
			Vector3 profileOffset = new Vector3(0.0, props.ProfileHeightH / 2, props.ProfileWidthH / 2);
			// The second profile lies one field depth on, less the full profile height, so both
			// profiles stay inside the field.
			Vector3 between = new Vector3(0.0, (props.FieldSize.y - (profileOffset.y * 2)), 0);
			SolidCollList solids = new SolidCollList();
			foreach(Line3 line in standCoordinations) {
				Line3List lineList = new Line3List();
				// low is the direction and length of the axis line; both profile lines reuse it so
				// they are parallel and equally long.
				Vector3 low = line.p2 - line.p1;
				// z is set to zero so the profiles always start from the grid plane.
				Vector3 beam = new Vector3(line.p1.x, line.p1.y, 0) + profileOffset;
				Vector3 low2 = beam + low;
				Vector3 beam2 = beam + between;
				Vector3 high = beam2 + low;
				Line3 line2 = new Line3(beam, low2);
				Line3 line3 = new Line3(beam2, high);
				lineList.Add(line2);
				lineList.Add(line3);
				foreach(Line3 axisLin in lineList) {
					Solid obj = props.CreateProfileSolid(axisLin, diameter);
					if(obj != null) {
						solids.Add(obj);
					}
				}
			}
			// Each geometry object will be added to scene.
			foreach(Solid solid in solids) {
				ISceneNode axisNode = solid.VisualizationObject((IMaterialList)visualizationMaterials);
				visualizationObject.AddChild(axisNode);
			}
		}

		/// <summary>
		/// Rebuilds the visualization object and adds the PV modules of the row in both opposed orientations,
		/// their 2D drawings and the stand profiles of the row.
		/// </summary>
		protected override void RebuildVisuObject() {
			SolarModulRowProperties rowProps = RowProps;
			// An already filled visualization object is not rebuilt; it has to be cleared first to
			// force new geometry.
			if(rowProps == null || visualizationObject == null || visualizationObject.ChildCount > 0) {
				return;
			}
			BaseSolarArea solarArea = ParentAreaElement;
			if(solarArea == null) {
				return;
			}
			SolarAreaProperties areaProps = solarArea.Props;
			if(areaProps == null) {
				return;
			}
			GenericFlatOpposedProperties props = solarArea.IPlantProperties as GenericFlatOpposedProperties;
			if(props == null) {
				return;
			}
			GenericFlatOpposedGrid specificGrid = areaProps.Grid as GenericFlatOpposedGrid;
			if(specificGrid == null) {
				return;
			}

			// The 2D replacement is cleared only after all checks pass, so an early return keeps
			// the old drawing.
			replacement2D.Clear();
			// get number of fields on grid
			int countX = specificGrid.FieldCountX;
			int countY = specificGrid.FieldCountY;
			if(countX == 0 || countY == 0) {
				// An empty element
				return;
			}
			// check index for getting right row with props.RowIndex
			if(rowProps.RowIndex >= countY) {
				return;
			}
			// get reference of gridrow with props.RowIndex
			GridRow gridRow = specificGrid.GridRows[rowProps.RowIndex];

			// get rotation and offset of the solar module
			double simpleModulRotation = 0.0;
			ISceneNode module = props.SolarModule;
			// The module is offset by half its depth, or by half its width when turned to
			// landscape, so it stands on the field edge.
			double halfTotalOffset = module.WorldBounds.BoxDepth * 0.5;
			if(props.ModuleOrientation == eModulOrientation.horizontal) {
				simpleModulRotation = Math.PI * 0.5;
				halfTotalOffset = module.WorldBounds.BoxWidth * 0.5;
			}
			// The Matrix is nessesary to rotate and move the modules in the right space of FieldSize
			double offsetZ = props.ProfileHeightH;
			// Steps apply left to right: lift onto the plane, turn for landscape, shift to the
			// edge, then tilt by ModuleSlope in degrees.
			Matrix4 transMatrix = Matrix4.Translation(0, 0, 0.5*module.WorldBounds.BoxHeight)
								* Matrix4.RotationZ(simpleModulRotation)
								* Matrix4.Translation(0, halfTotalOffset, 0)
								* Matrix4.RotationX(-props.ModuleSlope*Math.PI/180);
			// Create matrix for the opposed module
			Matrix4 transAxialMatrix= Matrix4.Translation(0, 0, 0.5*module.WorldBounds.BoxHeight)
								* Matrix4.RotationZ(simpleModulRotation)
								* Matrix4.Translation(0, halfTotalOffset, 0)
								* Matrix4.RotationX(-props.ModuleSlope*Math.PI/180)
								* Matrix4.Rotation(new Vector3(0,2*halfTotalOffset*Math.Cos(props.ModuleSlope*Math.PI/180)+props.RidgeDistance/2,0),Vector3.unitZ,Math.PI);
			// builds the solar modules and adds clone objects to the 2D list.
			for (int fieldColumn = 0; fieldColumn < countX; ++fieldColumn) {
				int modulefield = rowProps.RowIndex;
				if (specificGrid.Fields[fieldColumn, modulefield].PlaceModule) {
					// fixing grid spacing
					Vector2 gridPoint = specificGrid.GetGridFieldPoint(fieldColumn, modulefield);
					gridPoint.y -= 0.5*props.FieldSize.y;

					// We need to use the module as reference since it might (or not)
					// be changed (added odd width) by the grid field result.
					// All right, we clone the module of the area props.
					module = (ISceneNode)props.SolarModule.Clone();
					Matrix4 moduleMatrix = transMatrix * Matrix4.Translation(gridPoint.x, gridPoint.y, offsetZ);
					module.LocalTransform.Transform(moduleMatrix);
					// Get module 2D drawing and move it to the right place
					V2DObjectList module2dObjList = standLine.Clone() as V2DObjectList;
					module2dObjList.Transform(moduleMatrix);
					foreach (V2DObject v2dObj in module2dObjList) {
						// Assignable fields draw with module line properties, all others with
						// system line properties.
						v2dObj.LineProps = specificGrid.Fields[fieldColumn, rowProps.RowIndex].IsAssignable ? areaProps.ModuleLineProps
								                                             : areaProps.SystemLineProps;
					}
					visualizationObject.AddChild(module);
					replacement2D.AddRange(module2dObjList);

					// opposed module
					ISceneNode module45 = (ISceneNode)props.SolarModule.Clone();
					Matrix4 moduleMatrix45 = transAxialMatrix * Matrix4.Translation(gridPoint.x, gridPoint.y, offsetZ);
					module45.LocalTransform.Transform(moduleMatrix45);

					// Get module 2D drawing and move it to the right place
					V2DObjectList module2dObjList45 = standLine.Clone() as V2DObjectList;
					module2dObjList45.Transform(moduleMatrix45);
					foreach (V2DObject v2dObj in module2dObjList45) {
						v2dObj.LineProps = specificGrid.Fields[fieldColumn, rowProps.RowIndex].IsAssignable ?
														areaProps.ModuleLineProps
														: areaProps.SystemLineProps;
						}

					visualizationObject.AddChild(module45);
					replacement2D.AddRange(module2dObjList45);
				}
			}

			// Create the stand profiles of this row
			CreateStandSolidArea(props, gridRow.AxisCoords);

			// All geometry is built in grid-local space and moved to world space once at the end,
			// for the 3D scene and the 2D drawing alike.
			visualizationObject.TransformControl.SetTransform(specificGrid.LocalToWorldTransformation);

			// transform replacement_2d
			replacement2D.Transform(specificGrid.LocalToWorldTransformation);
		} // RebuildVisuObject


	} // public class GenericFlatOpposedElement : FlatRoofElementBase
} // namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed
