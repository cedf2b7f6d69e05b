/*
 * Edits one solar module's dimensions, catalog object file and peak power, and keeps them in step
 * with the BaseSolarPanelProperties held in Data. UpdateDialogData copies values one way or the
 * other depending on its flag, and the updatingDialogData guard stops re-entry caused by editor
 * events. Choosing a file runs OnFileSelectorFileChanged, which loads the scene node, can take its
 * extents as the dimensions, and reads its roof panel chunk. It then picks or builds the module
 * article on the owning roof solar plant and reports the page as changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Brivelin.CyCore;
using Brivelin.CyUtil.Utils;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Log;
using Brivelin.CyUtil.Action;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Catalog;
using Brivelin.CyAEC.Catalog.Auxiliaries;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.Kernel.Proposal;
using Brivelin.PlugIns.SolarPlants.PartsList;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	/// <summary>
	/// 	<para>Een pagina met de eigenschappen van een zonnepaneel-module.</para>
	/// 	<para>De pagina is onder verdeeld in 2 delen. Het eerste gedeelte geeft de dimensies van de module weer.</para>
	/// 	<para>Het tweede gedeelte geeft het bestand, het piekvermogen en de product- en bedrijfsgegevens van de module weer.</para>
	/// </summary>
	public partial class SolarPanelPropertiesPage : CyUserDialogPage
	{
		#region Constructors

		public SolarPanelPropertiesPage()
			: base()
		{
			this.InitializeComponent();

			// The width editor is the control that gets focus first when the page opens.
			this.initiallyFocusedControl = this.edtWidth;

			// The file selector is limited to the roof file category.
			this.catalogFileSelector.FileTypeCategory = IOManager.IOCategories[AECCategoryType.Roof];

			// All four numeric editors are wired the same way: ValueChanging goes to
			// OnDialogPageChanging and ValueChanged goes to OnVisualSubParamChanged.
			this.edtWidth.ValueChanged += new System.EventHandler(OnVisualSubParamChanged);
			this.edtWidth.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.edtHeight.ValueChanged += new System.EventHandler(OnVisualSubParamChanged);
			this.edtHeight.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.edtDepth.ValueChanged += new System.EventHandler(OnVisualSubParamChanged);
			this.edtDepth.ValueChanging += new EventHandler(this.OnDialogPageChanging);

			this.catalogFileSelector.FileChanged += new FileChangedEventHandler(OnFileSelectorFileChanged);

			this.numPeakPower.ValueChanged += new System.EventHandler(OnVisualSubParamChanged);
			this.numPeakPower.ValueChanging += new System.EventHandler(OnDialogPageChanging);
		}

		#endregion

		#region Override OnInitDialogPage, UpdateDialogData

		/// <summary>
		/// The selector gets the roof plant's display filter only when Data is a panel whose parent
		/// is a solar plant with roof extended properties; otherwise it keeps the null filter set
		/// by the designer. The filter is set before base initialisation runs.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			BaseSolarPanelProperties solarPanel = Data as BaseSolarPanelProperties;
			if (solarPanel != null)
			{
				BaseSolarPlant baseSolarPlant = solarPanel.Parent as BaseSolarPlant;
				if (baseSolarPlant != null)
				{
					BaseRoofSolarPlantProperties roofSolarPlant = baseSolarPlant.ExtendedProps as BaseRoofSolarPlantProperties;
					if (roofSolarPlant != null)
					{
						this.catalogFileSelector.DisplayFilter = roofSolarPlant.DisplayFilter;
					}
				}
			}
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Writing editor values below raises their change events, which can lead back into
			// this method. Returning Nothing here breaks that loop.
			if (this.updatingDialogData)
				return UpdateDialogDataResult.Nothing;

			BaseSolarPanelProperties solarPanelProperties = Data as BaseSolarPanelProperties;
			// If Data is not a panel, the method returns Exception and leaves the guard flag
			// untouched.
			if (solarPanelProperties == null)
				return UpdateDialogDataResult.Exception;

			this.updatingDialogData = true;

			UpdateDialogDataResult result;
			// When updateDialogData is true, values go from the page to the data; when it is
			// false, they go from the data to the page.
			if (updateDialogData)
			{
				solarPanelProperties.Width = this.edtWidth.Value;
				solarPanelProperties.Height = this.edtHeight.Value;
				solarPanelProperties.Depth = this.edtDepth.Value;

				solarPanelProperties.ObjectFile = this.catalogFileSelector.File;
				solarPanelProperties.PeakPower = this.numPeakPower.Value;

				result = UpdateDialogDataResult.FromDialogPageToData;
			}
			else
			{
				this.edtWidth.Value = solarPanelProperties.Width;
				this.edtHeight.Value = solarPanelProperties.Height;
				this.edtDepth.Value = solarPanelProperties.Depth;

				this.catalogFileSelector.File = solarPanelProperties.ObjectFile;
				this.numPeakPower.Value = solarPanelProperties.PeakPower;

				result = UpdateDialogDataResult.FromDataToDialogPage;
			}

			// Product and company details are refreshed in both directions from FileInfo. When
			// there is no file info, the labels and links are cleared to empty strings.
			if (solarPanelProperties.FileInfo != null)
			{
				this.lblProductValue.Text     = solarPanelProperties.FileInfo.Product;
				this.lnkProductLink.SetValues(solarPanelProperties.FileInfo.ProductLink, solarPanelProperties.FileInfo.ProductLinkText);
				this.lblCompanyValue.Text     = solarPanelProperties.FileInfo.Company;
				this.lnkCompanyLink.SetValues(solarPanelProperties.FileInfo.CompanyLink, solarPanelProperties.FileInfo.CompanyLinkText);
			}
			else
			{
				this.lblProductValue.Text     = "";
				this.lnkProductLink.SetValues("", "");
				this.lblCompanyValue.Text     = "";
				this.lnkCompanyLink.SetValues("", "");
			}

			// The button is given the panel's chunk only when it differs from the one it already
			// holds.
			if (solarPanelProperties.PdfChunk != this.pdfChunkButton.PdfChunk)
			{
				this.pdfChunkButton.PdfChunk = solarPanelProperties.PdfChunk;
			}

			this.updatingDialogData = false;

			return result;
		}

		#endregion

		#region Event handling
		/// <summary>
		/// Runs when the selected catalog file changes. If the scene node fails to load, the
		/// dimensions, panel type and module are left as they are, but the page is still reported
		/// as changed.
		/// </summary>
		private void OnFileSelectorFileChanged(object sender, FileChangedEventArgs e)
		{
			// Determine the max dimensions of the new CAD object
			ISceneNode newObject = SceneManager.LoadSceneNode(e.FileName);
			// The size stays a zero vector until it is filled from the object's extents or from
			// the editors.
			Vector3 newObjectSize = new Vector3();
			// The editors take the object's extents only when the event asks for the object size.
			// Otherwise newObjectSize is filled from the editors where a new module is created.
			if (e.UseObjectSize && newObject != null)
			{
				newObjectSize.CopyValuesFrom(newObject.GetWorldExtends());
				// Extents are rounded to 4 decimal places, so 1.65432 becomes 1.6543.
				this.edtWidth.Value     = Util.Round(newObjectSize.x, 4);
				this.edtHeight.Value    = Util.Round(newObjectSize.y, 4);
				this.edtDepth.Value     = Util.Round(newObjectSize.z, 4);
			}

			// Set other properties
			if (newObject != null)
			{
				// If the node has no roof panel chunk, only the file info at the end is updated.
				BaseRoofPanelContour chunk = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(newObject);
				if (chunk != null)
				{
					BaseSolarPanelProperties solarPanel = Data as BaseSolarPanelProperties;
					if (solarPanel != null)
					{
						solarPanel.PanelType                = chunk.PanelType;
						solarPanel.ObjectName               = newObject.Name;
					}
					// Peak power is first taken from the chunk. It is overwritten by the catalog
					// module's nominal power when a matching article is found.
					this.numPeakPower.Value = chunk.PeakPower;

					// Get solar plant
					BaseRoofSolarPlantProperties baseRoofSolarPlant = null;
					// The first roof plant among the dialog data objects is used. If there is
					// none, the code falls back to the extended properties of the panel's parent
					// plant.
					if (Data != null && Data.DialogDataObjects != null)
					{
						foreach (object dialogDataObject in Data.DialogDataObjects)
						{
							baseRoofSolarPlant = dialogDataObject as BaseRoofSolarPlantProperties;
							if (baseRoofSolarPlant != null)
							{
								break;
							}
						}
						if (baseRoofSolarPlant == null)
						{
							BaseSolarPlant solarPlant = solarPanel.Parent as BaseSolarPlant;
							if (solarPlant != null)
							{
								baseRoofSolarPlant = solarPlant.ExtendedProps as BaseRoofSolarPlantProperties;
							}
						}

						if (baseRoofSolarPlant != null)
						{
							// A parts-list panel matches when its article name equals the scene
							// node's name.
							ModuleArticle newModule = PartsListHandler.Panels.Find(m => m.ArticleName == newObject.Name);
							if (newModule != null)
							{
								baseRoofSolarPlant.SystemSettings.Module = newModule;
								this.numPeakPower.Value = baseRoofSolarPlant.SystemSettings.Module.NominalPower;
							}
							else
							{
								baseRoofSolarPlant.SystemSettings.Module = new ModuleArticle(this.edtWidth.Value, this.edtHeight.Value, 100, false, e.FileName);
								if (!e.UseObjectSize)
								{
									newObjectSize.x = this.edtWidth.Value;
									newObjectSize.y = this.edtHeight.Value;
									newObjectSize.z = this.edtDepth.Value;
								}
								// Else create a new module from the dimensions of the object
								baseRoofSolarPlant.SystemSettings.Module = new ModuleArticle(newObjectSize.x, newObjectSize.y, 100.0, false, e.FileName);
								baseRoofSolarPlant.SystemSettings.Module.Depth = newObjectSize.z;
								// The article name is the file name without its extension, and the
								// article number adds "_1". For example, a file named panel.obj
								// gives the name panel and the number panel_1.
								baseRoofSolarPlant.SystemSettings.Module.ArticleName = Path.GetFileNameWithoutExtension(e.FileName);
								baseRoofSolarPlant.SystemSettings.Module.ArticleNumber = baseRoofSolarPlant.SystemSettings.Module.ArticleName+"_1";
								baseRoofSolarPlant.SystemSettings.Module.Price = 99;
								
								// The panel's stored dimensions are made to match the new
								// article's size.
								solarPanel.Width	= newObjectSize.x;
								solarPanel.Height	= newObjectSize.y;
								solarPanel.Depth	= newObjectSize.z;
							}
						}
					}
				}

				// File info is updated from the loaded node whether or not it had a chunk.
				BaseSolarPanelProperties aSolarPanel = Data as BaseSolarPanelProperties;
				if (aSolarPanel != null)
				{
					aSolarPanel.UpdateObjectFileInfoFromSceneNode(newObject);
				}
			}

			// The change notification is sent with null event args.
			base.OnDialogPageChanged(this, null);
		}
		#endregion
	}
}
