/*
 * Keeps a list of the active document's solar plants and solar areas in step with document events,
 * and builds parts lists for them on request. The constructor subscribes to document-manager
 * events: loading or switching documents refills the list, while created or modified plants and
 * areas are added and have their parts lists regenerated, and deleted ones are removed. Changes to
 * chimneys, roof windows and dormer shapes re-run the update of plants on the same roof or
 * section. RefreshPlantList puts a Guid.Empty placeholder at index 0 that stands for all plants,
 * and loops that start at index 1 skip it. Article catalogs are read lazily from CSV files and
 * cached in static fields shared by all instances.
 */
namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    using FenviVan.MelvaTix.Elements.Roof;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Export;
    using Brivelin.CyCore.Serialization;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Database;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyUtil;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using Brivelin.PlugIns.SolarPlants;
    using Brivelin.PlugIns.SolarPlants.Flat;
    using Brivelin.PlugIns.SolarPlants.Flat.Flex;
    using Brivelin.PlugIns.SolarPlants.Resources;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    
    public class PartsListHandler
    {
        /// <summary>
        /// Entries hold a GUID and a display name. After a refresh the order is placeholder, then
        /// plants, then areas; objects created later are appended.
        /// </summary>
        private readonly List<PlantListItem> plantList;
        /// <summary>
        /// Static cache shared across instances, filled on first access through
        /// AssemblySystemArticles; an empty list counts as not loaded.
        /// </summary>
        private static List<MountingArticle> assemblySystemArticles;
        /// <summary>
        /// Static cache filled on first access through Panels; an empty list counts as not loaded.
        /// </summary>
        private static List<ModuleArticle> panels;
        /// <summary>
        /// Set by the loaded, activated and created handlers; every GUID lookup in this class goes
        /// through it.
        /// </summary>
        private Brivelin.CyCore.Document activeDocument;
        /// <summary>
        /// Numbers default names for newly listed objects. A refresh with 3 plants and 2 areas
        /// leaves it at 6, so the next new object is named with 6.
        /// </summary>
        private int plantCounter = 1;

        /// <summary>
        /// Raised with a null argument after a refresh and after an item is inserted into a plant's
        /// or area's list.
        /// </summary>
        internal event EventHandler OrderChanged;
        /// <summary>
        /// Raised with null sender and null arguments after a parts list is regenerated or an entry
        /// is removed.
        /// </summary>
        internal event EventHandler PartsListRebuilded;
        /// <summary>
        /// Raised with the selected plant as sender.
        /// </summary>
        internal event EventHandler SelectionChanged;

        internal PartsListHandler()
        {
            // These handlers stay attached to the application-wide manager for the lifetime of the
            // process.
            Application.DocManager.DocumentLoaded += new DocumentEventHandler(this.OnDocumentLoaded);
            Application.DocManager.ActiveDocumentChanged += new DocumentEventHandler(this.OnActiveDocumentChanged);
            Application.DocManager.DocumentClosed += new DocumentEventHandler(this.OnDocumentClosed);
            Application.DocManager.DocumentCreated += new DocumentEventHandler(this.OnDocumentCreated);
            // A static event for all documents; OnChangedObjects filters on the sender being the
            // active document.
            Document.ChangedObjects += new ChangeObjectsEventHandler(this.OnChangedObjects);
            plantList = new List<PlantListItem>();
        }

        /// <summary>
        /// Returns the live list, so callers see later changes and any changes they make affect
        /// this handler.
        /// </summary>
        internal List<PlantListItem> PlantList =>
            plantList;

        /// <summary>
        /// Inserts a row into the parts list of the plant or area with this GUID. OrderChanged is
        /// raised whenever a plant or area is found, even if nothing was inserted.
        /// </summary>
        internal void AddPartsListItem(PlantPartsListItem item, Guid guid)
        {
            // The plant lookup is tried first; a GUID that matches neither a plant nor an area
            // changes nothing and raises no event.
            BaseSolarPlant plant = this.activeDocument.FindBaseObjectByGuid(guid) as BaseSolarPlant;
            if (plant != null)
            {
                // A plant whose extended properties are of another type receives no row.
                if (plant.ExtendedProps is BaseRoofSolarPlantProperties)
                {
                    ((BaseRoofSolarPlantProperties) plant.ExtendedProps).PartsList.InsertPartsListData(item);
                }
                if (this.OrderChanged != null)
                {
                    this.OrderChanged(this, null);
                }
            }
            else
            {
                BaseSolarArea solarArea = this.activeDocument.FindBaseObjectByGuid(guid) as BaseSolarArea;
                if (solarArea != null)
                {
                    // An area's list lives in a typed properties object; if the area has none, the
                    // item is dropped.
                    SolarPlantPartsListProperties partsListProps = solarArea.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
                    if (partsListProps != null)
                    {
                        partsListProps.PartsList.InsertPartsListData(item);
                    }
                    if (this.OrderChanged != null)
                    {
                        this.OrderChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Loaded documents get the modification handler and a refresh that also hooks
        /// AppliedToObject and AreaRebuilded on every existing plant and area.
        /// </summary>
        private void OnDocumentLoaded(DocumentEventArgs e)
        {
            e.Document.DocumentBaseObjectModified += new Brivelin.CyCore.Document.DocumentBaseObjectEventHandler(this.OnDocumentBaseObjectModified);
            this.activeDocument = e.Document;
            this.RefreshPlantList(true);
        }

        /// <summary>
        /// Refreshes without attaching handlers, so switching back and forth does not stack the
        /// handlers attached when the document was loaded.
        /// </summary>
        private void OnActiveDocumentChanged(DocumentEventArgs e)
        {
            this.activeDocument = e.Document;
            this.RefreshPlantList(false);
        }

        /// <summary>
        /// A new document is not refreshed; its entries arrive later through ObjectCreated events
        /// in OnDocumentBaseObjectModified.
        /// </summary>
        private void OnDocumentCreated(DocumentEventArgs e)
        {
            e.Document.DocumentBaseObjectModified += new Brivelin.CyCore.Document.DocumentBaseObjectEventHandler(this.OnDocumentBaseObjectModified);
            e.Document.SelectingBaseObject += new SelectObjectEventHandler(this.OnSelectingBaseObject);
            this.activeDocument = e.Document;
        }

        private void OnChangedObjects(object sender, ChangeObjectsEventArgs e)
        {
            if (sender == this.activeDocument)
            {
                // Roof shapes trigger a roof-wide solar plant update, chimneys and roof windows
                // update only the plants they affect, and solar plants get their AppliedToObject
                // handler re-hooked.
                foreach (IBaseObject changedObject in e.Objects)
                {
                    if (changedObject is BaseRoofShapeEx)
                    {
                        SolarPlants.UpdateRoofSolarPlants(changedObject.Document, (BaseRoofShapeEx) changedObject);
                    }
                    if ((changedObject is BaseChimney) || (changedObject is BaseRoofWindow))
                    {
                        this.UpdateAffectedPlants(changedObject);
                    }
                    BaseSolarPlant plant = changedObject as BaseSolarPlant;
                    if (plant != null)
                    {
                        // Removing before adding keeps exactly one subscription; removing a
                        // handler that is not attached does nothing in C#.
                        plant.PlantProps.AppliedToObject -= new CyUpdateDialogEventHandler(this.OnPlantOrAreaChanged);
                        plant.PlantProps.AppliedToObject += new CyUpdateDialogEventHandler(this.OnPlantOrAreaChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Works in two passes over the plant list. The first runs only for chimneys and updates
        /// plants on the same roof. The second runs only for roof windows and dormer shapes and
        /// updates every plant in the same roof section. Entries whose GUID no longer resolves to a
        /// plant, including the placeholder, are skipped.
        /// </summary>
        private void UpdateAffectedPlants(IBaseObject changedObject)
        {
            if (changedObject is BaseChimney)
            {
                foreach (PlantListItem item in plantList)
                {
                    bool needsUpdate = false;
                    BaseSolarPlant plant = changedObject.Document.FindBaseObjectByGuid(item.Guid) as BaseSolarPlant;
                    if (plant != null)
                    {
                        // Plants are compared with the chimney by their roof, reached through the
                        // crease the plant sits on.
                        if (plant.ParentRoofCrease.ParentRoof == ((BaseChimney) changedObject).ParentRoof)
                        {
                            BaseRoofSolarPlantProperties extendedProps = plant.ExtendedProps as BaseRoofSolarPlantProperties;
                            // A plant that already has invalid indices is updated without the
                            // position test.
                            if ((extendedProps != null) && (extendedProps.InvalidIndizies.Count > 0))
                            {
                                needsUpdate = true;
                            }
                            else
                            {
                                // The world bounds are flattened to axis-aligned rectangles in the
                                // XY plane, with Z ignored. For example, a chimney box from (2,2)
                                // to (3,3) gives the four corners (2,2), (3,2), (3,3) and (2,3).
                                IBounds chimneyBounds = ((BConstructionalElement) changedObject).GetVisualizationObject().WorldBounds;
                                IBounds plantBounds = ((BConstructionalElement) plant).GetVisualizationObject().WorldBounds;
                                Poly2 chimneyOutline = new Poly2();
                                chimneyOutline.Points.Add(new Vector2(chimneyBounds.BoxMin.x, chimneyBounds.BoxMin.y));
                                chimneyOutline.Points.Add(new Vector2(chimneyBounds.BoxMax.x, chimneyBounds.BoxMin.y));
                                chimneyOutline.Points.Add(new Vector2(chimneyBounds.BoxMax.x, chimneyBounds.BoxMax.y));
                                chimneyOutline.Points.Add(new Vector2(chimneyBounds.BoxMin.x, chimneyBounds.BoxMax.y));
                                Poly2 plantOutline = new Poly2();
                                plantOutline.Points.Add(new Vector2(plantBounds.BoxMin.x, plantBounds.BoxMin.y));
                                plantOutline.Points.Add(new Vector2(plantBounds.BoxMax.x, plantBounds.BoxMin.y));
                                plantOutline.Points.Add(new Vector2(plantBounds.BoxMax.x, plantBounds.BoxMax.y));
                                plantOutline.Points.Add(new Vector2(plantBounds.BoxMin.x, plantBounds.BoxMax.y));
                                // The test is called on the plant rectangle with the chimney
                                // rectangle as its argument.
                                if (plantOutline.IsAnyPointInside(chimneyOutline))
                                {
                                    needsUpdate = true;
                                }
                            }
                        }
                        if (needsUpdate)
                        {
                            // InitializeUpdate returns a flag that FinalizeUpdate must get back;
                            // the finally block passes it on even if the update throws.
                            bool initialized = plant.InitializeUpdate();
                            try
                            {
                                plant.UpdateSolarPlant(false, false, true, false);
                            }
                            finally
                            {
                                plant.FinalizeUpdate(initialized);
                            }
                        }
                    }
                }
            }
            // For a chimney both casts give null, so this second pass updates nothing for it.
            BaseRoofWindow window = changedObject as BaseRoofWindow;
            BaseDormerShape shape = changedObject as BaseDormerShape;
            foreach (PlantListItem item in plantList)
            {
                BaseSolarPlant plant = changedObject.Document.FindBaseObjectByGuid(item.Guid) as BaseSolarPlant;
                if (((shape != null) || (window != null)) && (plant != null))
                {
                    bool sameSection;
                    if (window != null)
                    {
                        // A window reaches its section through its crease, while a dormer shape
                        // carries the section itself.
                        sameSection = plant.ParentRoofCrease.ParentSection == window.ParentRoofCrease.ParentSection;
                    }
                    else
                    {
                        sameSection = plant.ParentRoofCrease.ParentSection == shape.ParentSection;
                    }
                    if (sameSection)
                    {
                        bool initialized = plant.InitializeUpdate();
                        try
                        {
                            plant.UpdateSolarPlant(false, false, true, false);
                        }
                        finally
                        {
                            plant.FinalizeUpdate(initialized);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both document handlers are detached. The list is emptied only when the closed document
        /// was the active one, and no placeholder is added until the next refresh.
        /// </summary>
        private void OnDocumentClosed(DocumentEventArgs e)
        {
            e.Document.SelectingBaseObject -= new SelectObjectEventHandler(this.OnSelectingBaseObject);
            e.Document.DocumentBaseObjectModified -= new Brivelin.CyCore.Document.DocumentBaseObjectEventHandler(this.OnDocumentBaseObjectModified);
            if (e.Document == this.activeDocument)
            {
                plantList.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: the counter is reset, then the placeholder is added,
        /// then every plant, then every area. attachHandlers is true only for a freshly loaded
        /// document.
        /// </summary>
        private void RefreshPlantList(bool attachHandlers)
        {
            plantCounter = 1;
            plantList.Clear();
            plantList.Add(new PlantListItem(Guid.Empty, Strings.strAllPlants));
            BEnvironment environment = AECManager.GetEnvironment(activeDocument);
            foreach (BaseSolarPlant plant in environment.GetObjects(ObjectSearchScope.All, null, typeof(BaseSolarPlant)))
            {
                // When the plant's own name is null or empty, the name from its roof extended
                // properties is used; the entry's name may still end up empty.
                string objectName = plant.PlantProps.ObjectName;
                if (string.IsNullOrEmpty(objectName))
                {
                    BaseRoofSolarPlantProperties extendedProps = plant.ExtendedProps as BaseRoofSolarPlantProperties;
                    if (extendedProps != null)
                    {
                        objectName = extendedProps.ObjectName;
                    }
                }
                plantList.Add(new PlantListItem(plant.ObjectGuid, objectName));
                // Counts every listed object, so the counter ends at one more than the number of
                // plants and areas.
                this.plantCounter++;
                if (attachHandlers)
                {
                    plant.PlantProps.AppliedToObject += new CyUpdateDialogEventHandler(this.OnPlantOrAreaChanged);
                }
            }
            foreach (BaseSolarArea area in environment.GetObjects(ObjectSearchScope.All, null, typeof(BaseSolarArea)))
            {
                string objectName = area.Props.ObjectName;
                plantList.Add(new PlantListItem(area.ObjectGuid, objectName));
                this.plantCounter++;
                if (attachHandlers)
                {
                    area.AreaRebuilded += new EventHandler(this.OnPlantOrAreaChanged);
                }
            }
            // Raised once per refresh, after all entries are in place.
            if (this.OrderChanged != null)
            {
                this.OrderChanged(this, null);
            }
        }

        /// <summary>
        /// Empties the target, then fills it from a CSV file in the culture path; a missing file
        /// leaves it empty, so the property getter tries again on its next access. Rows with an
        /// empty column 1 are skipped. Column 5 is the article number, and when numbers repeat only
        /// the first row is kept.
        /// </summary>
        private static void LoadMountingArticles(List<MountingArticle> articles, string fileName)
        {
            articles.Clear();
            string path = Path.Combine(GlobalConfig.AppCulturePath, fileName);
            if (File.Exists(path))
            {
                DataTable table = new CsvFileLoader(path).Load();
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    if ((string) row[1] != string.Empty)
                    {
                        string articleNumber = row[5].ToString();
                        MountingArticle article = articles.Find(e => e.ArticleNumber == articleNumber);
                        if (article == null)
                        {
                            article = new MountingArticle(row);
                            articles.Add(article);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like LoadMountingArticles, but it keeps every row with a non-empty column 0 and does not
        /// remove duplicates.
        /// </summary>
        private static void LoadModuleArticles(List<ModuleArticle> articles, string fileName)
        {
            articles.Clear();
            string path = Path.Combine(GlobalConfig.AppCulturePath, fileName);
            if (File.Exists(path))
            {
                DataTable table = new CsvFileLoader(path).Load();
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    if (!string.IsNullOrEmpty(row[0].ToString()))
                    {
                        ModuleArticle item = new ModuleArticle(row);
                        articles.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Merges the lists of every entry from index 1 on into a new list with an empty-GUID ID.
        /// Each merged row's Amount is then recomputed as AmountNet divided by UnitAmount and
        /// rounded up: an AmountNet of 7.5 with a UnitAmount of 2 gives 3.75, so 4.
        /// </summary>
        internal PlantPartsList BuildSummaryPartsList()
        {
            PlantPartsList list = new PlantPartsList {
                Name = Brivelin.PlugIns.SolarPlants.ResourceHelper.GetString("strSumPartsList"),
                ID = Guid.Empty.ToString()
            };
            for (int i = 1; i < plantList.Count; i++)
            {
                // For roof plants this returns the plant's stored list, and as a side effect its
                // Name and ID are overwritten and its errors are checked.
                PlantPartsList entryPartsList = this.BuildPartsList(plantList[i].Guid);
                foreach (PlantPartsListItem entryItem in entryPartsList.ItemList)
                {
                    list.InsertPartsListData(entryItem);
                }
            }
            foreach (PartsListItem mergedItem in list.ItemList)
            {
                mergedItem.Amount = Math.Ceiling((mergedItem.AmountNet / mergedItem.UnitAmount));
            }
            return list;
        }

        internal PlantPartsList BuildPartsList(Guid guid)
        {
            // The placeholder GUID stands for all plants and yields the merged summary.
            if (guid == Guid.Empty)
            {
                return BuildSummaryPartsList();
            }
            // This fresh empty list is what is returned for a GUID that is unknown or belongs to
            // an object of another type.
            PlantPartsList list = new PlantPartsList();
            IBaseObject listedObject = activeDocument.FindBaseObjectByGuid(guid);
            if (listedObject is BaseSolarPlant)
            {
                BaseSolarPlant plant = (BaseSolarPlant) listedObject;
                if (plant.ExtendedProps is BaseRoofSolarPlantProperties)
                {
                    // Roof plants hand back their stored list object itself rather than a copy,
                    // and CheckForErrors runs on every request. Other plants get the empty list,
                    // named after the plant.
                    list = (PlantPartsList)plant.PartsListProps.PartsList;
                    ((BaseRoofSolarPlantProperties)plant.ExtendedProps).CheckForErrors();
                }
                // Name and ID are written to the returned object, which for roof plants is the
                // stored one.
                list.Name = plant.PlantProps.ObjectName;
                list.ID = plant.ObjectGuid.ToString();
                return list;
            }
            if (!(listedObject is BaseSolarArea))
                return list;
            BaseSolarArea solarArea = (BaseSolarArea) listedObject;
            SolarPlantPartsListProperties areaPartsListProps = solarArea.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
            if (areaPartsListProps != null)
            {
                list = areaPartsListProps.PartsList;
            }
            // Only the name is set here; the area list's ID is set in RebuildAreaPartsList.
            list.Name = solarArea.Props.ObjectName;
            return list;
        }

        /// <summary>
        /// Only plants with profile-system extended properties get a new list. A failure in
        /// generation is logged, and the list's name and ID are still set. Passing false for notify
        /// suppresses PartsListRebuilded, which is otherwise raised for every plant type.
        /// </summary>
        internal void RebuildPartsList(BaseSolarPlant plant, bool notify = true)
        {
            if (plant.ExtendedProps is RoofMountingProfileSystemProperties ext)
            {
                try
                {
                    SolarPlantPartsListProperties partsListProps = plant.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
                    PartsListCreator.GenerateList(plant.PlantProps, ext, partsListProps);
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception);
                }
                // The name comes from the extended properties, and the ID from their parent when
                // that parent is a solar plant.
                ext.PartsList.Name = ext.ObjectName;
                BaseSolarPlant parent = ext.Parent as BaseSolarPlant;
                if (parent != null)
                {
                    ext.PartsList.ID = parent.ObjectGuid.ToString();
                }
            }
            if (this.PartsListRebuilded != null && notify)
            {
                this.PartsListRebuilded(null, null);
            }
        }

        private void OnSelectingBaseObject(object sender, SelectObjectEventArgs e)
        {
            // Selections of other object types are not forwarded.
            if (e.BaseObject is BaseSolarPlant && this.SelectionChanged != null)
            {
                this.SelectionChanged(e.BaseObject, e);
            }
        }

        private void OnDocumentBaseObjectModified(Brivelin.CyCore.Document document, BaseObjectEventArgs args)
        {
            // Events from documents other than the active one are ignored.
            if (document == this.activeDocument)
            {
                // Obstacles such as windows, chimneys and dormers lead to plant updates; plants
                // and areas go through the list and parts-list logic below.
                if ((args.Sender is BaseRoofWindow) || (args.Sender is BaseChimney) || (args.Sender is BaseDormerShape))
                {
                    this.UpdateAffectedPlants(args.Sender);
                }
                else if ((args.Sender is BaseSolarPlant) || (args.Sender is BaseSolarArea))
                {
                    switch (args.Description)
                    {
                        case BaseObjectEventDescription.ObjectCreated:
                        case BaseObjectEventDescription.ObjectModified:
                        {
                            // An object not yet listed gets a new entry named from the counter.
                            // The name is then written back to the object from that last entry.
                            bool listed = plantList.Exists(e => (e.Guid == args.Sender.ObjectGuid));
                            if (!listed)
                            {
                                // The counter is post-incremented: with a counter of 4 the entry
                                // is named with 4 and the counter becomes 5.
                                plantList.Add(new PlantListItem(args.Sender.ObjectGuid, string.Format(Strings.strSolarPlantCounter, this.plantCounter++)));
                            }
                            if (args.Sender is BaseSolarPlant)
                            {
                                BaseSolarPlant sender = (BaseSolarPlant) args.Sender;
                                if (!listed)
                                {
                                    sender.PlantProps.AppliedToObject += new CyUpdateDialogEventHandler(this.OnPlantOrAreaChanged);
                                    sender.PlantProps.ObjectName = plantList[plantList.Count - 1].Name;
                                }
                                // Rebuilt whether or not the plant was just listed.
                                this.RebuildPartsList(sender, true);
                            }
                            else
                            {
                                BaseSolarArea area = (BaseSolarArea) args.Sender;
                                if (!listed)
                                {
                                    area.AreaRebuilded += new EventHandler(this.OnPlantOrAreaChanged);
                                    area.Props.ObjectName = plantList[plantList.Count - 1].Name;
                                }
                                // Rows laid after the area was listed are hooked here too; detaching first keeps
                                // each row's handler single.
                                foreach (IAECElement element in area.Children)
                                {
                                    if (element is SolarModulRowElement)
                                    {
                                        ((SolarModulRowElement)element).RowRebuilded -= new EventHandler(this.OnPlantOrAreaChanged);
                                        ((SolarModulRowElement)element).RowRebuilded += new EventHandler(this.OnPlantOrAreaChanged);
                                    }
                                }
                                // This regenerates the area list and always raises
                                // PartsListRebuilded.
                                this.RebuildAreaPartsList(area);
                            }
                            break;
                        }
                        case BaseObjectEventDescription.ObjectDeleted:
                        case BaseObjectEventDescription.ObjectModifyingAborted:
                            // Find returns null for an unlisted object, and List.Remove(null) then
                            // returns false without throwing.
                            plantList.Remove(plantList.Find(e => (e.Guid == args.Sender.ObjectGuid)));
                            // Raised even when no entry was removed.
                            if (this.PartsListRebuilded != null)
                            {
                                this.PartsListRebuilded(null, null);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Regenerates an area's parts list, first creating and attaching the typed properties
        /// object if the area lacks one so that later lookups in BuildPartsList and
        /// AddPartsListItem find it. Generation failures are logged, and the name, ID and event
        /// still follow.
        /// </summary>
        private void RebuildAreaPartsList(BaseSolarArea area)
        {
            SolarPlantPartsListProperties properties = area.Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
            if (properties == null)
            {
                properties = new SolarPlantPartsListProperties(typeof(BaseSolarArea), 0);
                area.Properties.Add((BaseProperties) properties);
            } 
            try
            {
                PartsListCreator.GenerateList(area, properties);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            properties.PartsList.Name = properties.ObjectName;
            // The ID is set only when the properties' parent is a solar area.
            BaseSolarArea parent = properties.Parent as BaseSolarArea;
            if (parent != null)
            {
                properties.PartsList.ID = parent.ObjectGuid.ToString();
            }
            if (this.PartsListRebuilded != null)
            {
                this.PartsListRebuilded(null, null);
            }
        }

        /// <summary>
        /// Handles AppliedToObject, AreaRebuilded and RowRebuilded for every entry from index 1 on.
        /// Every plant entry has its name refreshed and its list rebuilt. Each entry that is not a
        /// plant instead rebuilds the area taken from the sender, so with two plants and two area
        /// entries both plants are rebuilt once each and the sender's area twice.
        /// </summary>
        private void OnPlantOrAreaChanged(object sender, object args)
        {
            for (int i = 1; i < PlantList.Count; i++)
            {
                PlantListItem item = PlantList[i];
                BaseSolarPlant plant = this.activeDocument.FindBaseObjectByGuid(item.Guid) as BaseSolarPlant;
                if (plant != null)
                {
                    PlantListItem plantEntry = plantList.Find(e => (e.Guid == plant.ObjectGuid));
                    if (plantEntry != null)
                    {
                        plantEntry.Name = plant.PlantProps.ObjectName;
                    }
                    // notify is true, so PartsListRebuilded is raised once for each plant.
                    this.RebuildPartsList(plant, true);
                    continue;
                }
                BaseSolarArea area = sender as BaseSolarArea;
                if (area == null)
                {
                    // A row that raised the event is mapped to its parent area; any other sender
                    // gives no area, so nothing is rebuilt for that entry.
                    SolarModulRowElement element = sender as SolarModulRowElement;
                    if (element != null)
                    {
                        area = element.ParentAreaElement;
                    }
                }
                if (area != null)
                {
                    PlantListItem areaEntry = plantList.Find(e => (e.Guid == area.ObjectGuid));
                    if (areaEntry != null)
                    {
                        areaEntry.Name = area.Props.ObjectName;
                    }
                    this.RebuildAreaPartsList(area);
                    foreach (IAECElement child in area.Children)
                    {
                        SolarModulRowElement row = child as SolarModulRowElement;
                        // The event is read as a field here, so only rows with no subscribers at
                        // all are hooked.
                        if ((row != null) && (row.RowRebuilded == null))
                        {
                            row.RowRebuilded += new EventHandler(this.OnPlantOrAreaChanged);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the module catalog on first use. If loading yields no rows, the next access loads
        /// it again into a new list instance.
        /// </summary>
        internal static List<ModuleArticle> Panels
        {
            get
            {
                if ((panels == null) || (panels.Count == 0))
                {
                    panels = new List<ModuleArticle>();
                    LoadModuleArticles(panels, Strings.filModuleArticles);
                }
                return panels;
            }
        }

        /// <summary>
        /// Loads the mounting catalog on first use, with the same reload rule for an empty result
        /// as Panels.
        /// </summary>
        public static List<MountingArticle> AssemblySystemArticles
        {
            get
            {
                if ((assemblySystemArticles == null) || (assemblySystemArticles.Count == 0))
                {
                    assemblySystemArticles = new List<MountingArticle>();
                    LoadMountingArticles(assemblySystemArticles, Strings.filArticles);
                }
                return assemblySystemArticles;
            }
        }

        /// <summary>
        /// Returns the first article with this number, or null if there is none; the call loads the
        /// catalog if needed.
        /// </summary>
        internal static MountingArticle FindMountingArticle(string articleNumber) =>
            AssemblySystemArticles.Find(e => (e.ArticleNumber == articleNumber));
    }
}
