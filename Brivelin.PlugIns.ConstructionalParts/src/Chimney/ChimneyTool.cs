/*
 * Places chimneys into the document at picked points. The constructor loads the stored chimney
 * properties, adding a default set if there are none. It uses them to build a preview chimney,
 * which the cursor shows as a solid with its face outlines. TransferPoint adds the toggle offset
 * to the picked point and inserts a new chimney with the preview's properties. An accepted
 * properties dialog re-applies the data and rebuilds the offsets and cursor. Deactivation disposes
 * the preview.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Operations;
using Brivelin.CyCore;
using Brivelin.CyCore.Adapters.Serializer;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.OP;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyCore.Undo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Windows.Forms;


namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	/// <summary>
	/// Summary description for ChimneyTool.
	/// </summary>
	public class ChimneyTool : ToolOnePoint
	{
		// Fields:
		protected BaseChimney cursoringObject;


		// Constructors:
		public ChimneyTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// Snapping onto existing objects is restricted to their edges.
			this.adjustAtObjectFlags = SnapOnObjectFlags.Edges;

			BasePropertiesCollList list = Application.BaseProps.FindBasePropertiesList(typeof(BaseChimney), 0);
			// An empty list gets one default properties entry, so the preview chimney below always
			// has data to build from.
			if (list.Count == 0) list.Add(new Brivelin.CyAEC.Elements.Chimney.BaseChimneyProperties(true));

			this.cursoringObject = new BaseChimney(this.document, null, list);
			// The preview's toggle offsets are registered with the tool, and ToggleOffset is later
			// added to each picked point.
			this.cursoringObject.AddToggleOffsets(this.toggleOffsets, this.MODIFICATIONS_ALL);

			this.UpdateCursor();
		}


		// Properties:
		public override BasePropertiesCollList Properties
		{
			get
			{
				// Once OnDeactivate has nulled the preview, this returns null.
				if (cursoringObject != null)
					return this.cursoringObject.Properties;
				return null;
			}
		}


		// Operations:
		protected override Result TransferPoint(Vector3 point)
		{
			// Check contract:
			base.TransferPoint(point);

			// Disable required viewmans:
			bool disabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Cursor);


			try
			{
				this.currentPoint += this.ToggleOffset;

				// The inserted chimney is built from the preview's properties, so it matches what
				// the cursor showed.
				BaseChimney chimney = new BaseChimney(this.document, this.currentPoint, this.cursoringObject.Properties, null);
				chimney.AssignWithRoof();
				this.document.Insert(chimney, this.foil, this.undoText);
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed, and the finally block still re-enables the
				// view managers that were disabled.
				Logging.Log(this, ex);
			}
			finally
			{
				// Enable something again:
				if (disabled)
					this.document.EnableAllViewMans(true);
			}

			// Return:
			return Result.Continue;
		}

		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);

			if (this.cursoringObject != null)
			{
				this.cursoringObject.Dispose();
				this.cursoringObject = null;
			}
		}

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			// Cancelled dialogs leave the preview, offsets and cursor untouched.
			if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				this.cursoringObject.ApplyDataToObject(Properties, null);

				// Offsets are cleared and rebuilt because the changed properties may yield
				// different toggle offsets.
				this.ResetToggleOffsets();
				this.cursoringObject.AddToggleOffsets(this.toggleOffsets, this.MODIFICATIONS_ALL);

				this.UpdateCursor();
			}
		}

		protected void UpdateCursor()
		{
			CursorStandard cs = this.cursor as CursorStandard;
			if (cs != null)
			{
				cs.TypeOfCursor = CursorStandard.CursorType.Solid;
				// Old outlines are cleared first, so lines from a previous preview shape do not
				// remain.
				cs.Lines3DClear();
				cs.Cursor3D = cursoringObject.GetVisualizationObject();
				foreach (CySolid.Solid solid in cursoringObject.Solids)
				{
					Poly3ExList polys = solid.FacesPolys();
					cs.Lines3DAddPolys(polys);
				}
			}
		}
	}
}
