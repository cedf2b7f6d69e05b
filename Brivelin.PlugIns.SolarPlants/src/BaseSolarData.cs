using System;
using System.Collections;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Resources;

namespace Brivelin.PlugIns.SolarPlants
{
	[Serializable]
	public class BaseSolarData : BaseObject
	{
		/// <summary>
		/// Copies into this object's property set a clone of each entry in propsList that is a
		/// BaseProperties whose BaseObjectType is exactly BaseSolarData; all other entries are
		/// skipped.
		/// </summary>
		public BaseSolarData(Document doc, IList propsList) : base(doc)
		{
			Type objType = typeof(BaseSolarData);
			foreach (object objProp in propsList)
			{
				if (objProp is BaseProperties objProps && objProps.BaseObjectType == objType)
					objectProps.Add((BaseProperties)((CyDialogData)objProps).Clone());
			}
		}

		public BaseSolarData(BaseSolarData source) : base(source)
		{
		}

		// standard serializable constructor
		public BaseSolarData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		public override void Insert2DRep(ViewMan2D viewMan)
		{
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			return null;
		}

		public override bool IsMutableBy(Modifications modification)
		{
			return false;
		}

		public override object Clone()
		{
			// Unlike CloneUndo below, Clone assigns a new objectGuid, so the copy gets its own
			// identity.
			return new BaseSolarData(this) { objectGuid = Guid.NewGuid() };
		}

		public override object CloneUndo()
		{
			return new BaseSolarData(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			return nameCase switch
			{
				TypeNameCase.PluralCase => Strings.strSolarDataPlural,
				TypeNameCase.GenetiveCase => Strings.strSolarDataGenitive,
				_ => Strings.strSolarDataSingular
			};
		}

		/// <summary>
		/// After references are restored, the sections are recounted from the document by Rebuild
		/// and the totals are then recomputed with Compute(false).
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			Rebuild();
			Compute(false);
		}

		public SolarResultProperties Props => objectProps.GetTypedObject(typeof(SolarResultProperties)) as SolarResultProperties;

		public bool IsEmpty
		{
			get
			{
				SolarResultProperties props = Props;
				if (props is null)
					return true;
				// Empty means no properties, or zero modules together with a near-zero module
				// area; for example, 0 modules with an area of 12 is not empty.
				if (props.NumberOfModules == 0 && Util.NearZero(props.ModuleArea))
					return true;
				return false;
			}
		}

		/// <summary>
		/// Walks every BFoil in the document group and builds a PlantSection for each flat solar
		/// area or flat-roof panel in it. Sections that compare equal are merged by incrementing
		/// their module count, so the list holds one entry per distinct section.
		/// </summary>
		public void Rebuild()
		{
			SolarResultProperties props = Props;
			if (props is null)
				return;

			// Recalculate compiled info for panels of all types
			props.Initialize(true);

			// The reference direction starts as -Y and is rotated about Z by the negated
			// north-arrow rotation; with no arrow or no arrow properties it stays -Y.
			Vector3 diffN = new Vector3(Vector3.negativeUnitY);

			// Correct south direction
			BNorthArrow arr = BNorthArrow.FindNorthArrow(objectDocument);
			if (arr?.Props != null)
				diffN.RotateZ(-arr.Props.Rotation);

			// go through all areas of the document
			foreach (IBaseObject areaObj in objectDocument.DocumentGroup.BaseObjectList)
			{
				if (!(areaObj is BFoil rootArea))
					continue;

				// go through all objects in the area
				foreach (IBaseObject subObj in rootArea.BaseObjectList)
				{
					// Every child of a BFoil must be a BaseObject, or this cast throws.
					BaseObject obj = (BaseObject)subObj;
					PlantSection section;

					// Check solar plant and modules
					if (obj is BaseSolarArea flatArea)
						section = new PlantSection(props, flatArea, diffN);
					else
					{
						BaseSolarPanel slope = obj as BaseSolarPanel;
						BaseSolarPlant trapeze = obj as BaseSolarPlant;
						bool hasSlope = slope?.SolarPanelProps != null;
						bool hasTrapeze = trapeze?.PanelProps != null;

						// Objects that are neither kind of panel, or whose panel properties are
						// null, are ignored.
						if (!hasSlope && !hasTrapeze)
							continue;

						// Consider only flat roof panels
						if (hasSlope && slope.SolarPanelProps.PanelType != BaseRoofPanelProperties.RoofPanelType.FlatRoofPanel)
							continue;
						// Whichever panel kind is present must be a flat roof panel to be counted.
						if (hasTrapeze && trapeze.PanelProps.PanelType != BaseRoofPanelProperties.RoofPanelType.FlatRoofPanel)
							continue;

						section = new PlantSection(props, obj as BaseRoofPanel, diffN);
					}

					// Saw this type of roof
					int secInd = props.PlantSections.IndexOf(section);
					// IndexOf finds an existing equal section; that section's count goes up by one
					// instead of a duplicate entry being added.
					if (secInd >= 0)
						props.PlantSections[secInd].NumberOfModules++;
					else
						props.PlantSections.Add(section);
				}
			}
		}

		public void Compute(bool computeSections)
		{
			SolarResultProperties props = Props;
			// Does nothing when there are no result properties.
			props?.Compute(computeSections);
		}
	}
}
