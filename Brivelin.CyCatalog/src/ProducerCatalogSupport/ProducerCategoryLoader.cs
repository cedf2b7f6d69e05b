/*
 * Reads category definitions from an XML file named categories.xml in a configurable directory and
 * turns them into CategoryItem lists for the top level and for the level directly below it, using
 * the captions of the current UI culture. The filtered variants keep only categories that at least
 * one producer supports; the producers come from a ProducerCatalogHandler opened on the global
 * database path. The top-level lists and the combined sub-level list are built once and then
 * served from cached fields, while per-parent sub-level lookups read the file again on every call.
 * The path must be set, through the constructor or PathToCategoryFile, before the first cached
 * call, because a call made while uninitialized caches an empty list as well.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Xml.XPath;

using Brivelin.CyGUI.Controls.CatalogTreeView;

namespace ProducerCatalogSupport
{
    internal class ProducerCategoryLoader
    {
        #region private Member
        /// <summary>
        /// Gates the XML reads: while false, the reading methods return empty lists without opening
        /// the file.
        /// </summary>
        private bool initialized;    // ist der Handler initialisiert?
        private string categoryFileName;  // der Name der Kategorien Datei
        private string pathToCategoryFile;  // Pfad zur Datei

        // zum Arbeiten mit XPath
        private string idAttributeName;  // der Attribut Bezeichner der ID
        /// <summary>
        /// Combined with a cultureInfoName predicate, so only the caption whose culture matches
        /// Application.CurrentCulture.Name is read.
        /// </summary>
        private string captionNodeName;  // der Node Bezeichner der Caption (mit Attribut Culture)
        private string rootNodesQuery;  // Suchstring, um nach den Root Nodes zu suchen
        private string subNodesQuery;  // Suchstring, um nach den Sub Nodes zu suchen

        // Zwischenspeicher für die Kategorien
        private ArrayList topLevelCategories;   // die ungefilterte TopLevelKategorie
        private ArrayList topLevelCategoriesFiltered;   // die gefilterte TopLevelKategorie
        /// <summary>
        /// The cached lists are handed to callers as the same instances, so changing a returned
        /// list also changes what later calls return.
        /// </summary>
        private ArrayList subCategoriesFiltered;   // die gefilterte Kategorie der ersten Unterebene
        // die Reinitialisierung sollte bei Änderung im Katalog einmalig erfolgen
        private bool topLevelCategoriesLoaded;    // muss TopLevelKategory neu festgelegt werden
        private bool topLevelCategoriesFilteredLoaded;    // muss KategoryFiltered neu festgelegt werden
        /// <summary>
        /// The three flags start false and nothing in this class sets them back, so each cached
        /// list is built at most once per instance and setting a new path afterwards does not
        /// refresh it.
        /// </summary>
        private bool subCategoriesLoaded;    // muss Kategorie der ersten Unterebene neu festgelegt werden
        #endregion  // Member

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ProducerCategoryLoader()
        {
            initialized = false;
            categoryFileName = "categories.xml";
            idAttributeName = "categoryID";
            captionNodeName = "Caption";
            rootNodesQuery = "/CategoriesFile/Category";
            // The $ is replaced by a category ID: ID 12 gives
            // /CategoriesFile/Category[@categoryID='12']/Category, which matches only the direct
            // children of a top-level category with that ID.
            subNodesQuery = "/CategoriesFile/Category[@categoryID='$']/Category";
            pathToCategoryFile = string.Empty;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="strPathToRoot">Der Pfad zum Root Objekt s</param>
        public ProducerCategoryLoader(string strPathToRoot)
            : this()
        {
            // Only a non-empty path marks the loader initialized; with an empty string it stays in
            // the default state and every lookup returns an empty list.
            if (strPathToRoot != string.Empty)
            {
                pathToCategoryFile = strPathToRoot;
                initialized = true;
            }
        }

        /// <summary>
        /// Gibt Auskunft, ob der Handler initialisiert ist.
        /// </summary>
        public bool IsInit
        {
            get { return initialized; }
        }

        /// <summary>
        /// Der Name der Kategorien Datei.
        /// </summary>
        public string CategoryFileName
        {
            get { return categoryFileName; }
        }

        /// <summary>
        /// Gibt/Setzt den Pfad zur Catalog Root.
        /// </summary>
        public string PathToCategoryFile
        {
            get { return pathToCategoryFile; }
            set
            {
                pathToCategoryFile = value;
                // Any assigned value marks the loader initialized, and caches that were already
                // filled are not cleared.
                initialized = true;
            }
        }

        /// <summary>
        /// Holt alle Kategorien der ersten Sub-Ebene und filtert die Ergebnisse.
        /// </summary>
        /// <returns>Die gefilterten Kategorien.</returns>
        public ArrayList GetAllSupportedBrivelinSubCategories()
        {
            // After the first call the cached list is returned, even if it was built empty because
            // the loader was not initialized yet.
            if (subCategoriesLoaded == false)
            {
                ArrayList lstResult = new ArrayList();
                // Each filtered top-level category contributes its supported direct children, and
                // the per-parent lookup parses the XML and queries the producers again for every
                // parent.
                foreach (CategoryItem item in this.GetBrivelinFirstLevelCategoriesFiltered())
                {
                    foreach (CategoryItem subItems in this.GetAllBrivelinSubCategoriesFiltered(item.CategoryID))
                    {
                        // Contains compares references because CategoryItem does not override
                        // Equals, and each parent lookup creates new items, so two entries with
                        // the same ID from different parents are both kept.
                        if (lstResult.Contains(subItems) == false)
                        {
                            lstResult.Add(subItems);
                        }
                    }
                }
                subCategoriesLoaded = true;
                subCategoriesFiltered = lstResult;
                return lstResult;
            }
            else
            {
                return subCategoriesFiltered;
            }
        }

        /// <summary>
        /// Holt die Sub-Kategorien einer Kategorie. Nicht nach Producer gefiltert.
        /// </summary>
        /// <param name="strCategoryID">Die ID der Kategorie.</param>
        /// <returns>Die Kategorien.</returns>
        public ArrayList GetAllBrivelinSubCategoriesUnfiltered(string strCategoryID)
        {
            ArrayList lstResult = new ArrayList();  // die Ergebnisliste

            string strCategoryQuery = subNodesQuery;
            string strQueryFinal = string.Empty;
            // The replacement runs before the initialization check, and the ID is inserted into
            // the XPath text unchanged.
            strQueryFinal = strCategoryQuery.Replace("$", strCategoryID);

            if (initialized == true)    // Handler ist bereits initialisiert
            {
                try
                {
                    // The file is parsed again on each call because this method keeps no cache.
                    XPathDocument xpCategoryFile = new XPathDocument(Path.Combine(pathToCategoryFile, categoryFileName));
                    XPathNavigator xpNavigator = xpCategoryFile.CreateNavigator();
                    XPathNodeIterator nodes = xpNavigator.Select(strQueryFinal);
                    while (nodes.MoveNext())
                    {
                        string strCategoryID1 = string.Empty;
                        string strCategoryDesc = string.Empty;
                        strCategoryID1 = nodes.Current.GetAttribute(idAttributeName, "");

                        // When CurrentCulture.Name is de-DE this selects
                        // Caption[@cultureInfoName='de-DE']; a category without such a caption is
                        // skipped entirely, and only the first matching caption is used.
                        XPathNodeIterator nameNode = nodes.Current.Select(captionNodeName + "[@cultureInfoName='" + Application.CurrentCulture.Name + "']");
                        if (nameNode.MoveNext())
                        {
                            strCategoryDesc = nameNode.Current.Value;

                            CategoryItem categoryDesc = new CategoryItem();
                            categoryDesc.CategoryID = strCategoryID1;
                            categoryDesc.CategoryDescription = strCategoryDesc;
                            categoryDesc.ItemType = Brivelin.CyCatalog.ProducerCatalog.CategoryItemType.Sublevel;
                            lstResult.Add(categoryDesc);
                        }
                    }
                    return lstResult;
                }
                catch (System.Exception ex)
                {
                    Brivelin.CyUtil.Logging.Log(this, "GetAllBrivelinSubCategoriesUnfiltered", ex.ToString(), Brivelin.CyUtil.LoggingType.Error);
                    // On any failure, such as a missing file or malformed XML, the error is logged
                    // and the items gathered before it are returned instead of an exception.
                    return lstResult;
                }
            }
            else
            {
                return lstResult;
            }
        }

        /// <summary>
        /// Holt die Sub-Kategorien einer Kategorie und filtert die Ergebnisse.
        /// </summary>
        /// <param name="strCategoryID">Die ID der Kategorie.</param>
        /// <returns>Die Kategorien.</returns>
        public ArrayList GetAllBrivelinSubCategoriesFiltered(string strCategoryID)
        {
            ArrayList lstResult = new ArrayList();  // die Ergebnisliste
            ArrayList lstUnfiltered = new ArrayList();
            ArrayList lstFilteredAdList = new ArrayList();

            lstResult = this.GetAllBrivelinSubCategoriesUnfiltered(strCategoryID);
            // There is no try block here, so exceptions from creating the handler or reading the
            // producers reach the caller.
            ProducerCatalogHandler objProducerHandler = new ProducerCatalogHandler(Brivelin.CyUtil.GlobalConfig.DatabasePath);
            // A new handler is created and the full producer list is read on each call, and the
            // filtering loop then runs once for every category and producer pair.
            lstUnfiltered = objProducerHandler.GetProducerAscending();

            if (lstResult.Count > 0)
            {
                foreach (CategoryItem typCategoryDesc in lstResult)
                {
                    if (lstUnfiltered.Count > 0)
                    {
                        foreach (CatalogTreeNodeProducerInfo infoProducer in lstUnfiltered)
                        {
                            // A category is kept if at least one producer supports it; the loop
                            // still visits the remaining producers, and Contains, which matches
                            // this same instance, stops repeated adds. The result keeps the XML
                            // order of the unfiltered list.
                            if (objProducerHandler.SupportProducerCategory(infoProducer, typCategoryDesc.CategoryID) == true)
                            {
                                if (lstFilteredAdList.Contains(typCategoryDesc) == false)
                                {
                                    lstFilteredAdList.Add(typCategoryDesc);
                                }
                            }
                        }
                    }
                }
                // With no categories or no producers the result is an empty list; both branches
                // return the same list.
                return lstFilteredAdList;
            }
            else
            {
                return lstFilteredAdList;
            }
        }

        /// <summary>
        /// Holt die Kategorien der ersten Hierarchie-Ebene. Nicht gefiltert.
        /// </summary>
        /// <returns>Die ungefilterten Kategorien.</returns>
        public ArrayList GetBrivelinFirstLevelCategoriesUnFiltered()
        {
            if (topLevelCategoriesLoaded == false)
            {
                ArrayList lstResult = new ArrayList();  // die Ergebnisliste

                if (initialized == true)    // Handler ist bereits initialisiert
                {
                    try
                    {
                        // Unlike the sub-level lookup, this parse happens only once, because the
                        // result is cached below.
                        XPathDocument xpCategoryFile = new XPathDocument(Path.Combine(pathToCategoryFile, categoryFileName));
                        XPathNavigator xpNavigator = xpCategoryFile.CreateNavigator();
                        XPathNodeIterator nodes = xpNavigator.Select(rootNodesQuery);
                        while (nodes.MoveNext())
                        {
                            String categoryID = string.Empty;
                            String categoryName = string.Empty;

                            categoryID = nodes.Current.GetAttribute(idAttributeName, "");

                            // Top-level categories without a caption in the current culture are
                            // left out of the unfiltered list too, so they can never appear in any
                            // filtered result.
                            XPathNodeIterator nameNode = nodes.Current.Select(captionNodeName + "[@cultureInfoName='" + Application.CurrentCulture.Name + "']");
                            if (nameNode.MoveNext())
                            {
                                //name aus dem Knoten für die aktuelle Kultur holen
                                categoryName = nameNode.Current.Value;

                                // die Ergebnisse verpacken
                                CategoryItem tmpCategory = new CategoryItem();
                                tmpCategory.CategoryID = categoryID;
                                tmpCategory.CategoryDescription = categoryName;
                                tmpCategory.ItemType = Brivelin.CyCatalog.ProducerCatalog.CategoryItemType.TopLevel;
                                lstResult.Add(tmpCategory);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Items read before the exception stay in lstResult and are cached below
                        // as a partial list.
                        Brivelin.CyUtil.Logging.Log(this, "GetBrivelinFirstLevelCategoriesUnFiltered", ex.ToString(), Brivelin.CyUtil.LoggingType.Error);
                    }
                }
                // The list is marked loaded even when the loader was not initialized or an error
                // occurred, so an empty or partial result stays cached.
                topLevelCategoriesLoaded = true;
                topLevelCategories = lstResult;
                return lstResult;
            }
            else
            {
                return topLevelCategories;
            }
        }

        /// <summary>
        /// Holt die Kategorien der ersten Hierarchie-Ebene und filtert das Ergebnis.
        /// </summary>
        /// <returns>Die Kategorien.</returns>
        public ArrayList GetBrivelinFirstLevelCategoriesFiltered()
        {
            if (topLevelCategoriesFilteredLoaded == false)
            {
                ArrayList lstResult = new ArrayList();  // die Ergebnisliste
                ArrayList lstFilteredAdList = new ArrayList();
                ArrayList lstUnfiltered = new ArrayList();
                if (initialized == true)    // Handler ist bereits initialisiert
                {
                    try
                    {
                        // The handler is built inside the try, so database errors here are logged
                        // instead of propagated, unlike in GetAllBrivelinSubCategoriesFiltered.
                        ProducerCatalogHandler objProducerHandler = new ProducerCatalogHandler(Brivelin.CyUtil.GlobalConfig.DatabasePath);
                        lstUnfiltered = objProducerHandler.GetProducerAscending();
                        // Reuses the cached unfiltered list, so the filtered items are the same
                        // instances held in topLevelCategories and the reference-based Contains
                        // below finds repeats.
                        lstResult = this.GetBrivelinFirstLevelCategoriesUnFiltered();

                        if (lstResult.Count > 0)
                        {
                            foreach (CategoryItem typCategoryDesc in lstResult)
                            {
                                if (lstUnfiltered.Count > 0)
                                {
                                    foreach (CatalogTreeNodeProducerInfo infoProducer in lstUnfiltered)
                                    {
                                        if (objProducerHandler.SupportProducerCategory(infoProducer, typCategoryDesc.CategoryID) == true)
                                        {
                                            if (lstFilteredAdList.Contains(typCategoryDesc) == false)
                                            {
                                                lstFilteredAdList.Add(typCategoryDesc);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // After a logged failure, whatever was filtered so far is cached and
                        // returned on later calls.
                        Brivelin.CyUtil.Logging.Log(this, "GetBrivelinFirstLevelCategoriesFiltered", ex.ToString(), Brivelin.CyUtil.LoggingType.Error);
                    }
                }
                topLevelCategoriesFilteredLoaded = true;
                topLevelCategoriesFiltered = lstFilteredAdList;
                return lstFilteredAdList;
            }
            else
            {
                return topLevelCategoriesFiltered;
            }
        }
    }
}
