/*
 * Registers a roof-construction plug-in with the host: the constructor fills one shared image list
 * with tool icons, and Initialize registers element types, their property objects, object
 * categories and subtraction categories, then adds ribbon, toolbar and quick-access tools that
 * point into that image list. The constructor must run before Initialize, because Initialize reads
 * the static image-index fields the constructor assigns. Most tool click handlers push an action
 * tool onto the active document's tool stack and then push a selection tool built with that action
 * tool as its target. Host events drive the rest: OnAddingDialogPages attaches property pages to
 * dialogs, and OnInsertObject reacts to string-keyed notifications about node elements, timber
 * work and property-page changes.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;
using Brivelin.PlugIns.RoofConsEx.Pages;
using Brivelin.PlugIns.RoofConsEx.RoofProfile;
using Brivelin.PlugIns.RoofConsEx.Tools;
using Brivelin.PlugIns.RoofConsEx.Tools.RoofProfile;
using DortaRo;
using DortaRo.Common.Tools.Roof;
using DortaRo.Elements;
using DortaRo.Elements.BarElements;
using DortaRo.Elements.BarTools;
using DortaRo.Elements.Edit;
using DortaRo.Elements.Pages;
using DortaRo.Tools.BarElements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConsEx
{
    public partial class RoofConsEx : IPlugIn
    {
        /// <summary>
        /// Host received in Initialize; it is assigned before any registration, and the later
        /// registration calls use this field and the parameter interchangeably because both refer
        /// to the same object.
        /// </summary>
        private IPlugInHost _plugInHost;
        /// <summary>
        /// Read through ResourceHelper.GetString with the current culture when the instance is
        /// created, so these texts keep that culture's wording for the life of the plug-in object.
        /// </summary>
        private readonly string _plugInName = ResourceHelper.GetString("PlugInName");
        private readonly string _plugInDescription = ResourceHelper.GetString("PlugInDescription");
        private readonly string _plugInAuthor = ResourceHelper.GetString("PlugInAuthor");
        /// <summary>
        /// The executing assembly's version converted to its dotted text form; it is fixed per
        /// build and returned unchanged by the Version property.
        /// </summary>
        private readonly string _plugInVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Static, so every instance shares one list; each ToolImageIndex set in Initialize is a
        /// position in this list, and those positions are correct only because the constructor
        /// clears the list and adds the icons in a fixed order.
        /// </summary>
        private static ImageList _toolsImageList = new ImageList();

        //HallPurlin.HallPurlin16.png
        static int imgHallPurlin = 0;
        //Roof.howRoofCircFloor.bmp
        static int imgRoofCircFloor = 0;
        //EditElements.EditElements.png
        static int imgEditElements = 0;
        //EditElements.TrimOn1Plane16.png
        static int imgEditElementsTrimOn1Plane = 0;
        //EditElements.TrimOn2Planes16.png
        static int imgEditElementsTrimOn2Planes = 0;
        //Roof.conflateRoofs.bmp
        static int imgConflateroofs = 0;
        //Roof.insertRoofVerges.bmp
        static int imgInsertRoofVerges = 0;
        //Roof.insertRoofHoles.bmp
        static int imgInsertRoofHoles = 0;
        //Roof.howRoofHoleCircular.bmp
        static int imgHowRoofHoleCircular = 0;
        //Roof.howRoofHoleRect.bmp
        static int imgRoofHoleRect = 0;
        //Roof.howRoofHolePoly.bmp
        static int imgHowRoofHolePoly = 0;
        //Roof.insertBattens.bmp
        static int imgInsertBattens = 0;
        //Roof.chooseAllRoofFaces.bmp
        static int imgChooseAllRoofFaces = 0;
        //Roof.chooseSingleRoofFace.bmp
        static int imgChooseSingleRoofFace = 0;
        //BarElements.InsertBarElements.bmp
        static int imgInsertBarElements = 0;
        //BarElements.howBarEle2P.bmp
        static int imgHowBarEle2P = 0;
        //BarElements.howBarElePlane2P.bmp
        static int imgHowBarElePlane2V = 0;
        //BarElements.howBarElePlumb.bmp
        static int imgHowBarElePlumb = 0;
        //BarElements.howBarEleField.bmp
        static int imgHowBarEleField = 0;
        //BarElements.howRafterPlumb.bmp
        static int imgHowRafterPlumb = 0;

        /// <summary>
        /// Icon index for the timber-work toggle on the Views toolbar; like the other index fields
        /// it is 0 until the constructor assigns it.
        /// </summary>
        static int imgTimberWorkOnOff = 0;

        /// <summary>
        /// Loads every tool icon from the assembly's manifest resources into the shared image list
        /// and records each icon's position in a static field; a missing image resource throws out
        /// of the constructor, so the plug-in is not created at all.
        /// </summary>
        public RoofConsEx()
        {
            //Build the ImageList for image selection
            _toolsImageList.TransparentColor = System.Drawing.Color.Magenta;
            // Clearing first makes the first added icon index 0 and keeps positions matching the
            // fields when another instance refills the same static list.
            _toolsImageList.Images.Clear();

            // Hooks OnInsertObject to the static insert-object event; that handler only acts on
            // the removed-from-document description and a string sender, and each constructed
            // instance adds its own subscription.
            FenviVan.MelvaTix.AECEvents.OnInsertObject += new FenviVan.MelvaTix.AECEvents.OnInsertObjectEventHandler(OnInsertObject);

            // Bitmap(Type, string) prefixes the name with the namespace of the type.
            // "Images.Roof.insertBattens.bmp" is therefore read as
            // "Brivelin.PlugIns.RoofConsEx.Images.Roof.insertBattens.bmp". A missing resource throws
            // from the constructor.
            Bitmap bmp;

            //HallPurlin.HallPurlin16.png
            bmp = new Bitmap(this.GetType(), "Images.HallPurlin.HallPurlin16.png");
            // Images.Add with a transparent colour returns the new position, and Magenta pixels
            // are drawn transparent; counting from the clear above, the positions follow load
            // order: HallPurlin 0, RoofCircFloor 1, EditElements 2, TrimOn1Plane 3, TrimOn2Planes
            // 4, and so on up to TimberWorkOnOff 20.
            imgHallPurlin = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.howRoofCircFloor.bmp");
            // Index 1; used only by the circular-floor tool added directly to the ribbon in
            // Initialize.
            imgRoofCircFloor = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            //EditElements.EditElements.png
            bmp = new Bitmap(this.GetType(), "Images.EditElements.EditElements.png");
            // Index 2, the icon of the Edit Elements parent entry whose two sub-tools use indices
            // 3 and 4.
            imgEditElements = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            //EditElements.TrimOn1Plane16.png
            bmp = new Bitmap(this.GetType(), "Images.EditElements.TrimOn1Plane16.png");
            imgEditElementsTrimOn1Plane = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);
            //EditElements.TrimOn2Planes16.png
            bmp = new Bitmap(this.GetType(), "Images.EditElements.TrimOn2Planes16.png");
            imgEditElementsTrimOn2Planes = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.conflateRoofs.bmp");
            // Index 5, the Conflate Roofs parent icon; its two sub-tools share the all-roof-faces
            // icon loaded further down.
            imgConflateroofs = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.insertRoofVerges.bmp");
            imgInsertRoofVerges = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.insertRoofHoles.bmp");
            imgInsertRoofHoles = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.howRoofHoleRect.bmp");
            // Loaded before the circular hole icon, so imgRoofHoleRect gets 8 and
            // imgHowRoofHoleCircular 9 even though the fields are declared in the opposite order;
            // positions come from load order, not from field order.
            imgRoofHoleRect = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.howRoofHoleCircular.bmp");
            imgHowRoofHoleCircular = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.howRoofHolePoly.bmp");
            imgHowRoofHolePoly = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.insertBattens.bmp");
            // Index 11, the Insert Battens parent icon.
            imgInsertBattens = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.chooseAllRoofFaces.bmp");
            // Index 12; shared by the Conflate Roofs, roof verge, battens and hall purlin
            // sub-tools that work on all roof faces.
            imgChooseAllRoofFaces = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.Roof.chooseSingleRoofFace.bmp");
            // Index 13; shared by the single-surface battens and hall purlin sub-tools.
            imgChooseSingleRoofFace = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.BarElements.InsertBarElements.bmp");
            imgInsertBarElements = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.BarElements.howBarEle2P.bmp");
            imgHowBarEle2P = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.BarElements.howBarElePlane2P.bmp");
            // The file is named Plane2P but the index is stored in imgHowBarElePlane2V, which is
            // the field the plane sub-tool in Initialize reads.
            imgHowBarElePlane2V = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.BarElements.howBarElePlumb.bmp");
            imgHowBarElePlumb = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.BarElements.howBarEleField.bmp");
            imgHowBarEleField = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.BarElements.howRafterPlumb.bmp");
            imgHowRafterPlumb = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);

            bmp = new Bitmap(this.GetType(), "Images.VisibilityButtons.btnTimberWorkOnOff.png");
            // Last icon, index 20, from the visibility-buttons folder; it is the only image used
            // by the toolbar toggle rather than by a ribbon tool.
            imgTimberWorkOnOff = _toolsImageList.Images.Add(bmp, _toolsImageList.TransparentColor);
        }

        /// <summary>
        /// Called by the host after construction; registers property objects and element types,
        /// builds the roof categories and subtraction categories, adds the ribbon tool groups with
        /// their sub-tools, hooks the dialog-page event and adds the timber-work toggle to the
        /// toolbar, ribbon and quick-access bar.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            // Stored before the first registration so the later calls through _plugInHost reach
            // the same host as those through the parameter.
            _plugInHost = plugInHost;

            //register available coupling purlin types
            plugInHost.RegisterBasePropertiesObject(new
                FenviVan.MelvaTix.Elements.Beams.BaseNcBeamProperties(typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin), 0, true));

            //register available trapezoidale type
            plugInHost.RegisterBasePropertiesObject(new
                FenviVan.MelvaTix.Elements.Beams.TrapezoidaleProperties(typeof(FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement), true));

            //register available corrugated sheet type
            plugInHost.RegisterBasePropertiesObject(new
                FenviVan.MelvaTix.Elements.Beams.CorrugatedProperties(typeof(FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement), true));

            //register available standing seam sheet type
            plugInHost.RegisterBasePropertiesObject(new
                FenviVan.MelvaTix.Elements.Beams.StandingSeamProperties(typeof(FenviVan.MelvaTix.Elements.Beams.StandingSeamElement), true));

            //register available wind zone types
            plugInHost.RegisterBasePropertiesObject(new
                FenviVan.MelvaTix.Elements.Roof.RoofWindZoneProperties(typeof(FenviVan.MelvaTix.Elements.Roof.RoofWindZoneElement), 0));

            // The parent category is found by its localized display name, so the string table
            // entry must match the name under which the host holds that category.
            string strRoot = ResourceHelper.GetString("strCategoryRoofConstruction");
            BaseObjectCategory RootRoof = Brivelin.CyCore.Application.Categories.FindCategoryByName(strRoot, false);
            // A child of the root roof category for surfaces, cladding, sheet elements and wind
            // zones; the three true flags are passed to the category constructor unchanged.
            BaseObjectCategory CategoryRoofCons = new BaseObjectCategory(RootRoof, ResourceHelper.GetString("strCategoryRoofConsEx"), true, true, true);
            // The last argument differs per type: roof surfaces, sheet cladding areas and wind
            // zones pass false, the roof shape, drag and opening and the three sheet element types
            // pass true.
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofSurfaces"), false);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx), FenviVan.MelvaTix.ResourceHelper.GetString("strBaseRoofShapeEx"), true);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofDragg), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofDragg"), true);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Roof.RoofOpening), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofOpening"), true);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Roof.Cladding.SheetCladdingAreaElement), ResourceHelper.GetString("strSheetCladdingAreaElements"), false);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement), ResourceHelper.GetString("strTrapezoidaleElements"), true);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement), ResourceHelper.GetString("strCorrugatedSheetElements"), true);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Beams.StandingSeamElement), ResourceHelper.GetString("strStandingSeamElements"), true);
            plugInHost.RegisterBaseObjectType(CategoryRoofCons, typeof(FenviVan.MelvaTix.Elements.Roof.RoofWindZoneElement), ResourceHelper.GetString("strRoofWindZoneElement"), false);

            // A second child of the same root for structural members; base beam areas and
            // coupling-purlin areas are registered with false below, every other member type with
            // true.
            BaseObjectCategory CategoryStructure = new BaseObjectCategory(RootRoof, ResourceHelper.GetString("strCategoryRoofStructure"), true, true, true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(DortaRo.Elements.BarElements.BarBaseElement), ResourceHelper.GetString("strBarBaseElement"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamRafter), ResourceHelper.GetString("strBeamRafter"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin), ResourceHelper.GetString("strBeamPurlin"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamAngleValley), ResourceHelper.GetString("strBeamAngleValley"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamValleyBoard), ResourceHelper.GetString("strBeamValleyBoard"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamTiePiece), ResourceHelper.GetString("strBeamTiePiece"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint), ResourceHelper.GetString("strBeamTrimmerJoint"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin), ResourceHelper.GetString("strBeamCouplingPurlin"), true);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BaseBeamArea), ResourceHelper.GetString("strBaseBeamArea"), false);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea), ResourceHelper.GetString("strBeamCouplingPurlinArea"), false);
            plugInHost.RegisterBaseObjectType(CategoryStructure, typeof(FenviVan.MelvaTix.Elements.Beams.BeamBattens), ResourceHelper.GetString("strBeamBattens"), true);

            //Add the cutting Elemnts
            BaseObjectCategory CategoryRoofSubRoofCons = Brivelin.CyAEC.AECManager.SubtractionElements.FindCategoryByName(ResourceHelper.GetString("strCategoryRoofConsEx"), false);
            // Looked up first so an existing subtraction category of this name is reused instead
            // of added a second time; only when none exists is a root-level one created and added.
            if (CategoryRoofSubRoofCons == null)
            {
                CategoryRoofSubRoofCons = new BaseObjectCategory(null, ResourceHelper.GetString("strCategoryRoofConsEx"), true, true, true);
                Brivelin.CyAEC.AECManager.SubtractionElements.AddCategory(CategoryRoofSubRoofCons);
            }
            // Read again by name after the possible add, so the types below go into the category
            // instance the subtraction list holds.
            CategoryRoofSubRoofCons = Brivelin.CyAEC.AECManager.SubtractionElements.FindCategoryByName(ResourceHelper.GetString("strCategoryRoofConsEx"), false);

            // Lists the same eight roof types that were registered above as object types in the
            // roof category, with the same display strings, now as subtraction elements; wind
            // zones are left out of this list.
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofSurfaces"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx), FenviVan.MelvaTix.ResourceHelper.GetString("strBaseRoofShapeEx"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofDragg), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofDragg"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Roof.RoofOpening), FenviVan.MelvaTix.ResourceHelper.GetString("strRoofOpening"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Roof.Cladding.SheetCladdingAreaElement), ResourceHelper.GetString("strSheetCladdingAreaElements"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.TrapezoidaleElement), ResourceHelper.GetString("strTrapezoidaleElements"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.CorrugatedSheetElement), ResourceHelper.GetString("strCorrugatedSheetElements"));
            CategoryRoofSubRoofCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.StandingSeamElement), ResourceHelper.GetString("strStandingSeamElements"));

            // Same find-or-create as above for the structure category; here the locally created
            // instance is used directly without a second lookup.
            BaseObjectCategory CategoryRoofCutCons = Brivelin.CyAEC.AECManager.SubtractionElements.FindCategoryByName(ResourceHelper.GetString("strCategoryRoofStructure"), false);
            if (CategoryRoofCutCons == null)
            {
                CategoryRoofCutCons = new BaseObjectCategory(null, ResourceHelper.GetString("strCategoryRoofStructure"), true, true, true);
                Brivelin.CyAEC.AECManager.SubtractionElements.AddCategory(CategoryRoofCutCons);
            }

            // The eleven structural member types here match those registered under
            // CategoryStructure and those hidden by the timber-work toggle.
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(DortaRo.Elements.BarElements.BarBaseElement), ResourceHelper.GetString("strBarBaseElement"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamRafter), ResourceHelper.GetString("strBeamRafter"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin), ResourceHelper.GetString("strBeamPurlin"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamAngleValley), ResourceHelper.GetString("strBeamAngleValley"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamValleyBoard), ResourceHelper.GetString("strBeamValleyBoard"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamTiePiece), ResourceHelper.GetString("strBeamTiePiece"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint), ResourceHelper.GetString("strBeamTrimmerJoint"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin), ResourceHelper.GetString("strBeamCouplingPurlin"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BaseBeamArea), ResourceHelper.GetString("strBaseBeamArea"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea), ResourceHelper.GetString("strBeamCouplingPurlinArea"));
            CategoryRoofCutCons.BaseObjectTypes.Add(typeof(FenviVan.MelvaTix.Elements.Beams.BeamBattens), ResourceHelper.GetString("strBeamBattens"));

            // Fixed identifiers passed to CategoryAddTool: toolGroupUID for every tool,
            // roofConsToolUID_2 for all tool groups except the circular-floor tool, which uses
            // roofConsToolUID_6.
            Guid toolGroupUID = new Guid("{3f85afbc-7ff9-45c3-8b01-71a14d08c6e4}");
            Guid roofConsToolUID_2 = new Guid("{48ba7e56-bed5-437d-8ccb-468922f51804}");
            Guid roofConsToolUID_6 = new Guid("{d42bfd3c-ee68-4127-a7ba-e1f830835234}");

            //ConflateRoofs
            ToolsData toolPTAdd = new ToolsData(new Guid("{75DD70D6-7A5D-455C-87B0-885C2F7B9F3C}"));
            // The parent entries built in this method carry no click handler of their own; only
            // their SubOrHowTools entries do, the circular-floor tool being the one top-level
            // entry with a handler.
            toolPTAdd.ToolType = ToolsData.TypeOfTool.Tool;
            toolPTAdd.ToolName = ResourceHelper.GetString("strInsertConflateRoofs");
            // The tooltip reuses the localized tool name, as for every ribbon tool here.
            toolPTAdd.ToolTipText = toolPTAdd.ToolName;
            toolPTAdd.ToolImageIndex = imgConflateroofs;

            //Show how to Conflate Roofs..
            ToolsData howCRools = new ToolsData(new Guid("{80519FF4-E8A5-4DC2-B16A-3D5F62606BD6}"));
            howCRools.ToolType = ToolsData.TypeOfTool.Tool;
            howCRools.ToolName = ResourceHelper.GetString("strhowConflateRoofs");
            howCRools.ToolTipText = howCRools.ToolName;
            // Uses the shared all-roof-faces icon rather than a conflate-specific one.
            howCRools.ToolImageIndex = imgChooseAllRoofFaces;
            howCRools.ToolClickHandler += new ToolClickEventHandler(OnClickROConflateRoofs);
            // The list is created only when missing, so the second sub-tool further down finds it
            // already set and both end up in the same list in insertion order.
            if (toolPTAdd.SubOrHowTools == null)
                toolPTAdd.SubOrHowTools = new ToolsDataList();
            toolPTAdd.SubOrHowTools.Add(howCRools);

            //How to Conflate Roofs in different foils
            ToolsData howCRoolsDF = new ToolsData(new Guid("{AA9BB04B-725D-484A-8968-65AC982EF27E}"));
            howCRoolsDF.ToolType = ToolsData.TypeOfTool.Tool;
            howCRoolsDF.ToolName = ResourceHelper.GetString("strHowConflateRoofsInDifferentFoils");
            howCRoolsDF.ToolTipText = howCRoolsDF.ToolName;
            howCRoolsDF.ToolImageIndex = imgChooseAllRoofFaces;
            // Same parent as the previous entry; only the handler and the localized name differ.
            howCRoolsDF.ToolClickHandler += new ToolClickEventHandler(OnClickROConflateRoofsInDifferentFoils);
            if (toolPTAdd.SubOrHowTools == null)
                toolPTAdd.SubOrHowTools = new ToolsDataList();
            toolPTAdd.SubOrHowTools.Add(howCRoolsDF);

            // Adds the parent and its two sub-tools to the Polygon group of the Building ribbon
            // tab, the placement used by every ribbon tool in this method.
            plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, toolPTAdd,
                  ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //Insert Roof Verges
            ToolsData toolIRVerges = new ToolsData(new Guid("{D2326AB6-41AD-4C53-8BB1-D08E488369D2}"));
            toolIRVerges.ToolType = ToolsData.TypeOfTool.Tool;
            toolIRVerges.ToolName = ResourceHelper.GetString("strInsertRoofVerges");
            toolIRVerges.ToolTipText = toolIRVerges.ToolName;
            // Parent for the roof verge entry; its single sub-tool starts the verge tool without a
            // separate selection step.
            toolIRVerges.ToolImageIndex = imgInsertRoofVerges;

            ToolsData howIRVerges = new ToolsData(new Guid("{6D99A317-441D-433B-9EB4-A16DB1EC6D57}"));
            howIRVerges.ToolType = ToolsData.TypeOfTool.Tool;
            howIRVerges.ToolName = ResourceHelper.GetString("strhowRoofVerges");
            howIRVerges.ToolTipText = howIRVerges.ToolName;
            howIRVerges.ToolImageIndex = imgChooseAllRoofFaces;
            // OnClickIRVergesOnNewFoil pushes only a ToolRoofVerge, unlike the other sub-tools,
            // which also push a selection tool.
            howIRVerges.ToolClickHandler += new ToolClickEventHandler(OnClickIRVergesOnNewFoil);
            if (toolIRVerges.SubOrHowTools == null)
                toolIRVerges.SubOrHowTools = new ToolsDataList();
            toolIRVerges.SubOrHowTools.Add(howIRVerges);

            // Goes through the stored field rather than the parameter, which refers to the same
            // host.
            _plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, toolIRVerges,
                  ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //insert Roof Holes
            ToolsData toolItemIRHolesNew = new ToolsData(new Guid("{ACCBA363-6259-4138-936C-31316C8DFE35}"));
            toolItemIRHolesNew.ToolType = ToolsData.TypeOfTool.Tool;
            toolItemIRHolesNew.ToolName = ResourceHelper.GetString("strInsertRoofHole");
            toolItemIRHolesNew.ToolTipText = toolItemIRHolesNew.ToolName;
            toolItemIRHolesNew.ToolImageIndex = imgInsertRoofHoles;
            // The roof-hole parent is attached to the BeamBattens type with 0, the same type and
            // value used for the battens parent below.
            toolItemIRHolesNew.AttachToBaseObjectType(typeof(FenviVan.MelvaTix.Elements.Beams.BeamBattens), 0);

            ToolsData howRoofHole = new ToolsData(new Guid("{2823C62A-BD99-48B2-87BC-826B9990F32E}"));
            howRoofHole.ToolType = ToolsData.TypeOfTool.Tool;
            howRoofHole.ToolName = ResourceHelper.GetString("strHowRoofHoleRect");
            howRoofHole.ToolTipText = howRoofHole.ToolName;
            howRoofHole.ToolImageIndex = imgRoofHoleRect;
            howRoofHole.ToolClickHandler += new ToolClickEventHandler(OnClickHowRoofHoleRect);
            if (toolItemIRHolesNew.SubOrHowTools == null)
                toolItemIRHolesNew.SubOrHowTools = new ToolsDataList();
            // Rectangle first, polygon second, so that is the order of the two hole entries in the
            // sub-tool list.
            toolItemIRHolesNew.SubOrHowTools.Add(howRoofHole);

            ToolsData howRoofHolePoly = new ToolsData(new Guid("{C0FF16B8-4EBB-4C86-B3BF-5E5761C3E6F7}"));
            howRoofHolePoly.ToolType = ToolsData.TypeOfTool.Tool;
            howRoofHolePoly.ToolName = ResourceHelper.GetString("strHowRoofHolePoly");
            howRoofHolePoly.ToolTipText = howRoofHolePoly.ToolName;
            howRoofHolePoly.ToolImageIndex = imgHowRoofHolePoly;
            howRoofHolePoly.ToolClickHandler += new ToolClickEventHandler(OnClickHowRoofHolePoly);
            // No null check needed here; the list was created just above for the rectangular hole
            // entry.
            toolItemIRHolesNew.SubOrHowTools.Add(howRoofHolePoly);

            plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, toolItemIRHolesNew,
                    ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //Insert Circ Floore
            ToolsData howRoofCircFloor = new ToolsData(new Guid("{647F48E9-E6DB-46A5-AA0A-C8A984FBBE97}"));
            howRoofCircFloor.ToolType = ToolsData.TypeOfTool.Tool;
            howRoofCircFloor.ToolName = ResourceHelper.GetString("strHowRoofCircFloor");
            howRoofCircFloor.ToolTipText = howRoofCircFloor.ToolName;
            howRoofCircFloor.ToolImageIndex = imgRoofCircFloor;
            howRoofCircFloor.ToolClickHandler += new ToolClickEventHandler(OnClickROAddCircFloor);
            // Added directly with its own handler and no sub-tools, and under roofConsToolUID_6
            // instead of roofConsToolUID_2.
            plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_6, _toolsImageList, howRoofCircFloor,
                ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //Insert Battens
            ToolsData toolIRBattens = new ToolsData(new Guid("{1800AF6E-5933-400B-A098-96DC423EFB7E}"));
            toolIRBattens.ToolType = ToolsData.TypeOfTool.Tool;
            toolIRBattens.ToolName = ResourceHelper.GetString("strInsertBattens");
            toolIRBattens.ToolTipText = toolIRBattens.ToolName;
            toolIRBattens.ToolImageIndex = imgInsertBattens;
            // Attached to BeamBattens with 0, the type this tool's sub-tools insert.
            toolIRBattens.AttachToBaseObjectType(typeof(FenviVan.MelvaTix.Elements.Beams.BeamBattens), 0);

            //BattensAllSurfaces
            ToolsData battensAllSurfaces = new ToolsData(new Guid("{79561C7B-2C0C-4CF7-9CC9-B462FFC66457}"));
            battensAllSurfaces.ToolType = ToolsData.TypeOfTool.Tool;
            battensAllSurfaces.ToolName = ResourceHelper.GetString("strBattensAllSurfaces");
            battensAllSurfaces.ToolTipText = battensAllSurfaces.ToolName;
            battensAllSurfaces.ToolImageIndex = imgChooseAllRoofFaces;
            battensAllSurfaces.ToolClickHandler += new ToolClickEventHandler(OnClickBattensAllSurfaces);
            if (toolIRBattens.SubOrHowTools == null)
                toolIRBattens.SubOrHowTools = new ToolsDataList();
            // The all-surfaces and single-surface entries call different handlers that build the
            // same insert tool and differ only in the last selection-tool argument.
            toolIRBattens.SubOrHowTools.Add(battensAllSurfaces);

            //BattensSingleSurface
            ToolsData battensSinglrSurface = new ToolsData(new Guid("{3A9D5578-1748-4130-BFFC-753E8E409D04}"));
            battensSinglrSurface.ToolType = ToolsData.TypeOfTool.Tool;
            battensSinglrSurface.ToolName = ResourceHelper.GetString("strBattensSingleSurfaces");
            battensSinglrSurface.ToolTipText = battensSinglrSurface.ToolName;
            battensSinglrSurface.ToolImageIndex = imgChooseSingleRoofFace;
            battensSinglrSurface.ToolClickHandler += new ToolClickEventHandler(OnClickBattensSingleSurface);
            // The list already exists from the all-surfaces entry above.
            toolIRBattens.SubOrHowTools.Add(battensSinglrSurface);

            plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, toolIRBattens,
                ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //Insert Purlins
            ToolsData toolIHallPur = new ToolsData(new Guid("{5AD774FB-C5BB-41FD-877D-E6011D36AE2B}"));
            toolIHallPur.ToolType = ToolsData.TypeOfTool.Tool;
            toolIHallPur.ToolName = ResourceHelper.GetString("strInsertHallPur");
            toolIHallPur.ToolTipText = toolIHallPur.ToolName;
            toolIHallPur.ToolImageIndex = imgHallPurlin;
            // Attached to BeamCouplingPurlin with 0, the property type registered first in this
            // method.
            toolIHallPur.AttachToBaseObjectType(typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin), 0);

            ToolsData allHallPur = new ToolsData(new Guid("{6911E466-5167-4423-8B2D-08F2FFB766A1}"));
            allHallPur.ToolType = ToolsData.TypeOfTool.Tool;
            allHallPur.ToolName = ResourceHelper.GetString("strHallPurAllSurfaces");
            allHallPur.ToolTipText = allHallPur.ToolName;
            allHallPur.ToolImageIndex = imgChooseAllRoofFaces;
            allHallPur.ToolClickHandler += new ToolClickEventHandler(OnClickHallPurAllSurfaces);
            if (toolIHallPur.SubOrHowTools == null)
                toolIHallPur.SubOrHowTools = new ToolsDataList();
            toolIHallPur.SubOrHowTools.Add(allHallPur);

            ToolsData singleHallPur = new ToolsData(new Guid("{188CA75A-20A9-4C54-9848-F8A925E948A9}"));
            singleHallPur.ToolType = ToolsData.TypeOfTool.Tool;
            singleHallPur.ToolName = ResourceHelper.GetString("strHallPurSingleSurfaces");
            singleHallPur.ToolTipText = singleHallPur.ToolName;
            singleHallPur.ToolImageIndex = imgChooseSingleRoofFace;
            singleHallPur.ToolClickHandler += new ToolClickEventHandler(OnClickHallPurSingleSurface);
            toolIHallPur.SubOrHowTools.Add(singleHallPur);

            // Same pattern as the battens group: one parent, an all-surfaces and a single-surface
            // entry.
            plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, toolIHallPur,
                  ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            // Bar element parent; its sub-tool list is created unconditionally, so no null checks
            // follow.
            ToolsData AddBarElements = new ToolsData(new Guid("{9DC17BC2-3962-4FDF-8CD4-1A2E044F814D}"));
            AddBarElements.ToolName = ResourceHelper.GetString("strInsertBarElements");
            AddBarElements.ToolType = ToolsData.TypeOfTool.Tool;
            AddBarElements.ToolImageIndex = imgInsertBarElements;
            AddBarElements.ToolTipText = AddBarElements.ToolName;
            // Attached to the BaseNcBeam type with 0 rather than to BarBaseElement.
            AddBarElements.AttachToBaseObjectType(typeof(FenviVan.MelvaTix.Elements.BaseNcBeam), 0);
            AddBarElements.SubOrHowTools = new ToolsDataList();

            //BarElements.howBarEle2P.bmp
            ToolsData howBarEle2P = new ToolsData(new Guid("{9C957E76-0CE5-4ED2-AE34-185A4D575EDC}"));
            howBarEle2P.ToolType = ToolsData.TypeOfTool.Tool;
            // These three names are read with keys that have no str prefix, unlike most keys in
            // this method.
            howBarEle2P.ToolName = ResourceHelper.GetString("howBarEle2P");
            howBarEle2P.ToolTipText = howBarEle2P.ToolName;
            howBarEle2P.ToolImageIndex = imgHowBarEle2P;
            howBarEle2P.ToolClickHandler += new ToolClickEventHandler(OnClickHowBarEle2P);
            AddBarElements.SubOrHowTools.Add(howBarEle2P);

            //BarElements.howBarElePlane2P.bmp
            ToolsData howBarElePlane2P = new ToolsData(new Guid("{7FEBAEB0-915D-4F6F-87B8-25F296D65DDA}"));
            howBarElePlane2P.ToolType = ToolsData.TypeOfTool.Tool;
            howBarElePlane2P.ToolName = ResourceHelper.GetString("howBarElePlane2P");
            howBarElePlane2P.ToolTipText = howBarElePlane2P.ToolName;
            // Takes the index loaded from howBarElePlane2P.bmp, which is stored in
            // imgHowBarElePlane2V.
            howBarElePlane2P.ToolImageIndex = imgHowBarElePlane2V;
            howBarElePlane2P.ToolClickHandler += new ToolClickEventHandler(OnClickHowBarEle2PPlane);
            AddBarElements.SubOrHowTools.Add(howBarElePlane2P);

            //BarElements.howRafterPlumb.bmp
            ToolsData howRafterPlumb = new ToolsData(new Guid("{9243DA55-BCD8-4EBB-939B-96C78A9D5CE8}"));
            howRafterPlumb.ToolType = ToolsData.TypeOfTool.Tool;
            howRafterPlumb.ToolName = ResourceHelper.GetString("howRafterPlumb");
            howRafterPlumb.ToolTipText = howRafterPlumb.ToolName;
            howRafterPlumb.ToolImageIndex = imgHowRafterPlumb;
            // The rafter-plumb entry runs OnClickHowBarElePlumb, which inserts through
            // ToolInsertBar2PPlumb.
            howRafterPlumb.ToolClickHandler += new ToolClickEventHandler(OnClickHowBarElePlumb);
            AddBarElements.SubOrHowTools.Add(howRafterPlumb);

            _plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, AddBarElements,
                      ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //Edit Elements
            ToolsData toolEditElements = new ToolsData(new Guid("{E0A73947-869A-4A44-87E6-C8C453A7C3DF}"));
            toolEditElements.ToolName = ResourceHelper.GetString("strEditElements");
            toolEditElements.ToolType = ToolsData.TypeOfTool.Tool;
            toolEditElements.ToolImageIndex = imgEditElements;
            toolEditElements.ToolTipText = toolEditElements.ToolName;
            // Created unconditionally; both trim entries are added to this list.
            toolEditElements.SubOrHowTools = new ToolsDataList();

            //TrimOn1Plane.
            ToolsData trimOn1 = new ToolsData(new Guid("{F2C14E2D-B7AF-46A2-9EDC-D570E720C235}"));
            trimOn1.ToolType = ToolsData.TypeOfTool.Tool;
            trimOn1.ToolName = ResourceHelper.GetString("strTrimOn1Plane");
            trimOn1.ToolTipText = trimOn1.ToolName;
            trimOn1.ToolImageIndex = imgEditElementsTrimOn1Plane;
            // Both trim entries differ only in their handler, which passes 1 or 2 as the last
            // argument of BarToolTrim.
            trimOn1.ToolClickHandler += new ToolClickEventHandler(OnClickTrimOn1Plane);
            toolEditElements.SubOrHowTools.Add(trimOn1);

            //TrimOn2Planes.
            ToolsData trimOn2 = new ToolsData(new Guid("{7ECC7612-29F7-4F5B-B6EC-C85868F0A5D9}"));
            trimOn2.ToolType = ToolsData.TypeOfTool.Tool;
            trimOn2.ToolName = ResourceHelper.GetString("strTrimOn2Planes");
            trimOn2.ToolTipText = trimOn2.ToolName;
            trimOn2.ToolImageIndex = imgEditElementsTrimOn2Planes;
            trimOn2.ToolClickHandler += new ToolClickEventHandler(OnClickTrimOn2Planes);
            toolEditElements.SubOrHowTools.Add(trimOn2);

            // Last ribbon tool group; the dialog-page hook and the toolbar toggle follow.
            plugInHost.CategoryAddTool(toolGroupUID, roofConsToolUID_2, _toolsImageList, toolEditElements,
                ApplicationRibbonTabs.Building, BuildingRibbonGroups.Polygon.ToString());

            //Add dialog-pages
            Brivelin.CyCore.BaseProperties.AddingDialogPages += new Brivelin.CyGUI.Base.AddDialogPagesEventHandler(OnAddingDialogPages);

            // Toolbar entry for the Views toolbar; its tool list is created with capacity 1 for
            // the single toggle below, and it points at the shared image list so ToolImageIndex 20
            // resolves.
            ToolbarToolsData toolbarTools = new ToolbarToolsData(ApplicationToolbars.Views);
            toolbarTools.ParentPlugIn = this;
            toolbarTools.ToolbarToolsImageList = _toolsImageList;
            toolbarTools.ToolbarTools = new ToolsDataList(1);

            ToolsData toolTimberWorkOnOff = new ToolsData(new Guid("{340149C9-C5EE-44FC-842E-303269F27F31}"));
            toolTimberWorkOnOff.ToolName = ResourceHelper.GetString("strTimberWorkOnOff");
            // A check button, so the host shows its pressed state; the handler toggles view
            // visibility rather than reading that state.
            toolTimberWorkOnOff.ToolType = ToolsData.TypeOfTool.PopUpCheckButton;
            toolTimberWorkOnOff.ToolImageIndex = imgTimberWorkOnOff;
            toolTimberWorkOnOff.ToolTipText = ResourceHelper.GetString("strTimberWorkOnOff");
            toolTimberWorkOnOff.DisplayStyle = ToolsData.ToolStyle.Default;
            // The handler flips both the roof-shape subtype flag and the timber-work type
            // exclusions in the active view.
            toolTimberWorkOnOff.ToolClickHandler += new ToolClickEventHandler(button_OnClickVerkOnOff);
            toolbarTools.ToolbarTools.Add(toolTimberWorkOnOff);

            // Must run before the next two calls, which refer to the tool only by its ToolID and
            // place the already added tool on the ribbon and quick-access bar.
            plugInHost.ToolbarAddTools(toolbarTools);

            // Places the same toggle in the Visibility group of the Viewing ribbon tab.
            plugInHost.RibbonTabAddExistingTool(toolTimberWorkOnOff.ToolID.ToString(), ApplicationRibbonTabs.Viewing.ToString(), ViewRibbonGroups.Visibility.ToString());

            // Adds the toggle to the quick-access toolbar by its fixed ID.
            plugInHost.QuickAccessToolBarAddExistingTools(toolTimberWorkOnOff.ToolID);
        }
        /// <summary>
        /// toggles the visibility of the roof layout lines and of the timber work
        /// </summary>
        /// <param name="activeView"></param>
        /// <param name="toolID"></param>
        private void button_OnClickVerkOnOff(Brivelin.CyCore.IView activeView, Guid toolID)
        {
            // The view keeps a list of excluded subtypes; the entry for exactly BaseRoofShape
            // holds three flags, and only flag 1 is changed by this button.
            VisibilitySubType vst = activeView.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Find(item =>
                        item.BaseObjectType == typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape));
            if (vst == null)
            {
                // No entry yet, so one is created with only flag 1 set, which turns that flag on
                // for the first click.
                vst = new VisibilitySubType(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape), 3);
                vst.Flags[0] = false;
                vst.Flags[1] = true;
                vst.Flags[2] = false;
                activeView.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Add(vst);
            }
            else
            {
                // The entry is copied, flag 1 inverted and the old entry removed; the copy goes
                // back only if some flag is still true. Example: an entry with false, true, false
                // becomes all false and is dropped, so the next click takes the branch above and
                // adds it again with flag 1 true.
                VisibilitySubType newVST = new VisibilitySubType(vst);
                newVST.Flags[1] = !newVST.Flags[1];

                activeView.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Remove(vst);
                if (newVST.Flags.Any(b => b))
                    activeView.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Add(newVST);
            }

            // The same eleven structural member types registered under the structure category;
            // they are hidden or shown together.
            Type[] timberWorkTypes = new Type[]
            {
                typeof(DortaRo.Elements.BarElements.BarBaseElement),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamRafter),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamAngleValley),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamValleyBoard),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamTiePiece),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlin),
                typeof(FenviVan.MelvaTix.Elements.Beams.BaseBeamArea),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamCouplingPurlinArea),
                typeof(FenviVan.MelvaTix.Elements.Beams.BeamBattens)
            };
            // The exclusion list is changed in place through this reference.
            var excludedTypes = activeView.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes;
            // BarBaseElement serves as the marker of the current state: if it is not excluded the
            // timber work is treated as shown and all eleven types are hidden, otherwise all
            // eleven are shown again.
            if (!excludedTypes.Contains(typeof(DortaRo.Elements.BarElements.BarBaseElement)))
            {
                //hide the timber work
                foreach (Type type in timberWorkTypes)
                {
                    // Skips types already excluded so none is added twice when only some of them
                    // were hidden before.
                    if (!excludedTypes.Contains(type))
                        excludedTypes.Add(type);
                }
            }
            else
            {
                //show the timber work
                foreach (Type type in timberWorkTypes)
                    excludedTypes.Remove(type);
            }
            // Applies the changed exclusions to the view; without this call the lists change but
            // the display is not adjusted.
            activeView.ViewMap.ViewMan.AdjustVisibility();
        }

        /// <summary>
        /// Finds the excluded-subtype entry whose type is exactly BaseRoofShapeEx in the given
        /// view, or null when the view has none; the toggle above works on BaseRoofShape instead.
        /// </summary>
        private VisibilitySubType getRoofBufferVisibility(Brivelin.CyCore.IView activeview)
        {
            VisibilitySubType vst = activeview.ViewMap.ViewMan.ViewVisibilities.ExcludedSubTypes.Find(item =>
                        item.BaseObjectType == typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx));
            return vst;
        }

        /// <summary>
        /// Nothing is released here; the static image list and the subscriptions made in the
        /// constructor and Initialize stay in place.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// The four IPlugIn text properties return the values fixed when the instance was created.
        /// </summary>
        public string Description
        {
            get { return _plugInDescription; }
        }
        public string Author
        {
            get { return _plugInAuthor; }
        }
        public string Name
        {
            get { return _plugInName; }
        }
        public string Version
        {
            get { return _plugInVersion; }
        }
        /// <summary>
        /// Starts two-point bar insertion: pushes the insert tool, then a roof-surface selection
        /// tool built with the insert tool as its target; any exception is logged with its stack
        /// trace and nothing more is pushed.
        /// </summary>
        private void OnClickHowBarEle2P(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                // Uses the bar properties registered for BarBaseElement with key 0 if the host has
                // them, else a new default set, so the insert tool receives a properties object in
                // either case.
                BarBaseProperties bp = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BarBaseElement), 0
                    , typeof(BarBaseProperties)) as BarBaseProperties;
                if (bp == null)
                    bp = new BarBaseProperties(typeof(BarBaseElement), 0, true);

                ToolInsertBar2P clickTool = new ToolInsertBar2P(activeview.Document, activeview.ActiveFoil, 
                    ResourceHelper.GetString("strUndoBarEle2P"), 
                    null, 0, bp);

                // Pushed before the selection tool, so the selection tool ends up above it on the
                // document's tool stack.
                activeview.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeview.Document, activeview.ActiveFoil, 
                    clickTool, ResourceHelper.GetString("strUndoBarEle2P"), null, 99999);
                // A fixed literal rather than a string-table entry, so this status text does not
                // change with the culture.
                selFrame.statusText = "Dach selektieren";
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Same sequence as OnClickHowBarEle2P with ToolInsertBar2PPlane; the insert tool gets the
        /// Plane undo text, while the selection tool keeps the strUndoBarEle2P text.
        /// </summary>
        private void OnClickHowBarEle2PPlane(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                BarBaseProperties bp = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BarBaseElement), 0
                    , typeof(BarBaseProperties)) as BarBaseProperties;
                if (bp == null)
                    bp = new BarBaseProperties(typeof(BarBaseElement), 0, true);

                ToolInsertBar2PPlane clickTool = new ToolInsertBar2PPlane(activeview.Document, activeview.ActiveFoil,
                    ResourceHelper.GetString("strUndoBarEle2PPlane"),
                    null, 0, bp);

                activeview.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeview.Document, activeview.ActiveFoil, 
                    clickTool, ResourceHelper.GetString("strUndoBarEle2P"), null, 99999);
                selFrame.statusText = "Dach selektieren";
                activeview.Document.ToolStack.Push(selFrame, true);

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Same sequence as the two handlers above with ToolInsertBar2PPlumb, but the selection
        /// tool receives 1 instead of 99999 as its last argument and a different fixed status
        /// literal.
        /// </summary>
        private void OnClickHowBarElePlumb(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                BarBaseProperties bp = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BarBaseElement), 0
                    , typeof(BarBaseProperties)) as BarBaseProperties;
                if (bp == null)
                    bp = new BarBaseProperties(typeof(BarBaseElement), 0, true);

                ToolInsertBar2PPlumb clickTool = new ToolInsertBar2PPlumb(activeview.Document, activeview.ActiveFoil,
                    ResourceHelper.GetString("strUndoBarEle2PPlane"),
                    null, 0, bp);

                activeview.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeview.Document, activeview.ActiveFoil, 
                    clickTool, ResourceHelper.GetString("strUndoBarEle2P"), null, 1);
                selFrame.statusText = "Dachfläche selektieren";
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Starts trimming bars against one plane: a BarToolTrim with 1 as its last argument, then
        /// a BarToolSelect built with it as target; both share the localized status text and undo
        /// text.
        /// </summary>
        private void OnClickTrimOn1Plane(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strBarTrim");
                string undoText = ResourceHelper.GetString("undoBarTrim");
                // The final argument 1 is the only difference from OnClickTrimOn2Planes, which
                // passes 2.
                BarToolTrim clickTool = new BarToolTrim(activeview.Document, activeview.ActiveFoil, undoText, null, 0, 1);
                clickTool.statusText = statusBarText;
                activeview.Document.ToolStack.Push(clickTool, true);

                // The selection tool gets the trim tool as target and two null arguments.
                BarToolSelect selFrame = new BarToolSelect(activeview.Document, activeview.ActiveFoil, clickTool, undoText, null, null);
                selFrame.statusText = statusBarText;
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Identical to OnClickTrimOn1Plane except that BarToolTrim receives 2 as its last
        /// argument.
        /// </summary>
        private void OnClickTrimOn2Planes(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strBarTrim");
                string undoText = ResourceHelper.GetString("undoBarTrim");
                BarToolTrim clickTool = new BarToolTrim(activeview.Document, activeview.ActiveFoil, undoText, null, 0, 2);
                clickTool.statusText = statusBarText;
                activeview.Document.ToolStack.Push(clickTool, true);

                BarToolSelect selFrame = new BarToolSelect(activeview.Document, activeview.ActiveFoil, clickTool, undoText, null, null);
                selFrame.statusText = statusBarText;
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Pushes only the circular-floor tool, with no selection step and no exception handling.
        /// </summary>
        private void OnClickROAddCircFloor(CyCore.IView activeview, Guid toolID)
        {
            // The tool is created only for a graphic view with a document; for a null view or a
            // non-graphic one the click does nothing.
            if (activeview != null && activeview.IsGraphicView && activeview.Document != null)
            {
                // Built with the Rectangular polygon type from ToolPolygon.PolyType.
                Tool clickTool = new ToolRoofCircFloor(activeview.Document, activeview.ActiveFoil
                     , ResourceHelper.GetString("strRoofShapeUndoText"), null, 0, ToolPolygon.PolyType.Rectangular);
                activeview.Document.ToolStack.Push(clickTool, true);
            }
        }

        /// <summary>
        /// Starts roof conflation: the conflate tool is pushed first, then a roof selection tool
        /// targeting it with 2 as its last argument; the same localized string serves as status
        /// text and undo text.
        /// </summary>
        private void OnClickROConflateRoofs(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strInsertConflateRoofs");
                string undoText = ResourceHelper.GetString("strInsertConflateRoofs");
                ToolRoofConflate clickTool = new ToolRoofConflate(activeview.Document, activeview.ActiveFoil, undoText, null, 0);
                clickTool.statusText = statusBarText;
                activeview.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofs selFrame = new ToolSelectRoofs(activeview.Document, activeview.ActiveFoil, clickTool, undoText, null, 2);
                selFrame.statusText = statusBarText;
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Same pattern as OnClickROConflateRoofs with the different-foils variants of both tools
        /// and their own localized string.
        /// </summary>
        private void OnClickROConflateRoofsInDifferentFoils(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strInsertConflateRoofsInDifferentFoils");
                string undoText = ResourceHelper.GetString("strInsertConflateRoofsInDifferentFoils");
                ToolRoofConflateInDifferentFoils clickTool = new ToolRoofConflateInDifferentFoils(activeview.Document, activeview.ActiveFoil, undoText, null, 0);
                clickTool.statusText = statusBarText;
                activeview.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofsInDifferentFoils selFrame = new ToolSelectRoofsInDifferentFoils(activeview.Document, activeview.ActiveFoil
                    , clickTool, undoText, null, 2);
                selFrame.statusText = statusBarText;
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Pushes a single ToolRoofVerge built from the localized verge string; titleString is read
        /// from the same key, but only menuString is passed to the tool.
        /// </summary>
        private void OnClickIRVergesOnNewFoil(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string titleString = ResourceHelper.GetString("strInsertRoofVerges");
                string menuString = ResourceHelper.GetString("strInsertRoofVerges");
                ToolRoofVerge selFrame = new ToolRoofVerge(activeview.Document, activeview.ActiveFoil, menuString);
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Starts a rectangular roof hole: the hole tool is pushed, then a roof-surface selection
        /// tool targeting it with 1 as its last argument; status text and undo text come from
        /// different string keys.
        /// </summary>
        private void OnClickHowRoofHoleRect(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("howRoofHoleRect");
                string undoText = ResourceHelper.GetString("strInsertRoofHole");
                ToolRoofHoleRect showHowTool = new ToolRoofHoleRect(activeview.Document, activeview.ActiveFoil, undoText);
                showHowTool.statusText = statusBarText;
                activeview.Document.ToolStack.Push(showHowTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeview.Document, activeview.ActiveFoil, showHowTool, undoText, null, 1);
                selFrame.statusText = statusBarText;
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Same pattern as OnClickHowRoofHoleRect with ToolRoofHolePoly and the polygon status
        /// text.
        /// </summary>
        private void OnClickHowRoofHolePoly(Brivelin.CyCore.IView activeview, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("howRoofHolePoly");
                string undoText = ResourceHelper.GetString("strInsertRoofHole");
                ToolRoofHolePoly showHowTool = new ToolRoofHolePoly(activeview.Document, activeview.ActiveFoil, undoText);
                showHowTool.statusText = statusBarText;
                activeview.Document.ToolStack.Push(showHowTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeview.Document, activeview.ActiveFoil, 
                    showHowTool, undoText, null, 1);
                selFrame.statusText = statusBarText;
                activeview.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Starts battens insertion for all roof faces; it matches OnClickBattensSingleSurface
        /// except for the status text key and the 99999 passed to the selection tool instead of 1.
        /// </summary>
        private void OnClickBattensAllSurfaces(Brivelin.CyCore.IView activeView, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strBattensAllSurfaces");
                // A fixed literal rather than a string-table entry, shared with the single-surface
                // handler.
                string undoText = "Dachlatten einfügen / ändern";
                ToolInsertRoofBattens clickTool = new ToolInsertRoofBattens(activeView.Document, activeView.ActiveFoil, undoText, null, 0);
                clickTool.statusText = statusBarText;
                activeView.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeView.Document, activeView.ActiveFoil, 
                    clickTool, undoText, null, 99999);
                selFrame.statusText = statusBarText;
                activeView.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Single-surface battens variant; the selection tool receives 1 as its last argument.
        /// </summary>
        private void OnClickBattensSingleSurface(Brivelin.CyCore.IView activeView, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strBattensSingleSurfaces");
                string undoText = "Dachlatten einfügen / ändern";
                ToolInsertRoofBattens clickTool = new ToolInsertRoofBattens(activeView.Document, activeView.ActiveFoil, undoText, null, 0);
                clickTool.statusText = statusBarText;
                activeView.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeView.Document, activeView.ActiveFoil, 
                    clickTool, undoText, null, 1);
                selFrame.statusText = statusBarText;
                activeView.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Hall purlin insertion for all roof faces; differs from OnClickHallPurSingleSurface only
        /// in the status text key and the 99999 passed to the selection tool.
        /// </summary>
        private void OnClickHallPurAllSurfaces(Brivelin.CyCore.IView activeView, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strHallPurAllSurfaces");
                // A fixed literal rather than a string-table entry, shared with the single-surface
                // handler.
                string undoText = "Hallenpfetten / Koppelpfetten einfügen / ändern";
                ToolInsertHallPurlins clickTool = new ToolInsertHallPurlins(activeView.Document, activeView.ActiveFoil, undoText, null, 0);
                clickTool.statusText = statusBarText;
                activeView.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeView.Document, activeView.ActiveFoil, 
                    clickTool, undoText, null, 99999);
                selFrame.statusText = statusBarText;
                activeView.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Single-surface hall purlin variant; the selection tool receives 1 as its last argument.
        /// </summary>
        private void OnClickHallPurSingleSurface(Brivelin.CyCore.IView activeView, Guid toolID)
        {
            try
            {
                string statusBarText = ResourceHelper.GetString("strHallPurSingleSurfaces");
                string undoText = "Hallenpfetten / Koppelpfetten einfügen / ändern";
                ToolInsertHallPurlins clickTool = new ToolInsertHallPurlins(activeView.Document, activeView.ActiveFoil, undoText, null, 0);
                clickTool.statusText = statusBarText;
                activeView.Document.ToolStack.Push(clickTool, true);

                ToolSelectRoofSurfaces selFrame = new ToolSelectRoofSurfaces(activeView.Document, activeView.ActiveFoil, 
                    clickTool, undoText, null, 1);
                selFrame.statusText = statusBarText;
                activeView.Document.ToolStack.Push(selFrame, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// To add the dialogpages in order.
        /// </summary>
        /// <param name="sender">The properties object the dialog pages are added for.</param>
        /// <param name="e">The page container and the parent page node.</param>
        private void OnAddingDialogPages(object sender, Brivelin.CyGUI.Base.AddDialogPagesEventArgs e)
        {
            // Each sender type is tested in its own if, not an else-if chain, so a properties
            // object matching several checks receives pages from each; any exception is logged
            // with its stack trace and the dialog keeps the pages added up to that point.
            try
            {
                //RoofShapeProperties
                if (sender is FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties)
                {
                    // Cast after the is test, so shapeProps is not null and the check below always
                    // passes.
                    FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties shapeProps = (FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties)sender;

                    if (shapeProps != null)
                    {
                        // The first top-level page node is taken as the roof node that receives
                        // the hall construction page and the cladding sub-pages.
                        CyPageNode roofNode = e.PageContainer.PageNodes[0];
                        if (roofNode != null)
                        {
                            RoofHallConsPage dialogPage = new RoofHallConsPage();
                            dialogPage.SetDataReference(shapeProps);
                            // Appended under the roof node before the scan below, so the scan also
                            // visits this new page.
                            roofNode.PageNodes.Add(dialogPage);

                            foreach (CyPageNode p in roofNode.PageNodes)
                            {
                                // Matches a page by the text its ToString returns against a fixed
                                // fully qualified type name, so the page is found without a
                                // reference to its type; break stops after the first match, so the
                                // three cladding pages are added under one node only.
                                if (p.DialogPage.ToString() == "Brivelin.PlugIns.RoofConstruction.RoofCladdingPropertiesPage")
                                {
                                    TrapezProfileCladdingPage trapezCladPage = new TrapezProfileCladdingPage();
                                    trapezCladPage.SetDataReference(shapeProps);
                                    p.PageNodes.Add(trapezCladPage);

                                    CorrugatedSheetCladdingPage corrSheetCladPage = new CorrugatedSheetCladdingPage();
                                    corrSheetCladPage.SetDataReference(shapeProps);
                                    p.PageNodes.Add(corrSheetCladPage);

                                    StandingSeamCladdingPage standingSeamCladPage = new StandingSeamCladdingPage();
                                    standingSeamCladPage.SetDataReference(shapeProps);
                                    p.PageNodes.Add(standingSeamCladPage);

                                    break;
                                }
                            }
                        }

                        // Besides finding the roof body node, this call adds a profile pair page
                        // under each child of that node.
                        CyPageNode roofBodyNode = GetRoofProfileDialogPageNode(e, shapeProps);
                        // Without a matching node, the second top-level node is used when there is
                        // one; with a single top-level node roofBodyNode stays null and no profile
                        // page is added.
                        if (roofBodyNode == null && e.PageContainer.PageNodes.Count > 1)
                        {
                            roofBodyNode = e.PageContainer.PageNodes[1];
                        }

                        // Only an empty node gets the page built with -1; a node found above that
                        // has children already received one pair page per child.
                        if (roofBodyNode != null && roofBodyNode.PageNodes.Count == 0)
                        {
                            // The -1 passed here stands in the place where the lookup above passes
                            // each child's Index.
                            RoofProfilePairPage profilePairPage = new RoofProfilePairPage(-1);
                            profilePairPage.SetDataReference(shapeProps);
                            roofBodyNode.PageNodes.Add(profilePairPage);
                        }
                    }
                }

                //TrimCut-Properties
                if (sender is DortaRo.Elements.Edit.TrimCutProperties)
                {
                    // Cast with as after the is test, so cutProps is not null here.
                    TrimCutProperties cutProps = (sender as TrimCutProperties);

                    TrimCutPage dialogPage = new TrimCutPage();
                    dialogPage.SetDataReference(cutProps);

                    // ResourceHelper.LoadBitmap returns null for a missing resource and scales
                    // others to fit a square of the given size by the smaller ratio; a 24x12 image
                    // asked for at 16 gets ratios 0.67 and 1.33, uses 0.67 and becomes 16x8.
                    dialogPage.TreeImage = ResourceHelper.LoadBitmap("EditElements.DialogBarTrim16.png", 16);
                    dialogPage.ListImage = ResourceHelper.LoadBitmap("EditElements.DialogBarTrim32.png", 32);
                    dialogPage.Text = ResourceHelper.GetString("strTrimCutPage");
                    // With a parent page node the page goes under it, else at the top level of the
                    // container; every page added below follows this rule.
                    if (e.ParentPageNode != null)
                        e.ParentPageNode.PageNodes.Add(dialogPage);
                    else
                        e.PageContainer.PageNodes.Add(dialogPage);
                }

                //BarDivide-Props
                if (sender is FenviVan.MelvaTix.Elements.Beams.BeamDivideProperties)
                {
                    FenviVan.MelvaTix.Elements.Beams.BeamDivideProperties barProps = (FenviVan.MelvaTix.Elements.Beams.BeamDivideProperties)sender;
                    // The dialog title depends on the divided type: BarBaseElement gets the bar
                    // field text, every other type the rafter field text.
                    if (barProps.BaseObjectType == typeof(DortaRo.Elements.BarElements.BarBaseElement))
                        e.PageDialog.Text = ResourceHelper.GetString("strBarField");
                    else
                        e.PageDialog.Text = ResourceHelper.GetString("strRafterField");

                    BeamAreaDividePage dialogPage = new BeamAreaDividePage();
                    dialogPage.SetDataReference(barProps);
                    // The same 16 and 32 scaling applies to these bitmap resources as to the PNG
                    // pages.
                    dialogPage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogDivide16.bmp", 16);
                    dialogPage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogDivide32.bmp", 32);
                    dialogPage.Text = ResourceHelper.GetString("strBarDivide");
                    if (e.ParentPageNode != null)
                        e.ParentPageNode.PageNodes.Add(dialogPage);
                    else
                        e.PageContainer.PageNodes.Add(dialogPage);
                }

                //BarBase-Properties
                if (sender is FenviVan.MelvaTix.Elements.IBarNcBaseProperties)
                {
                    // Matched by interface, so any properties type implementing
                    // IBarNcBaseProperties gets these pages; the common and size pages are added
                    // in every such case.
                    FenviVan.MelvaTix.Elements.IBarNcBaseProperties beamProps = sender as FenviVan.MelvaTix.Elements.IBarNcBaseProperties;

                    // Common element page first, size page second, so that is their order under
                    // the parent node or container.
                    EleCommonPage elePage = new EleCommonPage();
                    elePage.SetDataReference(beamProps as CyDialogData);
                    elePage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogBarEle16.bmp", 16);
                    elePage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogBarEle32.bmp", 32);
                    elePage.Text = ResourceHelper.GetString("strDialogBarElement");
                    if (e.ParentPageNode != null)
                        e.ParentPageNode.PageNodes.Add(elePage);
                    else
                        e.PageContainer.PageNodes.Add(elePage);

                    BarEleBasePage sizePage = new BarEleBasePage();
                    sizePage.SetDataReference(beamProps as CyDialogData);
                    sizePage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogBarSize16.bmp", 16);
                    sizePage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogBarSize32.bmp", 32);
                    sizePage.Text = ResourceHelper.GetString("strDialogSizeElement");
                    if (e.ParentPageNode != null)
                        e.ParentPageNode.PageNodes.Add(sizePage);
                    else
                        e.PageContainer.PageNodes.Add(sizePage);

                    // The parent element of the properties decides whether a position page is
                    // added; it must implement IBarNcBaseElement.
                    var barNcBase = (beamProps as AECProperties).Parent as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
                    // The position page is added only when that element exists and has a Tool3D;
                    // without one the dialog shows just the common and size pages.
                    if (barNcBase != null && barNcBase.Tool3D != null)
                    {
                        BarElePositionPage posPage = new BarElePositionPage();
                        posPage.SetDataReference(beamProps as CyDialogData);
                        posPage.TreeImage = ResourceHelper.LoadBitmap("BarElements.DialogBarPos16.bmp", 16);
                        posPage.ListImage = ResourceHelper.LoadBitmap("BarElements.DialogBarPos32.bmp", 32);
                        posPage.Text = ResourceHelper.GetString("strDialogBarPosition");
                        if (e.ParentPageNode != null)
                            e.ParentPageNode.PageNodes.Add(posPage);
                        else
                            e.PageContainer.PageNodes.Add(posPage);
                    }
                }

                //RoofWindZone
                if (sender.GetType() == typeof(FenviVan.MelvaTix.Elements.Roof.RoofWindZoneProperties))
                {
                    // Matched by exact runtime type, unlike the is checks above, so a subclass of
                    // RoofWindZoneProperties gets no wind zone page here.
                    FenviVan.MelvaTix.Elements.Roof.RoofWindZoneProperties windProps =
                        sender as FenviVan.MelvaTix.Elements.Roof.RoofWindZoneProperties;

                    RoofWindZonePage windPage = new RoofWindZonePage();
                    windPage.SetDataReference(windProps);
                    // Loaded at 16 and 32 from PNG resources in the WindZone folder, as for the
                    // other pages.
                    windPage.TreeImage = ResourceHelper.LoadBitmap("WindZone.DialogWindZone16.png", 16);
                    windPage.ListImage = ResourceHelper.LoadBitmap("WindZone.DialogWindZone32.png", 32);
                    windPage.Text = ResourceHelper.GetString("strRoofWindZoneElement");
                    if (e.ParentPageNode != null)
                        e.ParentPageNode.PageNodes.Add(windPage);
                    else
                        e.PageContainer.PageNodes.Add(windPage);
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is written to the log, not the exception message.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// To get the PageNode for the DialogPage RoofProfilePairPage.
        /// </summary>
        /// <param name="e">The event information.</param>
        /// <param name="shapeProps">The RoofShapeProperties for the inserted roof.</param>
        /// <returns>The PageNode for the DialogPage RoofProfilePairPage.</returns>
        private static CyPageNode GetRoofProfileDialogPageNode(Brivelin.CyGUI.Base.AddDialogPagesEventArgs e, FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties shapeProps)
        {
            // Scans only the top-level page nodes and stops at the first one holding the roof body
            // data of this roof.
            CyPageNode roofBodyNodeFound = null;
            foreach (CyPageNode node in e.PageContainer.PageNodes)
            {
                // The node must have data, carry the localized roof construction dialog text and
                // have data equal to shapeProps; the null test comes first so Equals is never
                // called on null data.
                if (IsRoofProfileDialogPageNode(shapeProps, node))
                {
                    roofBodyNodeFound = node;

                    foreach (CyPageNode pairNode in roofBodyNodeFound.PageNodes)
                    {
                        // Each child gets its own pair page built with the child's Index, so a
                        // node with children at indices 0 and 1 receives two pages built with 0
                        // and 1.
                        RoofProfilePairPage dialogPage = new RoofProfilePairPage(pairNode.Index);
                        dialogPage.SetDataReference(shapeProps);
                        pairNode.PageNodes.Add(dialogPage);
                    }
                    // Only the first matching node is filled and returned.
                    break;
                }
            }
            // Null when no top-level node matches; the caller then falls back to the second
            // top-level node.
            return roofBodyNodeFound;
        }

        /// <summary>
        /// To check if a PageNode is the PageNode for the DialogPage RoofProfilePairPage.
        /// </summary>
        /// <param name="shapeProps">The RoofShapeProperties for the inserted roof.</param>
        /// <param name="pageNode"></param>
        /// <returns>True if the PageNode is the PageNode for the DialogPage RoofProfilePairPage, else false.</returns>
        private static bool IsRoofProfileDialogPageNode(FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties shapeProps, CyPageNode pageNode)
        {
            // page with data reference to roof body of inserted roof
            return (pageNode.DialogPage.Data != null && pageNode.Text == FenviVan.MelvaTix.ResourceHelper.GetString("strRoofConstDlg") && pageNode.DialogPage.Data.Equals(shapeProps));
        }

        /// <summary>
        /// Handles host notifications whose description is the removed-from-document value and
        /// whose sender is a string key; the key selects the action, and some cases write their
        /// answer back into e.returnedData. Every exception here is swallowed without logging.
        /// </summary>
        private void OnInsertObject(object sender, FenviVan.MelvaTix.AECEventArgs e)
        {
            try
            {
                // Every key below is handled only under this description; the same keys with any
                // other description are ignored.
                if (e.description.Equals(FenviVan.MelvaTix.eAECEventArgsDescription.OBJ_REMOVED_FROM_DOCUMENT))
                {
                    // Any sender that is not a string ends the handling here.
                    String s = sender as String;
                    if (s != null)
                    {
                        switch (s)
                        {
                            // A removed node element whose ancestors include both a
                            // BaseRoofShapeEx and a BaseRoofSection marks that roof shape as free
                            // timber work.
                            case "AECNcNodeElement.UpdateModified.ObjectDocRemoved":
                                try
                                {
                                    FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement elem = e.data as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement;
                                    if (elem != null)
                                    {
                                        var roofShapeEx = elem.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx;
                                        var roofSec = elem.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofSection;
                                        // Both ancestors are required; a node under a roof shape
                                        // but outside a roof section leaves the flag unchanged.
                                        if ((roofShapeEx != null) && (roofSec != null))
                                            roofShapeEx.ShapeProps.IsFreeTimberWork = true;
                                    }
                                }
                                catch { }
                                break;
                            // A node element set to manual marks its roof shape as free timber
                            // work, but only when its NODE_CALCULATION flag is manual and it lies
                            // under a BaseRoofShapeEx; no roof section check applies here.
                            case "AECNcNodeElement.SetManuel":
                                try
                                {
                                    FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement elem = e.data as FenviVan.MelvaTix.Elements.Beams.AECNcNodeElement;
                                    if ((elem != null) && (elem.IsManuel(FenviVan.MelvaTix.Elements.Common.ComponentManuelFlags.NODE_CALCULATION)))
                                    {
                                        var roofShapeEx = elem.FindParent(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx)) as FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx;
                                        if (roofShapeEx != null)
                                            roofShapeEx.ShapeProps.IsFreeTimberWork = true;
                                    }
                                }
                                catch { }
                                break;
                            // The page's timber checkbox state is handed on as false or true to
                            // setTimberWorkOnOff.
                            case "WoodConstructionPage.chkFreeTimberCons_FALSE":
                                setTimberWorkOnOff(e, false);
                                break;
                            case "WoodConstructionPage.chkFreeTimberCons_TRUE":
                                setTimberWorkOnOff(e, true);
                                break;
                            // Answers with the checkbox state as text in e.returnedData.
                            case "WoodConstructionPage.ShowChkFreeTimberCons":
                                showChkFreeTimberCons(e);
                                break;
                            // Answers true, so the sender learns this plug-in handles the event.
                            case "CreateAndInsertRoof.CheckRoofConsExPlugin":
                                bool bCheckRoofConsEx = true;
                                e.returnedData = bCheckRoofConsEx;
                                break;
                            // These five keys fall through to the same call; the truss distance
                            // key below makes the same call in its own case.
                            case "RoofHallConsPage.ckWithHallRoofChanged":
                            case "RoofSectionPage.ProjectionChanged":
                            case "VergeDetailsPropertiesPage.RafterDistanceChanged":
                            case "WoodDimensionsPage.RafterChanged":
                            case "WoodConstructionPage.RafterDistanceChanged":
                                setAngleErrorOnIncorrectConstruction(e);
                                break;
                            case "RoofHallConsPage.TrussDistanceChanged":
                                setAngleErrorOnIncorrectConstruction(e);
                                break;
                        }
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Writes the text Checked or UnChecked into e.returnedData for the timber work checkbox:
        /// UnChecked by default, Checked when the shape properties belong to a BaseRoofShapeEx roof
        /// buffer and have IsFreeTimberWork set.
        /// </summary>
        private static void showChkFreeTimberCons(FenviVan.MelvaTix.AECEventArgs e)
        {
            if (e != null)
                e.returnedData = "UnChecked";
            // Data that is not RoofShapeProperties leaves the default answer in place.
            FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties shapeProp = e.data as FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties;
            if (shapeProp != null)
            {
                // Only a roof buffer of type BaseRoofShapeEx is examined; any other buffer keeps
                // the UnChecked default.
                FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx roofShapeEx = shapeProp.TheRoofBuffer as FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx;
                if (roofShapeEx != null)
                {
                    if (shapeProp.IsFreeTimberWork)
                        e.returnedData = "Checked";
                    else
                    {
                        // In this branch IsFreeTimberWork is false, so both outcomes of the nested
                        // test write UnChecked.
                        if (getAngleErrorOfToolRoofShapeExToBeam(roofShapeEx))
                        {
                            if (!shapeProp.IsFreeTimberWork)
                                e.returnedData = "UnChecked";
                            else
                                e.returnedData = "Checked";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one BaseBeamArea child of the roof shape has its
        /// DivideProperties POINTS flag set to manual, false when none has or there are no such
        /// children.
        /// </summary>
        private static bool getAngleErrorOfToolRoofShapeExToBeam(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx brShapeEx)
        {
            bool retVal = false;
            // The second argument true is passed to FindChildren along with the BaseBeamArea type.
            List<Brivelin.CyCore.IBaseObject> children = brShapeEx.FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BaseBeamArea), true);
            foreach (Brivelin.CyCore.IBaseObject child in children)
            {
                // Direct cast; each child returned for the BaseBeamArea type is treated as one.
                if (((FenviVan.MelvaTix.Elements.Beams.BaseBeamArea)child).DivideProperties.IsManuel(FenviVan.MelvaTix.Elements.Common.ComponentManuelFlags.POINTS))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Picks the message and title for a roof shape that already has a construction: the hall
        /// texts when the shape is a hall construction, the rafter texts otherwise; both out values
        /// are set on every path.
        /// </summary>
        private static void getIncorrectConsTitleAndMessage(FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx toolRoofShapeEx
            , out string msg, out string title)
        {
            if (toolRoofShapeEx.ShapeProps.IsHallConstruction)
            {
                msg = ResourceHelper.GetString("msgHallConstructionExists");
                title = ResourceHelper.GetString("strTitleHallConstructionExists");
            }
            else
            {
                msg = ResourceHelper.GetString("msgRafterConstructionExists");
                title = ResourceHelper.GetString("strTitleRafterConstructionExists");
            }
        }
    }
}
