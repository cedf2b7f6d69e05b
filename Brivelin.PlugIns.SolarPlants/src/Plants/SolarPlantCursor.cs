/*
 * Places the 3D preview of a solar plant at the cursor on a roof. Draw3D resets the visuObject's
 * transform. For the plant the RoofElementTool is currently placing, it then rotates the object to
 * the plant's reference normal and moves it to the cursor point plus the tool's toggle offset and
 * a lift along that normal.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	public class SolarPlantCursor : CursorStandard
	{
		public SolarPlantCursor(Tool tool)
			: base(tool, CursorType.Icon)
		{
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (visuObject == null)
				return;

			RoofElementTool tool = this.tool as RoofElementTool;

			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			BaseSolarPlant currentPlant = null;
			if( tool != null && tool.CursoringObject != null )
				currentPlant = tool.CursoringObject as BaseSolarPlant;

			Vector3 cursorOffset = new Vector3();
			// The object is added only when there is a 3D view and an insertion roof crease.
			// Without a plant, it is added with just the reset transform.
			if (viewMap3D != null && tool != null && tool.InsertionRoofCrease != null )
			{
				visuObject.TransformControl.Reset();
				if (currentPlant != null)
				{
					Vector3 panelsTranslate = new Vector3();
					Vector3 normalLift = new Vector3();
					BaseSolarPanelProperties panelProps = currentPlant.PanelProps;
					BaseRoofSolarPlantProperties roofPlantProps = currentPlant.ExtendedProps as BaseRoofSolarPlantProperties;
					if( roofPlantProps != null )
					{
						roofPlantProps.CursorOffset = cursorOffset;

						if (panelProps != null)
						{
							// The lift along the normal is half the panel depth plus OffsetZ, plus
							// ParentDepthOffset for facesheet panels, plus DepthOffset. For
							// example, depth 0.04 and OffsetZ 0.1 with no other offsets gives 0.02
							// + 0.1 = 0.12.
							double xOffset = 0.5 * panelProps.Depth;
							xOffset += roofPlantProps.OffsetZ;

							if (panelProps.PositionType == BaseRoofPanelProperties.RoofPanelPositionType.Facesheet)
								xOffset += currentPlant.ParentDepthOffset;

							xOffset += panelProps.DepthOffset;

							// Rotating the default-constructed offset and reading its translation
							// back yields panelsTranslate. The reset that follows keeps this probe
							// out of the final transform.
							visuObject.TransformControl.MoveTo(cursorOffset);
							visuObject.TransformControl.RotateX(currentPlant.RefNormalRotationXY);
							visuObject.TransformControl.RotateZ(currentPlant.RefNormalRotationZ);
							panelsTranslate = visuObject.TransformControl.ExtractTranslate();
							visuObject.TransformControl.Reset();

							Vector3 translate = currentPlant.RefNormal * xOffset;
							normalLift = translate;
							visuObject.TransformControl.MoveBy(translate);
						}
					}

					visuObject.TransformControl.RotateX(currentPlant.RefNormalRotationXY);
					visuObject.TransformControl.RotateZ(currentPlant.RefNormalRotationZ);
					// If either the panel or the roof properties are missing, panelsTranslate and
					// normalLift stay default-constructed.
					visuObject.TransformControl.MoveTo(point + tool.ToggleOffset + panelsTranslate + normalLift);
				}

				viewMap3D.AddVisuObject(visuObject);
			}
		}
	}
}
