using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Places a dormer with one point: the point picks the roof section and the dormer's position on
	/// it; the dormer's dialog is shown and on OK the dormer goes into the roof and the foil.
	/// </summary>
	public abstract class DormerToolOnePoint : DormerToolBase
	{
		protected DormerToolOnePoint(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, eDormerTypes dormerType)
			: base(doc, foil, undoText, cursor, exclusiveMode, dormerType)
		{
			if (this.cursor == null)
				this.cursor = new CursorDormer(this);
			// The dormer placed takes a copy of the registered properties (the sections it is built from are its own).
			DormerShapeProperties registered = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), (int)dormerType, typeof(DormerShapeProperties)) as DormerShapeProperties;
			dormerProps = registered != null ? new DormerShapeProperties(registered) : new DormerShapeProperties(dormerType);
			// As the two-point tool does, so there are always materials.
			if (dormerProps.Materials.Count == 0)
				dormerProps.CreateDefaultMaterials();
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add(DormerProps);
				list.AddRange(WallProps);
				list.AddRange(LayoutProps);
				return list;
			}
		}

		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			mCurrentSection = PickRoofSection(viewMap, new System.Drawing.Point(e.X, e.Y), ref currentPoint);
			CursorFaces = mCurrentSection != null ? CreateTheCursor(mCurrentSection, currentPoint) : null;
			return Result.Continue;
		}

		public override void SetStatusbarText()
		{
			Brivelin.CyCore.Application.StatusbarText = undoText;
		}

		/// <summary>A point: the section under it and the dormer there, shown in its dialog, inserted on OK.</summary>
		protected override Result TransferPoint(Vector3 point)
		{
			Vector3 hit = new Vector3(point);
			IViewMap map = currentViewMap;
			mCurrentSection = map != null ? PickRoofSection(map as IViewMapGeo, map.WCtoDC(point), ref hit) : null;
			if (mCurrentSection == null)
				return Result.Continue;

			Line3 edge = mCurrentSection.ReferenceEdge;
			Vector3 dir = edge.p2 - edge.p1;
			Vector2 local = (Matrix34.Translation(-edge.p1.x, -edge.p1.y, -edge.p1.z) * Matrix34.RotationZ(Util.Atan2(dir.y, dir.x))).MultPointUV(hit.x, hit.y, 0.0);
			DormerProps.ParentSection = mCurrentSection;
			DormerProps.LocalPosition = local;
			BaseDormer dormer = NewDormer(local, mCurrentSection, Properties, false);
			if (dormer == null)
				return Result.Continue;
			CyTreeDialog dlg = new CyTreeDialog(DialogCreateFlags.Ok | DialogCreateFlags.Cancel);
			if (DialogResult.OK != dlg.ShowDialog(currentViewMap?.View as Form, dormer))
			{
				dormer.Dispose();
				return Result.Finished;
			}
			AECElement section = dormer.GetSectionElement(mCurrentSection);
			if (section != null)
			{
				dormer.InsertIntoRoof(section);
				document.Insert(dormer, foil, undoText);
				CreateSufaceBuffer();
			}
			return Result.Finished;
		}
	}
}
