/*
 * One-point tool that moves or rotates the grid of a solar area, the mode being fixed by
 * eCursorGridOriginType. When the area arrives, OnDataReceived stores its contour plane and its
 * grid axes in world space (kept as the "old" axes too), limits input to that plane and installs
 * an angle cursor. UpdateGridOrigin follows the cursor: in step 0 it tracks the position, in step
 * 1 the X direction. In origin mode a click applies the tracked position with the current axes. In
 * rotate mode the first click fixes the pivot and the second opens GridRotationDialog with the
 * measured angle, then applies the new axes at the grid's existing origin. ApplyData does each
 * change as one undoable regeneration with view updates suspended.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.PlugIns.SolarPlants.Flat.Tools;
using Brivelin.PlugIns.SolarPlants.Resources;

namespace GridTools
{
	internal class SetGridOriginTool : Brivelin.CyCore.Tools.ToolOnePoint
	{
		protected Plane referencePlane = null;

		/// <summary>
		/// Set only when the received object is a BaseSolarArea; UpdateGridOrigin does nothing
		/// while it is null.
		/// </summary>
		protected Brivelin.PlugIns.SolarPlants.Flat.BaseSolarArea referenceArea = null;

		private readonly eCursorGridOriginType originType;

		/// <summary>
		/// Readonly reference changed in place by CopyValuesFrom, so the object returned by Pos
		/// follows the cursor.
		/// </summary>
		private readonly Vector3 position = new Vector3();

		private Vector3 directionX = new Vector3(Vector3.unitX);

		private Vector3 directionY = new Vector3(Vector3.unitY);

		/// <summary>
		/// Axes at pick time; step 1 measures and rebuilds the rotation relative to these.
		/// </summary>
		private Vector3 directionXOld = new Vector3(Vector3.unitX);

		private Vector3 directionYOld = new Vector3(Vector3.unitY);

		/// <summary>
		/// Rotate mode uses 0 before the pivot click and 1 before the direction click; origin mode
		/// stays at 0.
		/// </summary>
		int m_Step = 0;

		/// <summary>
		/// 0 => SolarRack position
		/// 1 => rotate direction
		/// </summary>
		public int Step
		{
			get { return m_Step; }
		}
	


		/// <summary>
		/// 
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="foil"></param>
		/// <param name="type"></param>
        public SetGridOriginTool(Document doc, BFoil foil, eCursorGridOriginType type)
            : base(doc, foil, Brivelin.PlugIns.SolarPlants.Resources.Strings.strToolSetOrigin, null, ExclusiveMode.YieldToCurrentTool)
		{
			// The plane constraint pushed in OnDataReceived restricts the points instead.
			restrictToWorkingPlane = false;
			originType = type;
		}



		/// <summary>
		/// 
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="foil"></param>
		/// <param name="type"></param>
		/// <param name="undoText"></param>
		public SetGridOriginTool(Document doc, BFoil foil, eCursorGridOriginType type, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.YieldToCurrentTool)
		{
			restrictToWorkingPlane = false;
			originType = type;
		}

		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			base.ModifyCursorOnReplace(viewMap);

			// Only the document's first update view map drives the tracking; replaces from other
			// view maps are ignored.
			if (viewMap != this.document.FirstUpdatViewMap)
				return;

			UpdateGridOrigin();
		}



		public override void OnDataReceived(Tool.Result result)
		{
            if (this.resultingObject is Brivelin.PlugIns.SolarPlants.Flat.BaseSolarArea)
			{
				this.referenceArea = this.resultingObject as Brivelin.PlugIns.SolarPlants.Flat.BaseSolarArea;
				this.referencePlane = this.referenceArea.Props.Contour.GetPolygonPlane();

				// Kantenwinkel
				this.directionX = new Vector3(1, 0, 0);
				// Unit X taken through the grid's local-to-world matrix gives the grid's X axis in
				// world space; Y is done the same way.
				this.directionX.TransformDirection(this.referenceArea.Props.Grid.MatLocal2World);
				this.directionXOld = new Vector3(this.directionX);
				this.directionY = new Vector3(0, 1, 0);
				this.directionY.TransformDirection(this.referenceArea.Props.Grid.MatLocal2World);
				this.directionYOld = new Vector3(this.directionY);

				// Any earlier constraints are dropped so that picked points lie on the area's
				// plane.
				ToolConstraintStack.Clear();
				ToolConstraintStack.Push(new ToolConstraintPlane(this.referencePlane));
				cursor = new Brivelin.PlugIns.SolarPlants.Flat.Cursors.CursorOriginAngle(this, true);
			}

			base.OnDataReceived(result);
		}

		private void ApplyData(Vector3 p, Vector3 x, Vector3 y)
		{
			bool ownViewManagersWereEnabled = false;

			try
			{

				// disable other viewfeedback to avoid redraws of views, caused via ToolConstraint
				// or notifications while changes happened
				ownViewManagersWereEnabled = document.DisableAllViewMans(
					global::Brivelin.CyCore.ViewManEnableToggleFlags.Editor |
					global::Brivelin.CyCore.ViewManEnableToggleFlags.Immediate);

				// The undo entry is added before the tree is removed and the grid changed, so undo
				// can regenerate the prior state.
				Document.DocUndoManager.AddOneEntry(UndoManager.UndoType.ObjectRegeneration, this.referenceArea, undoText);

				this.referenceArea.RemoveTreeFromDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs);
				
				//Grid wird hier initialisiert!!!
				referenceArea.Props.Grid.Initialize(this.referencePlane, p, x, y);

				this.referenceArea.Rebuild(true);

				this.referenceArea.InsertTreeToDocument(Brivelin.CyAEC.Elements.TreeArgs.defaultTreeArgs, foil, true);

				// Listeners are told after the area is back in the document.
				if (this.referenceArea.AreaRebuilded != null)
                    this.referenceArea.AreaRebuilded(this.referenceArea, new EventArgs());

				return;
			}
			catch
			{
			}
			finally
			{
				// Views are re-enabled only if this call disabled them.
				if (ownViewManagersWereEnabled)
					document.EnableAllViewMans(true);
			}
		}

		private Tool.Result FirstStep()
		{
			try
			{
				// The cursor-tracked position is applied with the axes received from the grid or
				// set by the last rotation.
				ApplyData(position, directionX, directionY);
                Brivelin.PlugIns.SolarPlants.SolarPlants.UpdateSolarWidget(Brivelin.CyCore.Application.ActiveDocument);
                return Tool.Result.OK;
			}
			catch
			{
				// Failures still end the tool with OK.
				return Tool.Result.OK;
			}
		}

		private Tool.Result SecondStep()
		{
            try
            {
                // Dialog zwecks Winkeleingabe
                Tool.Result result = Tool.Result.OK;

                int step = m_Step;
                switch (step)
                {
                    case 0:
                        {
                            // Pivot fixed at this click. UpdateGridOrigin runs at once in step 1,
                            // but with the cursor on the pivot the length is 0, so the axes stay
                            // as they were.
                            m_Step = 1;

                            UpdateGridOrigin();

                            result = Tool.Result.Replacing;
                        }
                        break;
                    case 1:
                        {
                            // Kantenwinkel
                            Vector3 dirZOld = Vector3.CrossProduct(this.DirXOld, this.DirYOld);
                            // Builds the pick-time frame at the pivot so the new X direction can
                            // be expressed in it.
                            Matrix4 matNodeOld = new Matrix4();
                            matNodeOld.SetCoordinateSystem(this.Pos, this.DirXOld, this.DirYOld, dirZOld);

                            Matrix34 matOld = matNodeOld.GetMatrix34();
                            Matrix34 matInvOld = Matrix34.Invert(matOld);

                            Vector3 dir = matInvOld.MultNormalNotNormalize(this.DirX);
                            // Angle of the new X direction in the old XY plane; for example, X
                            // turned to the old Y gives dir (0,1,0) and alpha = π/2.
                            double alpha = Math.Atan2(dir.y, dir.x);

                            //Winkeleingabe auf Knopfdruck
                            GridRotationDialog dlg = new GridRotationDialog();
                            dlg.Angle = alpha;

                            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                            {
                                // Cancel resets the step and applies nothing.
                                m_Step = 0;
                                return Tool.Result.OK;
                            }
                            else
                            {
                                // The measured alpha is kept unless the dialog value differs by
                                // more than 0.001.
                                if (Math.Abs(dlg.Angle - alpha) > 0.001)
                                    alpha = dlg.Angle;
                            }
                            // Back to world space: X at alpha and Y at alpha + 90° in the old
                            // frame; alpha = 0 yields the old axes.
                            dir = new Vector3(Math.Cos(alpha), Math.Sin(alpha), 0);
                            this.directionX = matOld.MultNormalNotNormalize(dir);

                            double beta = alpha + (Math.PI / 2);

                            Vector3 dir2 = new Vector3(Math.Cos(beta), Math.Sin(beta), 0);
                            this.directionY = matOld.MultNormalNotNormalize(dir2);
                            
                            //Wird jetzt hier schon auf die Fläche angewendet
                            Vector3 p = new Vector3(referenceArea.Props.Grid.Pos);
                            // The grid keeps its current origin; only the axes change, not Pos.
                            ApplyData(p, this.directionX, this.directionY);

                            m_Step = 0;
                        }
                        break;
                    // An unexpected step value only resets the step.
                    default:
                        {
                            m_Step = 0;
                        }
                        break;
                }

                // The widget is refreshed after every step, including the first click.
                Brivelin.PlugIns.SolarPlants.SolarPlants.UpdateSolarWidget(Brivelin.CyCore.Application.ActiveDocument);
                return result;
            }
            catch
            {
                return Tool.Result.OK;
            }
		}


		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// Mode is fixed at construction: rotate goes to the two-step path, any other type sets
			// the origin in one click.
			if (this.originType == eCursorGridOriginType.rotateOrigin)
				return SecondStep();
			else
				return FirstStep();
		}

        public eCursorGridOriginType Type
		{
			 get { return this.originType; }
		}

		public Plane ReferencePlane
		{
			get { return this.referencePlane; }
		}

		public Vector3 Pos
		{
			get { return this.position; }
		}

		public Vector3 DirX
		{
			get { return this.directionX; }
		}

		public Vector3 DirXOld
		{
			get { return this.directionXOld; }
		}

		public Vector3 DirY
		{
			get { return this.directionY; }
		}

		public Vector3 DirYOld
		{
			get { return this.directionYOld; }
		}

		private void UpdateGridOrigin()
		{
			if (this.referenceArea == null || this.referencePlane == null)
				return;

			try
			{
				if (this.m_Step == 0)
				{
					// Before the pivot click, and in origin mode, the position follows the cursor.
					this.position.CopyValuesFrom(currentPoint);
				}
				else
				{
					// X points from the pivot to the cursor. Y is the negated cross product with
					// the plane normal; for example, vec (1,0,0) and normal (0,0,1) give (0,-1,0),
					// negated to (0,1,0).
					Vector3 vec = (currentPoint.Clone() as Vector3) - this.position;
					double len = vec.Length;

					// Below 1e-5 the previous axes are kept, avoiding division by a near-zero
					// length.
					if (len > 0.00001)
					{
						vec *= (1 / len);

						Vector3 axis3 = vec.CrossProduct(this.referencePlane.Normal);

						this.directionX = vec;
						this.directionY = axis3 * -1;

					}
				}
			}
			catch (Exception ex)
			{
                Brivelin.CyUtil.Logging.Log(this, ex);
			}
		}
	}
}
