/*
 * Gathers, for a dialog, the excavation bodies that buildings and solid subtractions cut into the
 * first terrain of the active document, and shows them in one 3D preview. GetData fills List and
 * the shared working TerrainSolid, handling buildings before subtractions. Each element is removed
 * from TerrainSolid, and its overlap with the uncut terrain above 1E-05 becomes an ExcavationInfo.
 * CreatePreviewObject draws TerrainSolid and List into Preview3D, so GetData and the Preview3D
 * setter must come first. AddDialogPages binds two pages to this object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.Terrain.Utils;
using Brivelin.Preview;

namespace Brivelin.PlugIns.Terrain.Excavation
{
    [Serializable]
    public class TerrainElementsProperties : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Preview that CreatePreviewObject clears and fills; it must be assigned through Preview3D
        /// first.
        /// </summary>
        private Preview.BrivelinPreview mPreview3D    = null;
        /// <summary>
        /// Group node whose child 0 is the terrain node; PreviewTerrain reads it.
        /// </summary>
        private ISceneNode              mPreviewObject  = null;
        /// <summary>
        /// Set by GetData, with one entry per building or subtraction that digs into the terrain.
        /// </summary>
        private      List<ExcavationInfo> m_List = null;

        public TerrainElementsProperties()
        {
        }

        /// <summary>
        /// Sets nothing beyond the base class, so a copy made by Clone starts without a list,
        /// preview or TerrainSolid.
        /// </summary>
        public TerrainElementsProperties(TerrainElementsProperties source) :
            base(source)
        {
            if ( source == null ) throw new BaseArgumentNullException("source");
        }

        protected TerrainElementsProperties(System.Runtime.Serialization.SerializationInfo info,
                                            System.Runtime.Serialization.StreamingContext context) :
            base(info, context)
        {
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
        }

        public override object Clone()
        {
            return new TerrainElementsProperties(this);
        }

        /// <summary>
        /// Adds the terrain elements page, then the volumes page, both bound to this object. They
        /// go under ParentPageNode if one is set, otherwise into PageContainer. Returns false only
        /// for null args.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if ( args == null ) return false;
             
            TerrainElementsPropertiesPage page = new TerrainElementsPropertiesPage();
            page.SetDataReference(this);
            page.ListImage = Brivelin.Plugins.Terrain.ResourceHelper.LoadBitmap("imgDigger_32");

            if ( args.ParentPageNode != null )
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            ExcavationVolumesPage veolumepage = new ExcavationVolumesPage();
            veolumepage.SetDataReference(this);
            veolumepage.ListImage = Brivelin.Plugins.Terrain.ResourceHelper.LoadBitmap("imgSum32");

            if ( args.ParentPageNode != null )
            {
                args.ParentPageNode.PageNodes.Add(veolumepage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(veolumepage);
            }

            return true;
        }

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return false;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return false;
        }

        /// <summary>
        /// Needs TerrainSolid, List and Preview3D to be set. Child 0 is the light-blue terrain at
        /// 0.6 transparency. Each entry then adds a semi-transparent main node and an opaque red
        /// intersection node and keeps both, so two entries give five children.
        /// </summary>
        public void CreatePreviewObject()
        {
            mPreviewObject = SceneManager.CreateGroupNode();

            var terrainNode = TerrainSolid.VisualizationObject();
            mPreviewObject.AddChild(terrainNode);
            terrainNode.Material.BaseColor   = new Color4(Color.LightBlue);
            terrainNode.Material.Transparency = 0.6;

            mPreview3D.Scene.ClearScene();
            foreach ( var terrainEle in m_List )
            {
                var npode = terrainEle.MainSolid.VisualizationObject();
                npode.Material.Transparency = 0.5;
                mPreviewObject.AddChild(npode);
                terrainEle.MainNode = npode;

                // Every entry must carry an IntersectionSolid here.
                npode = terrainEle.IntersectionSolid.VisualizationObject();
                npode.Material.Transparency = 0;
                npode.Material.BaseColor = new Color4(Color.Red);
                mPreviewObject.AddChild(npode);
                terrainEle.Node = npode;
            }

            mPreview3D.Scene.AddObject(mPreviewObject);
            mPreview3D.ShowAll();
        }

        public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
        {
        }

        public BrivelinPreview Preview3D
        {
            get
            {
                return mPreview3D;
            }
            set
            {
                mPreview3D = value;
            }
        }

        /// <summary>
        /// Always returns null; no preview object is exposed through this property.
        /// </summary>
        public object PreviewObject
        {
            get
            {
                return null;
            }
        }

        internal List<ExcavationInfo> List
        {
            get { return m_List; }
            set { m_List = value; }
        }

        /// <summary>
        /// Uses only the first BaseTerrain in the foil shell, and the active document must exist.
        /// With no terrain, or no volume result, List stays empty and TerrainSolid is left
        /// unchanged.
        /// </summary>
        internal void GetData()
        {
            BaseTerrain terrainElement = null;
            VolumeResult terrainResult = null;
            m_List = new List<ExcavationInfo>();
            foreach ( IBaseObject baseObject in Brivelin.CyCore.Application.ActiveDocument.FoilShell.BaseObjectList )
            {
                terrainElement = baseObject as BaseTerrain;
                if ( terrainElement != null )
                {
                    terrainResult = terrainElement.GetVolumeResult(new object[] { false });
                    break;
                }
            }
            if ( terrainElement != null && terrainResult != null )
            {
                // TerrainSolid is a copy of the result solid, so the cuts below leave
                // terrainResult.Solid whole for the later copies.
                TerrainSolid = new Solid(terrainResult.Solid);

                #region Hochbauten

                // get all buildings
                BEnvironment envElement = Brivelin.CyCore.Application.ActiveDocument != null
                                          ? AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument)
                                          : null;
                // Buildings come before subtractions, so subtractions see a terrain that every
                // building has already cut.
                foreach ( BBuilding building in envElement.Buildings )
                {
                    Solid solid = building.GetOutlineSolid();
                    Solid outlineSolid = building.GetOutlineSolid();
                    if ( outlineSolid == null )
                        continue;

                    if ( outlineSolid != null && !outlineSolid.IsEmpty )
                    {
                        solid = solid + outlineSolid;
                    }
                    Solid solid1 = new Solid(terrainResult.Solid);
                    Solid solid2 = new Solid(outlineSolid);
                    // outlineSolid keeps the part of the building outside the terrain cut so far.
                    // solid2, copied earlier, removes the whole outline from the terrain.
                    outlineSolid.SubtractSolid(TerrainSolid);
                    TerrainSolid.SubtractSolid(solid2);
                    // solid1, taken from the uncut terrain, becomes the ground inside the
                    // building. Entries in this section always carry 0 as area.
                    solid1.Intersection(solid);
                    if ( solid1.Volume() > 1E-05 )
                    {
                        m_List.Add(new ExcavationInfo(
                                                     building.ObjectGuid, 
                                                     solid1, 
                                                     typeof(BBuilding),
                                                     outlineSolid,
                                                     building.Props.ObjectName,
                                                     0));
                    }                   
                }
                #endregion

                #region SolidSubstraction
                List<BaseSolidSubtraction> mList = 
                    Brivelin.CyCore.Application.ActiveDocument.FindBaseObjectsByType<BaseSolidSubtraction>();
                for (int index = 0; index < mList.Count; index++)
                {
                    BaseSolidSubtraction item = mList[index];
                    // A subtraction counts only if it lists the terrain's foil.
                    if (item.SolidProps.ElementFoils.Contains(terrainElement.Foil))
                    {
                        Solid solid = item.GetSubtractionSolid();
                        Solid solid1 = new Solid(terrainResult.Solid);
                        solid1.Optimize();
                        Solid solid2 = new Solid(solid);
                        // solid2 is the part of the subtraction body inside the optimized uncut
                        // terrain, which is the volume to dig.
                        solid2.Intersection(solid1);
                        solid.SubtractSolid(TerrainSolid);
                        // Copy of the terrain before this cut, used by the retry below.
                        Solid solid3 = new Solid(TerrainSolid);
                        TerrainSolid.SubtractSolid(item.GetSubtractionSolid());
                        // If the boolean leaves an invalid solid, the cut is repeated on a copy
                        // with the body scaled by 1.001, so about 0.1 % larger, to avoid faces
                        // that coincide; the result then becomes the terrain.
                        if (!TerrainSolid.IntegrityTest || !solid1.IntegrityTest)
                        {
                            Solid mItem = item.GetSubtractionSolid();
                            mItem.Scale(1.001);
                            solid3.SubtractSolid(mItem);
                            TerrainSolid = solid3;
                        }
                        // solid, first reduced by the working terrain and now by solid2, becomes
                        // the entry's second solid.
                        solid.SubtractSolid(solid2);
                        // Volumes up to 1E-05 count as no contact and are skipped. The label joins
                        // the resource string and the 1-based index with no space.
                        if (solid2.Volume() <= 1E-05)
                            continue;
                        m_List.Add(new ExcavationInfo(
                                                     item.FoilGuid, 
                                                     solid2,
                                                     typeof(BaseSolidSubtraction),
                                                     solid,
                                                     Resources.Strings.strSubstaction + (index + 1),
                                                     0
                                                     ));
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// The working terrain, created in GetData and cut by each element there;
        /// CreatePreviewObject draws it.
        /// </summary>
        internal  Solid TerrainSolid { get; set; }

        /// <summary>
        /// Child 0 of the preview group, which is the terrain node, or null before
        /// CreatePreviewObject has run.
        /// </summary>
        internal ISceneNode PreviewTerrain
        {
            get 
            {
                if ( mPreviewObject != null && mPreviewObject.ChildCount > 0 )
                {
                    return mPreviewObject.GetChild(0);
                }
                return null;
            }
        }
    }
}
