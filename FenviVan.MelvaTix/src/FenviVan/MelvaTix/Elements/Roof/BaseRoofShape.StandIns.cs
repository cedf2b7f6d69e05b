using Brivelin.CyNcStruct;
using Brivelin.CyMath.Collections;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	// The members that the files of BaseRoofShape use and none of them holds.
	public partial class BaseRoofShape
	{
		protected BaseObjectCollList zj;

		/// <summary>
		/// Gives each crease of the roof (not of its dormers) one roof surface element per surface the roof engine computed
		/// for it (a verge none), each holding its surface, as AssignSurfacesFromCreases(AECRoofElement) pairs them.
		/// </summary>
		public static void AssignSurfacesFromCreases(BaseRoofShape baseRoofShape)
		{
			foreach (BaseRoofCrease crease in baseRoofShape.FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape)))
			{
				Poly3List polies = crease.CreaseProperties.Data.IsVerge ? new Poly3List() : crease.CreaseProperties.Data.GetSurfaces();
				BaseObjectCollList surfaces = CreaseSurfaces(crease);
				for (int i = surfaces.Count - 1; i >= polies.Count; i--)
					crease.RemoveChildElement((AECElement)surfaces[i], false);
				for (int i = 0; i < polies.Count; i++)
				{
					BaseRoofSurface surface = i < surfaces.Count ? (BaseRoofSurface)surfaces[i] : new BaseRoofSurface(baseRoofShape.Document, new RoofSurfaceProperties(), null);
					surface.RoofSurface = polies[i] as CyRoofSurface;
					if (i >= surfaces.Count)
						crease.AddChildElement(surface, false);
					surface.ConstructSolidGeometry();
				}
			}
		}

		/// <summary>The crease's roof surfaces: its wind zones, which derive from BaseRoofSurface, left out.</summary>
		internal static BaseObjectCollList CreaseSurfaces(BaseRoofCrease crease)
		{
			BaseObjectCollList surfaces = crease.FindChildren(typeof(BaseRoofSurface), false);
			foreach (IBaseObject zone in crease.FindChildren(typeof(RoofWindZoneElement), false))
				surfaces.Remove(zone);
			return surfaces;
		}

		/// <summary>The section and crease links of the roof's data (SetSectionParents(AECRoofElement), which calls with the roof reach through this overload).</summary>
		public static void SetSectionParents(BaseRoofShape baseRoofShape)
		{
			SetSectionParents((AECRoofElement)baseRoofShape);
		}

		/// <summary>
		/// Shows the roof's section elements see-through where they are the given section (its BaseObjectReference),
		/// opaque otherwise; true when the section was found among them.
		/// </summary>
		public virtual bool SetTransparent(RoofSection section)
		{
			Section sectionData = section as Section;
			bool found = false;
			foreach (IBaseObject item in FindChildren(typeof(BaseRoofSection), true))
			{
				BaseRoofSection roofSection = (BaseRoofSection)item;
				bool inSection = sectionData != null && roofSection.ObjectGuid == sectionData.BaseObjectReference;
				found |= inSection;
				Brivelin.CyVisu.Public.ISceneNode node = roofSection.GetVisualizationObject();
				if (node != null)
					node.Transparent = inSection;
			}
			return found;
		}

		/// <summary>Adds the chimney to the roof's references, or removes it with remove.</summary>
		public virtual void SetReferenceToChimney(BaseChimney ch, bool remove)
		{
			if (remove)
				RemoveReferenceTo(ch);
			else
				AddReferenceTo(ch);
		}

		// Timber generation: the roof engine places obstacles for the free timber work; its stand-in places none.
		public virtual void CreateObstacles(RoofStructureAutomatic roofStructureAutomatic)
		{
		}

		// Rendering: the visual materials are the renderer's; the stand-in keeps none.
		public virtual void CloneAndUpdateVisuMaterials()
		{
		}

		/// <summary>Gives the roof's properties the default materials its beams take by index (UpdateBeamMaterial, tie pieces); the visual ones are the renderer's.</summary>
		public virtual void InitMaterials()
		{
			if (ShapeProps != null)
				ShapeProps.CreateDefaultMaterials();
		}

		/// <summary>The chimneys of the current building (CollectChimneys).</summary>
		public virtual void FindChimneys(ref BaseObjectCollList chimneys)
		{
			CollectChimneys(ref chimneys);
		}

		/// <summary>The roof's document.</summary>
		public virtual Document mDoc
		{
			get { return Document; }
		}

		/// <summary>Links an inserted section's data to the dormer, as the roof does for its own (SetSectionParent).</summary>
		public static void OnInsert(IAECElement childElement, BaseDormerShape baseDormerShape)
		{
			SetSectionParent(childElement, baseDormerShape);
		}

		/// <summary>Points the clone's section data at the clone's own sections (their new guids), paired by index with the source's.</summary>
		public static void SetNewGuids(BaseDormerShape clone, BaseDormerShape source)
		{
			if (clone != null)
				RestoreSectionReferences(clone, source);
		}

		/// <summary>The element if it is this roof or one of its ancestors; null otherwise.</summary>
		public virtual AECElement FindParent(AECElement e)
		{
			for (IBaseObject p = this; p != null; p = p.Parent)
			{
				if (p == e)
					return e;
			}
			return null;
		}

		/// <summary>Points the dormer's properties at its front, left and right sections (its sections in that order).</summary>
		public static void SetRoofPropertyHandles(BaseDormerShape baseDormerShape)
		{
			DormerBaseProperties props = baseDormerShape.DormerProperties;
			BaseObjectCollList sections = baseDormerShape.FindChildren(typeof(BaseRoofSection), false);
			if (props == null || sections.Count < 3)
			{
				return;
			}
			props.SecFront = ((BaseRoofSection)sections[0]).SectionProperties.Data;
			props.SecLeft = ((BaseRoofSection)sections[1]).SectionProperties.Data;
			props.SecRight = ((BaseRoofSection)sections[2]).SectionProperties.Data;
		}

		public virtual Poly2List RoofList2DFromRoofSideFace { get; set; }

		/// <summary>Whether a view's mutator hid the roof: the core keeps that as the element's hide flag.</summary>
		public virtual bool IsInvisibleByMutator()
		{
			return IsHide;
		}

		/// <summary>The constructional element's solid outline (the base's, not the roof shape's own).</summary>
		public virtual void BConstructionalElementInsertSolid2DRep(ViewMan2D viewMan, LineProperties lineProperties, HatchFillProperties fillProperties)
		{
			base.InsertSolid2DRep(viewMan, lineProperties, fillProperties);
		}


		/// <summary>Whether the roof refers to the chimney (its Guid is among the roof's chimney references).</summary>
		public virtual bool HasReferenceTo(BaseChimney ch)
		{
			return ch != null && ChimneyReferences.Contains(ch.ObjectGuid);
		}

		public virtual void RemoveReferenceTo(BaseChimney ch)
		{
			if (ch != null)
				ChimneyReferences.Remove(ch.ObjectGuid);
		}

		public virtual void AddReferenceTo(BaseChimney ch)
		{
			if (ch != null && !ChimneyReferences.Contains(ch.ObjectGuid))
				ChimneyReferences.Add(ch.ObjectGuid);
		}

		/// <summary>The Guids of the chimneys that cut the roof.</summary>
		private List<Guid> ChimneyReferences
		{
			get { return chimneyReferences ?? (chimneyReferences = new List<Guid>()); }
		}

		private List<Guid> chimneyReferences;

		/// <summary>Collects the chimneys of the current building into the list (CollectChimneys).</summary>
		public virtual void CollectBuildingChimneys(ref BaseObjectCollList chimneys)
		{
			CollectChimneys(ref chimneys);
		}

		/// <summary>The solids that clip the roof at chimneys while it is rebuilt; null when none are collected.</summary>
		public virtual List<Brivelin.CySolid.Solid> TempChimneyClippSolidList { get; set; }

		/// <summary>Makes sure the roof refers to the chimney again.</summary>
		public virtual void ReAttachReferenceTo(BaseChimney chimney)
		{
			AddReferenceTo(chimney);
		}

		public virtual bool WithRoofStructure { get; set; }

		/// <summary>The roof element's cladding solids (the base's CreateSolids, not the roof shape's own).</summary>
		public virtual void AECRoofElementCreateSolids()
		{
			base.CreateSolids();
		}

		/// <summary>Ends a construction: the parent is told of the rebuild and the beams get their materials (FinishConstruction).</summary>
		public virtual void CompleteConstruction()
		{
			FinishConstruction();
		}

		/// <summary>Moves the element's children (and theirs) from one foil to the other and back into the views.</summary>
		public virtual void MoveChildrenToFoil(AECElement child, BFoil sourceFoil, BFoil destinationFoil)
		{
			foreach (AECElement grandChild in System.Linq.Enumerable.OfType<AECElement>((System.Collections.IEnumerable)child.Children))
			{
				Brivelin.CyCore.Application.ActiveDocument.ViewManRemove(grandChild, false);
				sourceFoil.RemoveBaseObject(grandChild);
				destinationFoil.AddBaseObject(grandChild);
				Brivelin.CyCore.Application.ActiveDocument.ViewManInsert(grandChild, false);
				if (grandChild.Children.Count > 0)
					MoveChildrenToFoil(grandChild, sourceFoil, destinationFoil);
			}
		}

		/// <summary>Tells the document's listeners that the roof changed.</summary>
		public virtual void FireBaseObjectModifiedEvent(BaseObjectEventDescription description, object data, bool reactive)
		{
			if (Document != null)
				Document.OnBaseObjectModified(this, description, data);
		}

		// The roof engine generates the timber of the roof style; its stand-in generates none: an empty tree.
		public virtual NcTree CreateTree()
		{
			return new NcTree();
		}

		// Solid kernel: the roof engine sets up the roof's layer solids; its stand-in builds none.
		public virtual void InitRoofSolids()
		{
		}

		/// <summary>Computes the roof style's surfaces and gives the creases their surface elements.</summary>
		public virtual bool ComputeRoof()
		{
			if (Roof == null || !Roof.ComputeRoof())
				return false;
			AssignSurfacesFromCreases(this);
			return true;
		}

		/// <summary>Builds the roof's solids (timber details included), with a progress dialog.</summary>
		public void ConstructSolidGeometryEx(bool calcStaticalStructure)
		{
			ConstructSolidGeometryEx(calcStaticalStructure, true, true);
		}
	}
}
