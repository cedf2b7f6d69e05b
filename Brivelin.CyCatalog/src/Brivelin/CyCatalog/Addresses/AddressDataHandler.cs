/*
 * Loads an address catalog and its lookup tables from XML files under GlobalConfig.DatabasePath
 * and writes changes back to them. The constructor fills five StringObjectDictionary tables that
 * map IDs to names: categories, main categories, occupations, occupation groups and federal
 * states. Address entries store only semicolon-separated ID lists. The readers turn these into
 * names through GetNamesFromIds, and the writers turn names back into IDs through
 * GetValueFromList. Every read call parses its file anew. Writes either load, change and save a
 * file, or append to a caller's XmlDocument and save it to Addresses.xml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil;
using Infragistics.Win.UltraWinTree;

namespace Brivelin.CyCatalog.Addresses
{
    public class AddressDataHandler
    {
        /// <summary>
        /// Path of Addresses.xml. It stays null when GlobalConfig.DatabasePath is null, and the
        /// read methods then find no file and return empty lists.
        /// </summary>
        private string _addressesFilePath;
        /// <summary>
        /// Separates the IDs in every list attribute, both when read with Split and when written by
        /// GetValueFromList.
        /// </summary>
        private const char DELIMITER = ';';
        /// <summary>
        /// ID-to-name tables. Each starts empty, so the properties and lookups still work when the
        /// constructor skips loading.
        /// </summary>
        private StringObjectDictionary _categories = new StringObjectDictionary();
        private StringObjectDictionary _mainCategories = new StringObjectDictionary();
        private StringObjectDictionary _occupationGroups = new StringObjectDictionary();
        private StringObjectDictionary _federalStates = new StringObjectDictionary();
        private StringObjectDictionary _occupations = new StringObjectDictionary();
        /// <summary>
        /// Next candidate IDs. AddCategory and AddOccupationGroup count them up until they reach a
        /// key not yet in use, so they never go down during the handler's life.
        /// </summary>
        private int _newCategory = 0;
        private int _newOccupationGroup = 0;




        public AddressDataHandler()
        {
            // Without a database path nothing is loaded and every table stays empty.
            if (GlobalConfig.DatabasePath != null)
            {
                _addressesFilePath = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Addresses.xml");
                // The order matters: ReadOccupationGroups resolves IDs through _occupations,
                // _categories and _mainCategories, so those must be filled before it runs.
                _categories = GetCategories(false);
                _mainCategories = GetCategories(true);
                _occupations = ReadOccupations();
                ReadOccupationGroups();
                _federalStates = GetFederalStates();
            }
        }

        /// <summary>
        /// Builds a BusinessSegmentInfo for each OccupationGroup element that has a non-empty ID
        /// not seen before, so for a repeated ID the first element wins. Its Names, Categories and
        /// MainCategories attributes hold ID lists, which are turned into names; IDs missing from
        /// the matching table are dropped. For example, Names="2;5" with only occupation 2 known
        /// gives one name.
        /// </summary>
        private void ReadOccupationGroups()
        {
            var filePath = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");
            if (!string.IsNullOrEmpty(filePath)
                && File.Exists(filePath))
            {
                var xpathDocument = new XPathDocument(filePath);
                var categories = xpathDocument.CreateNavigator().Select("Professions/OccupationGroup");
                while (categories.MoveNext())
                {
                    string id = categories.Current.GetAttribute("ID", "");
                    if (!string.IsNullOrEmpty(id) && !_occupationGroups.ContainsKey(id))
                    {
                        // A missing attribute reads as an empty string, which splits into one
                        // empty entry. GetNamesFromIds skips empty keys, so the resulting list is
                        // empty.
                        List<string> names = new List<string>(categories.Current.GetAttribute("Names", "").Split(DELIMITER));
                        var occupation = new BusinessSegmentInfo(GetNamesFromIds(names, _occupations), id);
                        occupation.Categories = GetNamesFromIds(new List<string>(categories.Current.GetAttribute("Categories","").Split(DELIMITER)), _categories);
                        occupation.MainCategories = GetNamesFromIds(new List<string>(categories.Current.GetAttribute("MainCategories", "").Split(DELIMITER)), _mainCategories);
                        this._occupationGroups.Add(id, occupation);
                    }
                }
            }
        }

        /// <summary>
        /// Static, so it reads the file directly instead of using the instance tables. The flag
        /// picks MainCategory elements instead of Category elements under the Categories root.
        /// Elements without an ID, or with an ID already taken, are skipped, so the first name for
        /// an ID wins. A missing file gives an empty table.
        /// </summary>
        public static StringObjectDictionary GetCategories(bool mainCategories)
        {
            var dictionary = new StringObjectDictionary();
            var filePath = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Categories.xml");
            if (!string.IsNullOrEmpty(filePath)
                && File.Exists(filePath))
            {
                var xpathDocument = new XPathDocument(filePath);
                var navigator = xpathDocument.CreateNavigator();
                var categories = mainCategories ? navigator.Select("Categories/MainCategory")
                                                : navigator.Select("Categories/Category");
                while (categories.MoveNext())
                {
                    string id = categories.Current.GetAttribute("ID", "");
                    if (!string.IsNullOrEmpty(id) && !dictionary.ContainsKey(id))
                    {
                        dictionary.Add(id, categories.Current.GetAttribute("Name", ""));
                    }
                }
            }
            return dictionary;
        }
        /// <summary>
        /// Reads the occupation table from the Occupations list inside OccupationGroups.xml, the
        /// same file that holds the groups. The first name for an ID wins.
        /// </summary>
        private StringObjectDictionary ReadOccupations()
        {
            StringObjectDictionary newDictionary = new StringObjectDictionary();
            var filePath = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");
            if (!string.IsNullOrEmpty(filePath)
                && File.Exists(filePath))
            {
                var xpathDocument = new XPathDocument(filePath);
                var occupations = xpathDocument.CreateNavigator().Select("Professions/Occupations/Occupation");
                while (occupations.MoveNext())
                {
                    string id = occupations.Current.GetAttribute("ID", "");
                    if (!string.IsNullOrEmpty(id) && !newDictionary.ContainsKey(id))
                    {
                        newDictionary.Add(id, occupations.Current.GetAttribute("Name", ""));
                    }
                }
            }
            return newDictionary;
        }
        public StringObjectDictionary GetFederalStates()
        {
            var dictionary = new StringObjectDictionary();
            var filePath = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Countries.xml");
            if (!string.IsNullOrEmpty(filePath)
                && File.Exists(filePath))
            {
                var xpathDocument = new XPathDocument(filePath);
                // Only the states listed under the Germany element are read. They are keyed by
                // their ID attribute.
                var federalStates = xpathDocument.CreateNavigator().Select("Countries/Germany/FederaleState");
                while (federalStates.MoveNext())
                {
                    string id = federalStates.Current.GetAttribute("ID", "");
                    if (!string.IsNullOrEmpty(id) && !dictionary.ContainsKey(id))
                    {
                        dictionary.Add(id, federalStates.Current.GetAttribute("Name", ""));
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Returns one AddressData for each child of the first Entries element under
        /// CatalogEntries, in document order, whatever the child's element name is. Any later
        /// Entries elements are not read.
        /// </summary>
        public List<AddressData> ReadAddressData()
        {
            List<AddressData> addresses = new List<AddressData>();
            if (!string.IsNullOrEmpty(_addressesFilePath)
                && File.Exists(_addressesFilePath))
            {
                var xpathDocument = new XPathDocument(_addressesFilePath);
                var entrys = xpathDocument.CreateNavigator().Select("CatalogEntries/Entries");
                // A file without Entries, or with no entry in them, gives an empty list.
                if (entrys.MoveNext() && entrys.Current.MoveToFirstChild())
                {
                    addresses.Add(AddValueAddressData(entrys.Current));
                    while (entrys.Current.MoveToNext())
                    {
                        addresses.Add(AddValueAddressData(entrys.Current));
                    }
                }
            }
            return addresses;
        }
        /// <summary>
        /// Walks the same entries as ReadAddressData, but passes each one to CheckFilterCriterias,
        /// which adds the matches to the list. Matches keep their document order.
        /// </summary>
        public List<AddressData> ReadFilteredAddressData(AddressDataFilter filter)
        {
            List<AddressData> addresses = new List<AddressData>();
            if (!string.IsNullOrEmpty(_addressesFilePath)
                && File.Exists(_addressesFilePath))
            {
                var xpathDocument = new XPathDocument(_addressesFilePath);
                var entrys = xpathDocument.CreateNavigator().Select("CatalogEntries/Entries");
                if (entrys.MoveNext() && entrys.Current.MoveToFirstChild())
                {
                    do
                    {
                        // Positions the iterator on the entry's first OccupationGroup element. Its
                        // child elements hold the ID lists that the filter compares.
                        var it = entrys.Current.Select("OccupationGroup");
                        it.MoveNext();
                        this.CheckFilterCriterias(it.Current, filter, entrys.Current, addresses);
                    }
                    while (entrys.Current.MoveToNext());
                }
            }
            return addresses;
        }

        /// <summary>
        /// An entry passes in three stages. First, all four ID lists must match the filter through
        /// MatchesIdList. Next, filter.Name must occur, ignoring case, in the last name, first name
        /// or company. Last, the postal code must pass CheckPostalCode. An empty filter.Name
        /// matches every entry, because every string contains the empty string.
        /// </summary>
        private void CheckFilterCriterias(XPathNavigator occupationGroup, AddressDataFilter filter,
            XPathNavigator current, List<AddressData> addresses)
        {
            if (this.MatchesIdList(occupationGroup.Select("WorkingRadius"), filter.FederaleStates)
                && this.MatchesIdList(occupationGroup.Select("Names"), filter.BusinessFilter.Names)
                && this.MatchesIdList(occupationGroup.Select("Category"), filter.BusinessFilter.Categories)
                && this.MatchesIdList(occupationGroup.Select("MainCategory"), filter.BusinessFilter.MainCategories))
            {
                var newAddress = AddValueAddressData(current);
                if (newAddress.Name.ToLower().Contains(filter.Name.ToLower())
                    || newAddress.FirstName.ToLower().Contains(filter.Name.ToLower())
                    || newAddress.Company.ToLower().Contains(filter.Name.ToLower()))
                {
                    if (this.CheckPostalCode(newAddress.PostalCode, filter))
                        addresses.Add(AddValueAddressData(current));
                }
            }
        }

        /// <summary>
        /// With PostalCodeSearchOptions.None every code passes, even an empty one. Otherwise the
        /// code is padded with zeros to five characters, cut to its first five, and compared as a
        /// number with the filter's range. For example, "123" becomes 12300, which passes for min
        /// "12000" and max "12999". A code or bound that is not a number fails.
        /// </summary>
        private bool CheckPostalCode(string postalCode, AddressDataFilter filter)
        {
            if (filter.PostalCodeSearchOptions == PostalCodeSearchOptions.None)
                return true;
            if ((postalCode == null) || (postalCode.Length == 0))
            {
                return false;
            }
            // Padding on the right keeps the leading digits in place, so "801" is treated as
            // 80100, not 00801.
            while (postalCode.Length < 5)
            {
                postalCode = postalCode.Insert(postalCode.Length, "0");
            }
            string postalCodeFiveDigits = postalCode.Substring(0, 5);
            try
            {
                int newPostalCode = Convert.ToInt32(postalCodeFiveDigits);
                int min = Convert.ToInt32(filter.PostalCodeMin);
                int max = Convert.ToInt32(filter.PostalCodeMax);
                // The half-open test plus the equality check make the range inclusive: min through
                // max, both ends included.
                if ((newPostalCode >= min && newPostalCode < max) || newPostalCode == max)
                    return true;
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// checks id list according to id list in xpath node and id list of criterias from filter
        /// </summary>
        /// <param name="it"></param>
        /// <param name="criteriaList"></param>
        private bool MatchesIdList(XPathNodeIterator it, List<string> criteriaList)
        {
            // Moves to the first selected node, whose ID attribute holds the semicolon-separated
            // list.
            it.MoveNext();
            // An empty criteria list accepts every entry. Otherwise at least one of the node's IDs
            // must be in the list. For example, ID="3;7" passes for criteria {"7"} and fails for
            // {"4"}.
            bool valid = criteriaList.Count > 0 ? false : true;
            var vals = it.Current.GetAttribute("ID", "").Split(DELIMITER);
            foreach (var idName in vals)
            {
                if (criteriaList.Contains(idName))
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }
        public List<BusinessSegmentInfo> GetBusinessSegments()
        {
            // Collects the occupation groups held in _occupationGroups, as built by
            // ReadOccupationGroups and AddOccupationGroup, into a new list.
            List<BusinessSegmentInfo> segments = new List<BusinessSegmentInfo>();
            foreach (StringObjectPair item in _occupationGroups)
            {
                BusinessSegmentInfo occupation = item.Value as BusinessSegmentInfo;
                segments.Add(occupation);
            }
            return segments;
        }

        /// <summary>
        /// Adds the current address to the xml
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="doc">The document.</param>
        public void AddAdressToDatabase(AddressData data, XmlDocument doc)
        {
            // The Entry element is created by doc, so it can be inserted there. doc must have a
            // CatalogEntries element at its root. The element goes into that element's first
            // Entries child, and Entries is created at the end when missing.
            XmlElement newElement = CreateXmlElementFromAddress(data, doc);
            var catlogEntries = doc.SelectSingleNode("CatalogEntries");
            XmlNode entriesNode = null;
            // Only direct children are searched, matched by name, so an Entries element deeper in
            // the tree is not used.
            foreach(XmlNode cnode in catlogEntries.ChildNodes)
            {
                if(cnode.Name == "Entries")
                {
                    entriesNode = cnode;
                    break;
                }
            }
            if (entriesNode == null)
            {
                entriesNode = doc.CreateNode(XmlNodeType.Element, "","Entries","");
                catlogEntries.AppendChild(entriesNode);
            }
            entriesNode.AppendChild(newElement);
            // Saves on every call, so each added address is written to disk at once.
            doc.Save(_addressesFilePath);
        }
        public void ReplaceAddresses(List<AddressData> addresses)
        {
            var newDoc = new XmlDocument();
            // Reloads Addresses.xml, drops the first Entries element, then re-adds each given
            // address through AddAdressToDatabase, which recreates Entries on the first call and
            // saves once per address. With an empty list nothing is saved, so the file stays as it
            // was.
            newDoc.Load(this._addressesFilePath);
            XmlNode nodeCatalogEntries = newDoc.SelectSingleNode("CatalogEntries");
            XmlNode nodeEntries = nodeCatalogEntries.SelectSingleNode("Entries");
            if (nodeEntries != null)
                nodeCatalogEntries.RemoveChild(nodeEntries);
            foreach (AddressData address in addresses)
                this.AddAdressToDatabase(address, newDoc);
        }
        /// <summary>
        /// Adds the occupation group.
        /// </summary>
        /// <param name="occupation">The occupation.</param>
        /// <returns>The new occupation group, if null the the occupation is allready exists</returns>
        public BusinessSegmentInfo AddOccupationGroup(string occupation)
        {
            BusinessSegmentInfo newGroup = null;
            //check if Occupation Group name is valid and if not allready exists
            if (!string.IsNullOrEmpty(occupation) && !this._categories.ContainsValue(occupation))
            {
                //check the file if it contains an equal Groupe name for duplicated checking
                foreach (StringObjectPair pair in this._occupationGroups)
                {
                    // The name comparison is exact and case-sensitive. A match returns null and
                    // writes nothing.
                    BusinessSegmentInfo group = pair.Value as BusinessSegmentInfo;
                    if (group != null)
                        if (group.Name == occupation)
                            return null;
                }
                //getting new id
                while (this._occupationGroups.ContainsKey(this._newOccupationGroup.ToString()))
                {
                    this._newOccupationGroup++;
                }
                //adding the new occupation to Dictonary and xml-file
                newGroup = new BusinessSegmentInfo(occupation, this._newOccupationGroup.ToString());
                this._occupationGroups.Add(this._newOccupationGroup.ToString(), newGroup);
                string path = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");
                XmlDocument doc = new XmlDocument();
                // The table has already been changed at this point, so if loading or saving the
                // file throws, the group is still in memory.
                doc.Load(path);
                // The new element is appended under the root element. Like the reader, it lists
                // the group's occupations by their IDs.
                var mainNode = doc.DocumentElement;
                var element = doc.CreateElement("OccupationGroup");
                element.SetAttribute("ID", _newOccupationGroup.ToString());
                element.SetAttribute("Names", GetValueFromList(newGroup.Names, _occupations));
                mainNode.AppendChild(element);
                doc.Save(path);
            }
            return newGroup;
        }
        /// <summary>
        /// Changes the occupation group.
        /// </summary>
        /// <param name="newOccupation">The new occupation.</param>
        public void ChangeOccupationGroup(BusinessSegmentInfo newOccupation)
        {
            // Finds the group by its exact name, replaces the table value and swaps its XML
            // element for a new one holding all three ID lists. Only the first group with that
            // name is changed, and without a match nothing changes.
            for (int i = 0; i < _occupationGroups.Count; i++)
            {
                var pair = this._occupationGroups[i];
                var businessSegment = pair.Value as BusinessSegmentInfo;
                if (businessSegment != null)
                    if (businessSegment.Name == newOccupation.Name)
                    {
                        // The group keeps its ID, under which addresses refer to it.
                        newOccupation.ID = pair.Key;
                        pair.Value = newOccupation;
                        string path = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");
                        XmlDocument doc = new XmlDocument();
                        doc.Load(path);
                        XPathNavigator nav = doc.CreateNavigator();
                        // Inserts the key into the quoted ID test. For example, key 4 gives
                        // //Professions/OccupationGroup[@ID='4'].
                        string xpath = "//Professions/OccupationGroup[@ID='$']".Replace("$", pair.Key);
                        XPathNodeIterator oldGroup = nav.Select(xpath);
                        oldGroup.MoveNext();
                        // The old element is deleted and the new one is appended at the end of the
                        // root, so the group moves to the end of the file.
                        oldGroup.Current.DeleteSelf();
                        var mainNode = doc.DocumentElement;
                        var element = doc.CreateElement("OccupationGroup");
                        element.SetAttribute("ID", pair.Key);
                        element.SetAttribute("Names", GetValueFromList(newOccupation.Names, _occupations));
                        element.SetAttribute("Categories", GetValueFromList(newOccupation.Categories, _categories));
                        element.SetAttribute("MainCategories", GetValueFromList(newOccupation.MainCategories, _mainCategories));
                        mainNode.AppendChild(element);
                        doc.Save(path);
                        break;//break for
                    }
            }
        }
        /// <summary>
        /// Adds the category.
        /// </summary>
        /// <param name="category">The category.</param>
        public void AddCategory(string category)
        {
            //check if category name is valid and if not allready exists
            if (!string.IsNullOrEmpty(category) && !this._categories.ContainsValue(category))
            {
                //getting new id
                while (this._categories.ContainsKey(this._newCategory.ToString()))
                {
                    this._newCategory++;
                }
                //adding the new category to Dictonary and xml-file
                this._categories.Add(this._newCategory.ToString(), category);
                string path = Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Categories.xml");
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                // The element goes under the root, where GetCategories(false) finds it when the
                // root is Categories, so a new handler reads it back.
                var mainNode = doc.DocumentElement;
                var element = doc.CreateElement("Category");
                element.SetAttribute("ID", _newCategory.ToString());
                element.SetAttribute("Name", category);
                mainNode.AppendChild(element);
                doc.Save(path);
            }
        }

        #region private methods
        /// <summary>
        /// Builds one AddressData from an entry element. Plain attributes are copied as strings,
        /// and a missing attribute gives an empty string. ID lists are turned into names through
        /// the lookup tables. WorkingStatus and Logo are parsed, and parse failures are ignored.
        /// </summary>
        private AddressData AddValueAddressData(XPathNavigator item)
        {
            AddressData new_address = new AddressData();
            new_address.JobTitle = item.GetAttribute("Title", "");
            new_address.Company = item.GetAttribute("Company", "");
            new_address.FirstName = item.GetAttribute("FirstName", "");
            new_address.Name = item.GetAttribute("Name", "");
            new_address.Address = item.GetAttribute("Address", "");
            new_address.PostalCode = item.GetAttribute("PostalCode", "");
            new_address.Town = item.GetAttribute("Town", "");
            new_address.Phone = item.GetAttribute("Phone", "");
            new_address.Fax = item.GetAttribute("Fax", "");
            new_address.EMail = item.GetAttribute("EMail", "");
            new_address.Url = item.GetAttribute("Url", "");
            new_address.Comment = item.GetAttribute("Comment", "");
            // The entry-level WorkingRadius attribute holds federal-state IDs. When the
            // OccupationGroup has a WorkingRadius child, the list read from it further below
            // replaces this one.
            var values = item.GetAttribute("WorkingRadius", "").Split(DELIMITER);
            //adding each area seperatly
            foreach (var val in values)
            {
                // An ID with no federal state is dropped, as GetNamesFromIds does.
                if (!string.IsNullOrEmpty(val) && this._federalStates.GetByKey(val) != null)
                {
                    new_address.WorkingRadius.Add(this._federalStates.GetByKey(val).ToString());
                }
            }
            // Business information is only set when the first OccupationGroup has a Names child.
            // Without it, BusinessesInfo keeps whatever a new AddressData holds.
            var businessSegments = item.Select("OccupationGroup");
            if (businessSegments.MoveNext())
            {
                var names = businessSegments.Current.Select("Names");
                if (names.MoveNext())
                {
                    var businessesInfo = new BusinessSegmentInfo(GetNamesFromIds(new List<string>(names.Current.GetAttribute("ID", "").Split(DELIMITER))
                        , this._occupations),
                        businessSegments.Current.GetAttribute("ID", ""));
                    names = businessSegments.Current.Select("Category");
                    if (names.MoveNext())
                        businessesInfo.Categories = GetNamesFromIds(new List<string>(names.Current.GetAttribute("ID", "").Split(DELIMITER)), this._categories);
                    names = businessSegments.Current.Select("MainCategory  ");
                    if (names.MoveNext())
                        businessesInfo.MainCategories = GetNamesFromIds(new List<string>(names.Current.GetAttribute("ID", "").Split(DELIMITER)), this._mainCategories);
                    names = businessSegments.Current.Select("WorkingRadius ");
                    if (names.MoveNext())
                        new_address.WorkingRadius = GetNamesFromIds(new List<string>(names.Current.GetAttribute("ID", "").Split(DELIMITER)), this._federalStates);
                    new_address.BusinessesInfo = businessesInfo;
                }
            }
            // A missing or non-numeric status leaves 0, which is cast to WorkingStatus. A number
            // without a named member is cast as it is.
            int status = 0;
            string work_status = item.GetAttribute("WorkingStatus", "");
            if (!string.IsNullOrEmpty(work_status))
            {
                try
                {
                    status = XmlConvert.ToInt32(work_status);
                }
                catch
                { }
            }
            new_address.WorkingStatus = (WorkingStatus)status;
            MemoryStream stream = null;
            // A clone is moved, so the caller's navigator stays on the entry for its MoveToNext
            // loop. Without a Logo child the clone stays on the entry, and the Logo attribute is
            // then read from the entry itself.
            XPathNavigator nav = item.Clone();
            nav.MoveToChild("Logo", "");
            var logo = nav.GetAttribute("Logo", "");
            try
            {
                // An empty string decodes to an empty stream and invalid Base64 ends in the catch.
                // Either way Logo stays unset.
                stream = new MemoryStream(Convert.FromBase64String(logo));
                if (stream.Length > 0)
                {
                    new_address.Logo = System.Drawing.Image.FromStream(stream);
                }
            }
            catch
            {

            }
            finally
            {
                // GDI+ needs the stream open for the image's life; it is kept when a logo was made.
                if (stream != null && new_address.Logo == null)
                    stream.Close();
            }

            return new_address;
        }
        /// <summary>
        /// Maps each non-empty ID to its name in items, keeping the order of ids and dropping IDs
        /// not found, so the result can be shorter than the input. For example, {"1", "", "9"} with
        /// only 1 known gives one name.
        /// </summary>
        private List<string> GetNamesFromIds(List<string> ids, StringObjectDictionary items)
        {
            List<string> result = new List<string>();
            foreach (string key in ids)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    var val =  items.GetByKey(key);
                    if(val != null)
                        result.Add(val.ToString());
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up names for a semicolon-separated ID list among elements at any depth under
        /// CatalogEntries/Categories in Addresses.xml. The contains() test only narrows the
        /// candidates (ID 1 also hits 12), so the exact comparison picks the first element whose ID
        /// is equal.
        /// </summary>
        private List<string> FindValueFromXmlFile(string ids)
        {
            List<string> occupations = new List<string>();
            if (!string.IsNullOrEmpty(_addressesFilePath)
               && File.Exists(_addressesFilePath))
            {
                XPathDocument xpathDocument = new XPathDocument(_addressesFilePath);
                XPathNavigator nav = xpathDocument.CreateNavigator();
                nav.Select("CatalogEntries/Categories").MoveNext();
                foreach (var id in ids.Split(DELIMITER))
                {
                    var xpath = "//CatalogEntries/Categories//*[contains(@ID,'$')]".Replace("$", id);
                    XPathNodeIterator nodes = nav.Select(xpath);
                    while (nodes.MoveNext())
                    {
                        if (nodes.Current.GetAttribute("ID", "") == id)
                        {
                            occupations.Add(nodes.Current.GetAttribute("Name", ""));
                            break;
                        }
                    }
                }
            }
            return occupations;
        }

        private XmlElement CreateXmlElementFromAddress(AddressData data, XmlDocument doc)
        {

            // Writes the same attributes that AddValueAddressData reads back, under the reader's
            // names; for example, JobTitle goes to Title. WorkingStatus is stored as its integer
            // value.
            XmlElement element = doc.CreateElement("Entry");
            element.SetAttribute("Title", data.JobTitle);
            element.SetAttribute("Company", data.Company);
            element.SetAttribute("Name", data.Name);
            element.SetAttribute("FirstName", data.FirstName);
            element.SetAttribute("Address", data.Address);
            element.SetAttribute("PostalCode", data.PostalCode);
            element.SetAttribute("Town", data.Town);
            element.SetAttribute("Phone", data.Phone);
            element.SetAttribute("Fax", data.Fax);
            element.SetAttribute("EMail", data.EMail);
            element.SetAttribute("Url", data.Url);
            element.SetAttribute("Comment", data.Comment);
            element.SetAttribute("WorkingStatus", ((int)data.WorkingStatus).ToString());
            AddBusinessInformation(data, doc, element);
            MemoryStream stream = new MemoryStream();
            if (data.Logo != null)
            {


                // The logo is always re-encoded as PNG, whatever format it came from, and stored
                // as Base64 in the Logo attribute of a Logo child element.
                data.Logo.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                string strModel = Convert.ToBase64String(stream.ToArray());
                XmlElement logo = doc.CreateElement("Logo");
                logo.SetAttribute("Logo", strModel);
                element.AppendChild(logo);
                stream.Close();
            }
            return element;
        }


        /// <summary>
        /// Writes the OccupationGroup child with its names turned back into ID lists. Its structure
        /// is the one AddValueAddressData and CheckFilterCriterias read.
        /// </summary>
        private void AddBusinessInformation(AddressData data, XmlDocument doc, XmlNode node)
        {
            BusinessSegmentInfo busniessInfo = data.BusinessesInfo;
            XmlElement xmloccupationGroup = doc.CreateElement("OccupationGroup");
            //searching occupationGroup id
            foreach (StringObjectPair item in this._occupationGroups)
            {
                if (((BusinessSegmentInfo)item.Value).ID == busniessInfo.ID)
                    xmloccupationGroup.SetAttribute("ID", item.Key);
            }
            var strVal = this.GetValueFromList(busniessInfo.Names, this._occupations);
            XmlElement xmloccupation = doc.CreateElement("Names");
            xmloccupation.SetAttribute("ID", strVal);
            xmloccupationGroup.AppendChild(xmloccupation);
            XmlElement xmlcategories = doc.CreateElement("Category");
            strVal = this.GetValueFromList(busniessInfo.Categories, this._categories);
            xmlcategories.SetAttribute("ID", strVal);
            xmloccupationGroup.AppendChild(xmlcategories);
            strVal = this.GetValueFromList(busniessInfo.MainCategories, this._mainCategories);
            XmlElement xmlmainCategories = doc.CreateElement("MainCategory");
            xmlmainCategories.SetAttribute("ID", strVal);
            xmloccupationGroup.AppendChild(xmlmainCategories);

            // With a null table GetValueFromList joins the raw strings, so further education is
            // stored as names in a Name attribute instead of as IDs.
            var furtherEducation = this.GetValueFromList(busniessInfo.FurtherEducation, null);
            XmlElement xmlfurtherEducation = doc.CreateElement("FurtherEducation");
            xmlfurtherEducation.SetAttribute("Name", furtherEducation);
            xmloccupationGroup.AppendChild(xmlfurtherEducation);

            // The address's working radius is stored inside the group, which is where
            // MatchesIdList looks for it when filtering.
            strVal = this.GetValueFromList(data.WorkingRadius, this._federalStates);
            XmlElement xmlworkingRadius = doc.CreateElement("WorkingRadius");
            xmlworkingRadius.SetAttribute("ID", strVal);
            xmloccupationGroup.AppendChild(xmlworkingRadius);
            node.AppendChild(xmloccupationGroup);
        }
        /// <summary>
        /// The reverse of GetNamesFromIds: it finds each name's position in items and joins the
        /// keys with the delimiter, dropping names it does not find. With items null the names
        /// themselves are joined. For example, names A and B under keys 2 and 6 give "2;6", and an
        /// empty list gives "".
        /// </summary>
        private string GetValueFromList(List<string> names, StringObjectDictionary items)
        {
            string result = string.Empty;
            foreach (var item in names)
            {
                if (items != null)
                {
                    int i = items.IndexOfValue(item);
                    if (i > -1)
                    {
                        result += items[i].Key + ";";
                    }
                }
                else
                {
                    result += item + ";";
                }
            }
            if (result != string.Empty)
            {
                result = result.Remove(result.Length - 1, 1); //remove last delimiter
            }
            return result;
        }
        #endregion

        /// <summary>
        /// These properties return the live tables, not copies, so callers see later additions made
        /// by AddCategory and AddOccupationGroup.
        /// </summary>
        public StringObjectDictionary Categories
        {
            get { return _categories; }
        }

        public StringObjectDictionary MainCategories
        {
            get { return _mainCategories; }
        }

        public StringObjectDictionary OccupationGroups
        {
            get { return _occupationGroups; }
        }

        public StringObjectDictionary FederalStates
        {
            get { return _federalStates; }
        }

        public StringObjectDictionary Occupations
        {
            get { return _occupations; }
        }
    }
}
