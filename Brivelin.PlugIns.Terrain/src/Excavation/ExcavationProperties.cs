/*
 * Collects the excavation bodies of the active document for a properties dialog and shows them in
 * two 3D previews. GetData takes the first terrain's volume solid, then handles buildings,
 * foundations, strip foundations and solid subtractions in that order. Each element is cut out of
 * the shared TerrainSolid, and where its overlap with the uncut terrain is above 1E-05 it is
 * recorded as an ExcavationInfo in List. GetTestData builds TestList from the environment's
 * terrain elements. CreatePreviewObject and ShowTestData draw these lists with TerrainSolid, so
 * the matching Get call and preview setter must run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.Terrain.Utils;
using Brivelin.Preview;


namespace Brivelin.PlugIns.Terrain.Excavation
{
    [Serializable]
    public partial class ExcavationProperties : CyDialogData, 
                ICyDialogPageProvider, 
                ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Rebuilt by GetData, with one entry per element whose cut into the terrain has volume;
        /// CreatePreviewObject reads it.
        /// </summary>
        private List<ExcavationInfo>                 m_List                      = null;
        /// <summary>
        /// Filled by GetTestData and drawn by ShowTestData; an existing list is cleared and reused,
        /// not replaced.
        /// </summary>
        private List<ExcavationInfo>                 mTestList                   = null;
        /// <summary>
        /// Preview that CreatePreviewObject clears and fills from List; it must be assigned through
        /// Preview3D first.
        /// </summary>
        private Preview.BrivelinPreview              mPreview3D                  = null;
        /// <summary>
        /// Separate preview that ShowTestData clears and fills from TestList.
        /// </summary>
        private Preview.BrivelinPreview              mPreview3DElements          = null;
        /// <summary>
        /// Group node built by CreatePreviewObject; its child 0 is the terrain node.
        /// </summary>
        private ISceneNode                           mPreviewObject              = null;
        /// <summary>
        /// Group node built by ShowTestData, with the same layout as mPreviewObject.
        /// </summary>
        private ISceneNode                           mPreviewExcanvation         = null;

        public ExcavationProperties()
        {
        }

        /// <summary>
        /// Used by Clone. It passes source to the base class and sets none of the fields here, so
        /// the copy starts with no lists, previews or TerrainSolid.
        /// </summary>
        public ExcavationProperties(ExcavationProperties source) :
            base(source)
        {
            if (source == null) throw new BaseArgumentNullException("source");
        }

        protected ExcavationProperties(System.Runtime.Serialization.SerializationInfo info,
                                       System.Runtime.Serialization.StreamingContext context) :
            base(info, context)
        {
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
        }

        public override object Clone()
        {
            return new ExcavationProperties(this);
        }

        /// <summary>
        /// Binds three pages to this object and adds them in this order: excavation, terrain
        /// elements, volumes. Each page goes under ParentPageNode when one is given, otherwise at
        /// the top of PageContainer. Returns false only when args is null.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null) return false;

            args.PageDialog.Text = Resources.Strings.strExcavation;
            ExcavationPropertiesPage page = new ExcavationPropertiesPage();
            page.SetDataReference(this);
            page.ListImage = Brivelin.Plugins.Terrain.ResourceHelper.LoadBitmap("imgDigger_32");

            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }         
            
            TerrainElementsPropertiesPage elementsPage = new TerrainElementsPropertiesPage();
            elementsPage.SetDataReference(this);
            elementsPage.ListImage = Brivelin.Plugins.Terrain.ResourceHelper.LoadBitmap("imgRoad32");
            
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(elementsPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(elementsPage);
            }

            ExcavationVolumesPage veolumepage = new ExcavationVolumesPage();
            veolumepage.SetDataReference(this);
            veolumepage.ListImage = Brivelin.Plugins.Terrain.ResourceHelper.LoadBitmap("imgSum32");

            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(veolumepage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(veolumepage);
            }

            return true;
        }

        /// <summary>
        /// Neither defaults method reads or writes anything; both report false.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return false;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            return false;
        }

        /// <summary>
        /// Needs GetData and the Preview3D setter to have run, since it draws TerrainSolid and
        /// List. Child 0 of the group is the terrain, then each entry adds two children, so three
        /// entries give seven: terrain, then a main node and an intersection node per entry. Each
        /// node is stored back on its entry so the pages can reach it.
        /// </summary>
        public void CreatePreviewObject()
        {
            mPreviewObject = SceneManager.CreateGroupNode();

            var terrainNode = TerrainSolid.VisualizationObject();
            mPreviewObject.AddChild(terrainNode);
            // The terrain is drawn light blue at 0.6 transparency so the bodies inside it stay
            // visible.
            terrainNode.Material.BaseColor   = new Color4(Color.LightBlue);
            terrainNode.Material.Transparency = 0.6;

            mPreview3D.Scene.ClearScene();
            foreach ( var terrainEle in m_List )
            {
                var npode = terrainEle.MainSolid.VisualizationObject();
                npode.Material.Transparency = 0.5;
                mPreviewObject.AddChild(npode);
                terrainEle.MainNode = npode;

                // Every entry must carry an IntersectionSolid here; ShowTestData skips entries
                // without one. The intersection is drawn opaque red.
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

        public BrivelinPreview Preview3DElements
        {
            get
            {
                return mPreview3DElements;
            }
            set
            {
                mPreview3DElements = value;
            }
        }

        internal List<ExcavationInfo> List
        {
            get { return m_List; }
            set { m_List = value; }
        }

        internal List<ExcavationInfo> TestList
        {
            get { return mTestList; }
            set { mTestList = value; }
        }

        /// <summary>
        /// Rebuilds List and TerrainSolid from the active document, which must exist. Only the
        /// first BaseTerrain found in the foil shell is used. If there is none, or it gives no
        /// volume result, List stays empty and TerrainSolid keeps its earlier value.
        /// </summary>
        internal void GetData()
        {
            BaseTerrain terrainElement = null;
            VolumeResult terrainResult = null;
            m_List = new List<ExcavationInfo>();
            foreach (IBaseObject baseObject in Brivelin.CyCore.Application.ActiveDocument.FoilShell.BaseObjectList)
            {
                terrainElement = baseObject as BaseTerrain;
                if (terrainElement != null)
                {
                    terrainResult = terrainElement.GetVolumeResult(new object[] { false }) ;
                    break;
                }
            }
            if (terrainElement != null && terrainResult != null)
            {
                // Excavations below are always measured against terrainResult.Solid, the uncut
                // terrain. Above-ground parts are measured against TerrainSolid, which is already
                // cut by earlier elements, except for foundations.
                TerrainSolid = new Solid(terrainResult.Solid);
 
                #region Hochbauten

                // get all buildings
                BEnvironment envElement = Brivelin.CyCore.Application.ActiveDocument != null
                                          ? AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument)
                                          : null;
                // Buildings come first, so their outlines are removed from TerrainSolid before any
                // foundation is processed.
                foreach (BBuilding building in envElement.Buildings)
                {
                    var solid = building.GetOutlineSolid();
                    var outlineSolid = building.GetOutlineSolid();
                    if (outlineSolid == null)
                        continue;

                    if (outlineSolid != null && !outlineSolid.IsEmpty)
                    {
                        solid = solid + outlineSolid;
                    }

                    var solid1 = new Solid(terrainResult.Solid);
                    var solid2 = new Solid(outlineSolid);
                    // outlineSolid keeps only the part of the building outside the terrain as cut
                    // so far; it becomes the entry's second solid.
                    outlineSolid.SubtractSolid(TerrainSolid);

                    // solid2 was copied before that cut, so the whole outline, not the remainder,
                    // is removed from the terrain.
                    TerrainSolid.SubtractSolid(solid2);
                    // solid1, a fresh copy of the uncut terrain, is reduced to the ground inside
                    // the building, which is the volume to dig out.
                    solid1.Intersection(solid);

                    // A volume at or below 1E-05 counts as no contact, so a building standing
                    // clear of the ground gets no entry.
                    if (solid1.Volume() <= 1E-05)
                        continue;

                    m_List.Add(new ExcavationInfo(building.ObjectGuid, solid1, typeof(BBuilding),
                                                  outlineSolid, building.Props.ObjectName, building.GetArea(null)));
                }

                #endregion

                #region Fundamente        

                List<BaseFoundation> mList = Brivelin.CyCore.Application.ActiveDocument
                                                      .FindBaseObjectsByType<BaseFoundation>();
                // Foundations are numbered by their position in this list, so the third one is
                // labelled with its type name followed by 3.
                for (int mIndex = 0; mIndex < mList.Count; mIndex++)
                {
                    var baseElement = mList[mIndex];
                    if (baseElement.Solids.Count == 0)
                        continue;

                    // Union all face solids to build whole shape of foundation.
                    var solid1 = new Solid(baseElement.Solids[0]);
                    for (var i = 1; i < baseElement.Solids.Count; i++)
                    {
                        solid1.Union(baseElement.Solids[i]);
                    }

                    // The difference of foundation with the terrain is the height of the foundation.
                    var solidHeight = new Solid(solid1);
                    // Unlike the other sections, the above-ground part is taken against the uncut
                    // terrain, so earlier buildings do not change it.
                    solidHeight.Difference(new Solid(terrainResult.Solid));
                    var plateSolid = new Solid(solid1);
                    TerrainSolid.SubtractSolid(solid1);

                    var solid3 = Solid.Intersection(terrainResult.Solid, plateSolid);

                    var descriptionText = baseElement.FoundationProps.GetTypeName() + " " + (mIndex + 1);
                    // The entry is tied to the building of the story that owns the foundation's
                    // foil, not to the foundation itself.
                    var story = AECManager.GetStoryFromFoil(baseElement.Document, baseElement.Foil);
                    if (solid3.Volume() > 1E-05)
                    {
                        var foundation = new ExcavationInfo(story.Building.ObjectGuid, solid3,
                                                         typeof(BaseFoundation), solidHeight, descriptionText, baseElement.GetArea(null))
                        {
                            IsBasePlate = baseElement.FoundationProps.FoundationType ==
                                          Brivelin.CyAEC.Elements.Foundation.FoundationType.BasePlate
                        };
                        m_List.Add(foundation);
                    }

                    // solid1 and plateSolid are only working copies; solid3 and solidHeight are
                    // kept in the entry.
                    solid1.Dispose();
                    plateSolid.Dispose();

                }
                #endregion

                #region StripFoundation

                var mStripList = Brivelin.CyCore.Application.ActiveDocument
                                         .FindBaseObjectsByType<BaseStripFoundation>();
                for (int mIndex = 0; mIndex < mStripList.Count; mIndex++)
                {
                    var baseElement = mStripList[mIndex];

                    // Starts empty and is replaced by a copy of the first face solid; the
                    // remaining faces are unioned in.
                    Solid solid1 = new Solid();

                    // Union all face solids to build whole shape of foundation.
                    for (int i = 0; i < baseElement.Solids.Count; i++)
                    {
                        if (i == 0)
                        {
                            solid1 = new Solid(baseElement.Solids[0]);
                        }
                        else
                        {
                            var solid4 = baseElement.Solids[i];
                            solid1 = Solid.Union(solid1, solid4);
                        }
                    }

                    // The difference of foundation with the terrain is the height of the foundation.
                    var solidOriginal = new Solid(terrainResult.Solid);
                    var solidHeight = new Solid(solid1);
                    // Here the above-ground part is taken against the working terrain, which is
                    // already cut by buildings and foundations.
                    solidHeight.SubtractSolid(TerrainSolid);

                    TerrainSolid.SubtractSolid(solid1);
                    // Intersecting with solidOriginal, a copy of the uncut terrain, gives the
                    // volume to dig for this strip.
                    solid1.Intersection(solidOriginal);

                    if (solid1.Volume() > 1E-05)
                    {
                        var story = AECManager.GetStoryFromFoil(baseElement.Document, baseElement.Foil);
                        // Labels use the singular strip foundation string and the 1-based list
                        // position.
                        m_List.Add(new ExcavationInfo(
                                                     story.Building.ObjectGuid, 
                                                     solid1, 
                                                     typeof(BaseStripFoundation), 
                                                     solidHeight,
                                                     Brivelin.CyAEC.ResourceHelper.GetString("strStripFoundationSingular") + " " + (mIndex+1), 
                                                     baseElement.GetArea()));
                    }
                }
                #endregion

                #region SolidSubstraction

                List<BaseSolidSubtraction> subtractions = Brivelin.CyCore.Application.ActiveDocument
                                                            .FindBaseObjectsByType<BaseSolidSubtraction>();
                // Only subtractions that list the terrain's foil among their element foils take
                // part.
                for (int mIndex = 0; mIndex < subtractions.Count; mIndex++)
                {
                    BaseSolidSubtraction baseElement = subtractions[mIndex];
                    if (baseElement.SolidProps.ElementFoils.Contains(terrainElement.Foil))
                    {
                        Solid solid = baseElement.GetSubtractionSolid();
                        // solid1 is an optimized copy of the uncut terrain; solid2 becomes the
                        // part of the body inside it, which is the excavation.
                        Solid solid1 = new Solid(terrainResult.Solid);
                        solid1.Optimize();
                        Solid solid2 = new Solid(solid);
                        solid2.Intersection(solid1);
                        // solid first loses the part inside the working terrain. After solid2 is
                        // also removed, it becomes the entry's second solid.
                        solid.SubtractSolid(TerrainSolid);
                        // solid3 keeps the terrain as it was before this cut, so the retry below
                        // can start from it.
                        Solid solid3 = new Solid(TerrainSolid);
                        TerrainSolid.SubtractSolid(baseElement.GetSubtractionSolid());
                        // After an invalid boolean the cut is retried with the body enlarged by
                        // 1.001 (0.1 %) to avoid coincident faces, on the copy solid3, which then
                        // becomes the terrain.
                        if (!TerrainSolid.IntegrityTest || !solid1.IntegrityTest)
                        {
                            Solid solid4 = baseElement.GetSubtractionSolid();
                            solid4.Scale(1.001);
                            solid3.SubtractSolid(solid4);
                            TerrainSolid = solid3;
                        }
                        solid.SubtractSolid(solid2);
                        if (solid2.Volume() > 1E-05)
                        {
                            // Subtractions carry 0 as area. Their label is the resource string
                            // directly followed by the 1-based index, with no space.
                            m_List.Add(new ExcavationInfo(
                                                         baseElement.FoilGuid,
                                                         solid2, 
                                                         typeof(BaseSolidSubtraction),
                                                         solid,
                                                         Resources.Strings.strSubstaction + (mIndex + 1), 0));
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Fills TestList from the environment's terrain elements and leaves List and TerrainSolid
        /// untouched. With no active document, it returns with an empty list.
        /// </summary>
        internal void GetTestData()
        {
            if ( mTestList == null )
            {
                mTestList = new List<ExcavationInfo>();
            }
            else
            {
                mTestList.Clear();
            }

            var doc = Brivelin.CyCore.Application.ActiveDocument;
            if (doc == null)
                return;
            
            // get all terrains
            var envElement = AECManager.GetEnvironment(doc);
            doc.FindBaseObjectsByType<BaseTerrain>();
            for (int index = 0; index < envElement.Terrain.TerrainElements.Count; index++)
            {
                var terrainEle = envElement.Terrain.TerrainElements[index];
                var elementArea = terrainEle as  ITerrainAreaAndVolumeProvider;
                // Only elements that provide area and volume are listed; all others are skipped.
                if (elementArea != null)
                {
                    Solid unionSolid = null;

                    // Union all face solids to build whole shape of the terrain element.
                    unionSolid = new Solid();
                    for (var i = 0; i < terrainEle.Solids.Count; i++)
                    {
                        // Each face solid is unioned into the running result, starting from an
                        // empty solid.
                        unionSolid = Solid.Union(terrainEle.Solids[i], unionSolid);
                    }
                    var props = terrainEle.Properties.GetTypedObject(typeof(AECProperties), true);
                    // The entry takes the element's own ExcavationSolid, the union of its faces,
                    // its object name and its Area.
                    mTestList.Add(
                            new ExcavationInfo(terrainEle.FoilGuid, elementArea.ExcavationSolid,
                                               typeof(BaseSolidSubtraction), unionSolid, props.ObjectName, elementArea.Area));
                }
            }
        }

        /// <summary>
        /// The working terrain, created in GetData and cut by every element there.
        /// CreatePreviewObject and ShowTestData draw it, so it must be set before either runs.
        /// </summary>
        internal Solid TerrainSolid { get; set; }
 
        /// <summary>
        /// Returns child 0 of the group built by CreatePreviewObject, which is the terrain node, or
        /// null before that method has run.
        /// </summary>
        internal ISceneNode PreviewExcavation
        {
            get
            {
                if (mPreviewObject != null && mPreviewObject.ChildCount > 0)
                {
                    return mPreviewObject.GetChild(0);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns child 0 of the group built by ShowTestData, which is the terrain node, or null
        /// before that method has run.
        /// </summary>
        internal ISceneNode PreviewTerrain
        {
            get
            {
                if (mPreviewExcanvation != null && mPreviewExcanvation.ChildCount > 0)
                {
                    return mPreviewExcanvation.GetChild(0);
                }
                return null;
            }
        }

        /// <summary>
        /// Draws TerrainSolid and TestList into the elements preview, using the same layout as
        /// CreatePreviewObject. An entry without an IntersectionSolid adds only one node, so child
        /// positions depend on the data. Needs TerrainSolid from GetData, then GetTestData and
        /// Preview3DElements beforehand.
        /// </summary>
        internal void ShowTestData()
        {
            mPreviewExcanvation = SceneManager.CreateGroupNode();

            var terrainNode = TerrainSolid.VisualizationObject();
            mPreviewExcanvation.AddChild(terrainNode);
            terrainNode.Material.BaseColor   = new Color4(Color.LightBlue);
            terrainNode.Material.Transparency = 0.6;

            mPreview3DElements.Scene.ClearScene();
            foreach ( var terrainEle in mTestList )
            {
                var nodeExcavation = terrainEle.MainSolid.VisualizationObject();
                nodeExcavation.Material.Transparency = 0.5;
                mPreviewExcanvation.AddChild(nodeExcavation);
                terrainEle.MainNode = nodeExcavation;

                if (terrainEle.IntersectionSolid != null)
                {
                    var nodeTerrain = terrainEle.IntersectionSolid.VisualizationObject();
                    nodeTerrain.Material.Transparency = 0;
                    nodeTerrain.Material.BaseColor = new Color4(Color.Red);
                    mPreviewExcanvation.AddChild(nodeTerrain);
                    terrainEle.Node = nodeTerrain;
                }
            }

            mPreview3DElements.Scene.AddObject(mPreviewExcanvation);
            mPreview3DElements.ShowAll();
        }
    }
}
