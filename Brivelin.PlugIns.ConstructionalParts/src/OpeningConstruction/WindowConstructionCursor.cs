/*
 * Places a 3D preview of a window construction under the cursor while a wall-element tool has an
 * insertion wall. Draw3D resets the visu object's transform and rotates it by the cursoring
 * window's RefNormalRotationZ. It then moves the object to the cursor point plus the tool's
 * ToggleOffset and adds it to the 3D view; with other tools or views nothing is added.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Cursor which shows a visu of the current opening
	/// </summary>
	public class WindowConstructionCursor : CursorStandard
	{
		/// <summary>
		/// Creates a WindowConstructionCursor
		/// </summary>
		/// <param name="Tool">Tool which uses the cursor</param>
		public WindowConstructionCursor(Tool Tool)
			: base(Tool, CursorType.SpecialObject)
		{
		}

		/// <summary>
		/// Overridden
		/// </summary>
		/// <param name="viewMap"></param>
		/// <param name="point"></param>
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (visuObject == null)
			{
				return;
			}
			ISceneNode sceneNode = null;
			// When there is more than one child, the last child's transform is reset as well.
			if (visuObject.ChildCount > 1)
			{
				sceneNode = visuObject.GetChild(visuObject.ChildCount - 1);
			}
			WallElementTool wallTool = tool as WallElementTool;
			ViewMap3D view = viewMap as ViewMap3D;
			BaseWindowConstruction baseWindow = null;
			if (wallTool != null && wallTool.CursoringObject != null)
			{
				baseWindow = wallTool.CursoringObject as BaseWindowConstruction;
			}
			// Drawing needs a 3D view and a wall tool that has an insertion wall; otherwise the
			// method returns without adding the object.
			if (view != null &&
				wallTool != null &&
				wallTool.InsertionWall != null)
			{
				// Reset comes before RotateZ and MoveTo, so the placement is rebuilt from the
				// reset state on each call instead of adding to the previous one.
				visuObject.TransformControl.Reset();
				if (sceneNode != null)
				{
					sceneNode.TransformControl.Reset();
				}
				if (baseWindow != null)
				{
					visuObject.TransformControl.RotateZ(baseWindow.RefNormalRotationZ);
				}
				visuObject.TransformControl.MoveTo(point + tool.ToggleOffset);
				view.AddVisuObject(visuObject);
			}
		}
	}
}
