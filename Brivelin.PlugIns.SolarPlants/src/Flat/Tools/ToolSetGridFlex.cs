/*
 * Grid-placing tool for flat roofs that prepares the picked reference area before delegating to
 * the base ToolSetGrid. It drops the area's existing row properties, reinitializes rows and then,
 * according to SolarPlants.CurrentFlatSystemPath, installs either standard or opposed flat-system
 * properties. In both cases it adds a new row properties object copied from the global row
 * defaults, a matching grid type sized by FieldSize, and turns EnableBoxCommon off. The area's
 * dialog is then shown; anything but OK cancels the tool, while exceptions are swallowed and fall
 * through to the base transfer.
 */
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Cursors;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Graphics;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.CyUtil.Configuration;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
	public class ToolSetGridFlex : ToolSetGrid
	{
		public ToolSetGridFlex(Document doc, BFoil foil)
			: base(doc, foil, Strings.strToolSetGridFlex)
		{
			// Points are not restricted to the working plane.
			restrictToWorkingPlane = false;
		}

		protected override CyCore.Tools.Tool.Result TransferPoint(CyMath.Vector3 point)
		{
			try
			{
				if (referencePlane != null && this.referenceArea != null)
				{

					// Vorhandene RowProperties löschen, Grundeinstellung setzen und die Werte aus den Standard-RowProperties mit UseCommonRowDistance übernehmen

					if (this.referenceArea.RowProperties != null)
					{
						// Removed so that InitRows starts fresh and the area ends up with a single
						// row properties object.
						this.referenceArea.Properties.Remove(this.referenceArea.RowProperties);
					}

					this.referenceArea.InitRows();

					// Global generic property defaults registered for BaseSolarArea.
					BasePropertiesCollList basePropertiesList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), (int)BaseProperties.AppProperties.genericProperties);

					if (SolarPlants.CurrentFlatSystemPath == SolarPlants.FlatRoofAreaIndexKey)
					{
						// A new instance is used when no global one is registered, so the branch
						// never works on null.
						GenericFlatProperties genericFlatProperties = (basePropertiesList.GetTypedObject(typeof(GenericFlatProperties)) as GenericFlatProperties) ?? new GenericFlatProperties(typeof(BaseSolarArea), (int)BaseProperties.AppProperties.genericProperties);
						this.referenceArea.SetPlantProperties(genericFlatProperties);
						SolarModulRowProperties solarModulRowProperties = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex).GetTypedObject(typeof(SolarModulRowProperties)) as SolarModulRowProperties ?? new SolarModulRowProperties(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex);
						// A new object receives the copied values, so the area does not share the
						// global defaults object.
						SolarModulRowProperties solarModulRowPropertiesNew = new SolarModulRowProperties(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex);
						solarModulRowPropertiesNew.CopyValuesFrom(solarModulRowProperties);
						solarModulRowPropertiesNew.UseCommonRowDistance = true;
						this.referenceArea.Properties.Add(solarModulRowPropertiesNew);
						this.referenceArea.Props.Grid = new GenericFlatGrid(this.referenceArea, genericFlatProperties.FieldSize);
                        this.referenceArea.Props.EnableBoxCommon  = false;
					}
					else if (SolarPlants.CurrentFlatSystemPath == SolarPlants.FlatRoofAreaIndexOppositeKey)
					{
						GenericFlatOpposedProperties genericFlatProperties = (basePropertiesList.GetTypedObject(typeof(GenericFlatOpposedProperties)) as GenericFlatOpposedProperties) ?? new GenericFlatOpposedProperties(typeof(BaseSolarArea), (int)BaseProperties.AppProperties.genericProperties);
						this.referenceArea.SetPlantProperties(genericFlatProperties);
						SolarModulRowProperties solarModulRowProperties = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex).GetTypedObject(typeof(SolarModulRowProperties)) as SolarModulRowProperties ?? new SolarModulRowProperties(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex);
						SolarModulRowProperties solarModulRowPropertiesNew = new SolarModulRowProperties(typeof(BaseSolarArea), SolarPlants.RowPropertiesIndex);
						solarModulRowPropertiesNew.CopyValuesFrom(solarModulRowProperties);
						// The opposed system overrides the copied DistanceToNext with 0.05.
						solarModulRowPropertiesNew.DistanceToNext = 0.05;
						solarModulRowPropertiesNew.UseCommonRowDistance = true;
						this.referenceArea.Properties.Add(solarModulRowPropertiesNew);
						this.referenceArea.Props.Grid = new GenericFlatOpposedGrid(this.referenceArea, genericFlatProperties.FieldSize);
                        this.referenceArea.Props.EnableBoxCommon = false;
					}

					// Written for every path; a path matching neither key only gets the row reset
					// above.
					this.referenceArea.Props.ModuleType = SolarPlants.CurrentFlatSystemPath;
				}

				// Show properties dialog of either new object or existing object
				if (this.referenceArea != null && this.referenceArea.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return Tool.Result.Cancel;
			}
			catch { }

			// Reached after OK in the dialog, when there is no reference area, or after a
			// swallowed exception.
			return base.TransferPoint(point);
		}
	}
}
