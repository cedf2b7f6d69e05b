using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.CyCatalog;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.CyUtil;
using ProductInfo;

namespace ProducerCatalogSupport
{
	/// <summary>
	/// Klasse zum Bearbeiten der Datenbankzugriffe
	/// </summary>
	internal class ProducerCatalogHandler
	{
		#region Member

		private bool isEnabled = false;
		private string dataBaseDirectory = string.Empty;

		/// <summary>
		/// insert the file name for categoriee xml
		/// </summary>
		private readonly string m_FileNameCategories = "categories.xml";
		
		/// <summary>
		/// insert the file name for product xml
		/// </summary>
		private readonly string m_FileNameProducts = "cc_xml.xml";

		/// <summary>
		/// insert the file name for zip of product info
		/// </summary>
		private readonly string m_FileNameProductsZip = "info.zip";
		/// <summary>
		/// the name of the company logo
		/// </summary>
		private readonly string m_PictureLogo = "logo.gif";

		/// <summary>
		/// the name of the media root folder
		/// </summary>
		private readonly string m_MediaFolder = "media";



		/// <summary>
		/// XPath search string for product categories
		/// </summary>
		private readonly string m_BaseSearchQuery = @"/WEB2CAD/ORGANISATION/CATALOG/*";

		/// <summary>
		/// XPath search string for category childs with the search expression in the synonyms attribute
		/// </summary>
		private readonly string m_ProductRefSynonymSearchQuery = @"//PRODUCT_CATEGORY[@id='$']//*[contains(@synonyms,'§;')]";


		/// <summary>
		/// XPath search string for products with the search expression in the name attribute
		/// </summary>
		private readonly string m_ProductRefSearchQuery = @"/WEB2CAD/ORGANISATION/CATALOG//*[contains( translate(@name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'),'$')]";


		/// <summary>
		/// XPath search string for products with the search expression in the synonyms attribute
		/// </summary>
		private readonly string m_ProductSynonymSearchQuery = @"/WEB2CAD/ORGANISATION/CATALOG//*[contains(@synonyms,'$;')]";

		/// <summary>
		/// XPath search string for products with the search expression in the synonyms and in the name attribute
		/// </summary>
		private readonly string m_ProductAndSynonymSearchQuery = @"/WEB2CAD/ORGANISATION/CATALOG//*[contains(@synonyms,'$;') and contains( translate(@name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz'),'§')]";

		
		/// <summary>
		/// XPath search string for category childs
		/// </summary>
		private readonly string m_CategoryChildSearchQuery = @"//PRODUCT_CATEGORY[@id='$']/*";

		/// <summary>
		/// XPath search string for product childs
		/// </summary>
		private readonly string m_ProductChildSearchQuery = @"//ASSEMBLY[@id='$']/*";

		/// <summary>
		/// XPath search string for product childs with the search expression in the synonyms attribute
		/// </summary>
		private readonly string m_ProductChildSynonymSearchQuery = @"//ASSEMBLY[@id='$']//*[contains(@synonyms,'§;')]";

		/// <summary>
		/// XPath search string for bublication search of companies
		/// </summary>
		private readonly string m_BublicationSearchQuery = @"//Category[@categoryID='$']/Caption";

		/// <summary>
		/// the attribute name for the reference to a product synonyms
		/// </summary>
		private readonly string m_AttributeProductReference = "drawing3d";

		/// <summary>
		/// the type name of category nodes
		/// </summary>
		private readonly string m_TypeNameCategory = "PRODUCT_CATEGORY";

		/// <summary>
		/// the type name of product nodes
		/// </summary>
		private readonly string m_TypeNameProduct = "ASSEMBLY";

		/// <summary>
		/// the attribute name for node synonyms
		/// </summary>
		private readonly string m_AttributeSynonyms = "synonyms";

		/// <summary>
		/// the attribute name for node name
		/// </summary>
		private readonly string m_AttributeName = "name";

		/// <summary>
		/// the attribute name of node ids
		/// </summary>
		private readonly string m_AttributeId = "id";

		#endregion

		#region Constructor

		/// <summary>
		/// Instanziiert ein neues ProducerCatalogHandler Objekt ohne Pfad-Angabe
		/// </summary>
		public ProducerCatalogHandler(){}

		/// <summary>
		/// Instanziiert ein neues ProducerCatalogHandler Objekt mit Angabe des Datenbankpfades
		/// </summary>
		/// <param name="DataBaseDirectory">Der Pfad der zu überwachenden Datenbank</param>
		public ProducerCatalogHandler(string DataBaseDirectory)
		{
			// An empty path leaves the handler disabled, and all lookups that check isEnabled
			// return empty lists.
			if (DataBaseDirectory != string.Empty)
			{
				this.dataBaseDirectory = DataBaseDirectory;
				this.isEnabled = true;
			}

		}

		#endregion

		#region public methods

		/// <summary>
		/// Gibt den Pfad der Datenbank zurück oder setzt ihn
		/// </summary>
		public string DataBaseDirectory
		{
			get{return dataBaseDirectory;}
			set
			{
				// Setting an empty path is ignored; the previous directory and enabled state stay
				// as they were.
				if (value != string.Empty)
				{
					dataBaseDirectory = value;
					isEnabled = true;
				}
			}
		}

		/// <summary>
		/// Generates a Treeview for the Search-Hitlist.
		/// </summary>
		/// <param name="theFilter">The given filter for the search.</param>
		/// <param name="structured">Is the Search structured in categories?</param>
		/// <returns>The created TreeView as a TreeNode.</returns>
		public TreeNode GetHitListForTextSearch(ProducerCatalogFilterProduct theFilter, bool structured)
		{
			//new tree node as root for the client applications tree view
			TreeNode fatherNode = new TreeNode();
			
			//create filter for product search string
			string filter = string.Empty;
			// With a null filter, or a filter type other than Textphrase or Category, the filter
			// string stays empty and every producer returns no hits.
			if (theFilter != null)
			{
				if (theFilter.Type == CatalogFilterEnum.Textphrase)
				{
					//filter for search string without category
					string s = theFilter.SearchString.ToLower();
					// The lower-cased search string is placed into the XPath literal unchanged; a
					// single quote in it breaks the expression, the Select throws and the producer
					// ends up with no hits.
					filter = m_ProductRefSearchQuery.Replace("$",s);
				}
				else if (theFilter.Type == CatalogFilterEnum.Category)
				{
					//search with category branch
					filter = m_ProductSynonymSearchQuery.Replace("$",theFilter.ID);
					// An empty search string keeps the synonyms-only query from above.
					if (theFilter.SearchString.Length > 0)
					{
						//filter result with additional search string
						string s = theFilter.SearchString.ToLower();
						// The ID goes into the synonyms test and the lower-cased text into the
						// name test, matched against the name after translate lowers only A-Z.
						filter = m_ProductAndSynonymSearchQuery.Replace("$",theFilter.ID).Replace("§",s);
					}
				}

				//generate hit list electronic catalog
				foreach(CatalogTreeNodeProducerInfo ctnpi in theFilter.ProducerList)
				{
                    // A producer is listed only if its catalog gives at least one hit; producers
                    // without hits or with an unreadable catalog are left out.
                    TreeNode producerRootNode = this.generateProductHitListForTextSearch(ctnpi, filter);
                    if (producerRootNode.Nodes.Count > 0)
						fatherNode.Nodes.Add(producerRootNode);
				}
			}

			//hand back new "virtual" category node for tree view
			return fatherNode;
		}

		/// <summary>
		/// Generates a Treeview for the Search-Hitlist.
        /// </summary>
        /// <param name="theCTNP">Producer for the search</param>
		/// <param name="filter">The given filter for the search.</param>
		/// <returns>The created TreeNode with Catalog data and child entries.</returns>
		private TreeNode generateProductHitListForTextSearch(CatalogTreeNodeProducerInfo theCTNP, string filter)
		{
			//new tree node for return
			TreeNode producerRootNode = new TreeNode(theCTNP.PreviewDescription);
			// Image indexes 1, 0 and 4 select producer, category and product icons from the
			// ImageList of the tree view using this node.
			producerRootNode.ImageIndex = 1;
			producerRootNode.SelectedImageIndex = producerRootNode.ImageIndex;
			producerRootNode.Tag = theCTNP;

			try
			{
				string s = Path.Combine(theCTNP.RootDirectory, m_FileNameProducts);

				//create reader to determine categories in database
				XPathDocument document = new XPathDocument(s);
				XPathNavigator navigator = document.CreateNavigator();
				// Hits at any depth below CATALOG are added flat under the producer node; nodes
				// that are neither category nor product are ignored.
				XPathNodeIterator hits = navigator.Select(filter);

				//generate hit list electronic catalog
				while(hits.MoveNext())
				{
					CatalogTreeNode productOrCategory = null;
					if(hits.Current.LocalName.Equals(this.m_TypeNameCategory))
					{
						productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
						if(productOrCategory != null)
						{
							TreeNode tempSubProduct = new TreeNode(productOrCategory.PreviewDescription);
							tempSubProduct.Tag = productOrCategory;

							producerRootNode.Nodes.Add(tempSubProduct);
							tempSubProduct.ImageIndex = 0;
							tempSubProduct.SelectedImageIndex = tempSubProduct.ImageIndex;
						}
					}
					else if(hits.Current.LocalName.Equals(this.m_TypeNameProduct))
					{
						productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
						if(productOrCategory != null)
						{
							TreeNode productNode = new TreeNode(productOrCategory.PreviewDescription);
							productNode.Tag = productOrCategory;
							productNode.ImageIndex = 4;
							productNode.SelectedImageIndex = productNode.ImageIndex;

							producerRootNode.Nodes.Add(productNode);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any load or query failure is logged and the producer node is returned with
				// whatever children were added before the error.
				Brivelin.CyUtil.Logging.Log(this, "GetProductHitListForTextSearch", ex.ToString(), LoggingType.Error);
			}

			//bring result
			return producerRootNode;
		}

    
		/// <summary>
        /// Generates a ArrayList for the producer with the given category.
		/// </summary>
		/// <param name="theCategoryID">Parameter für die CategorieID.</param>
		/// <param name="producerList">List of producers (null = all producers in the catalog) </param>
		/// <returns>The List of all Producer as an ArrayList.</returns>
		public ArrayList GetProducerForBrivelinCategory(string theCategoryID, ArrayList producerList)
		{
			//new array list as root for the client applications tree view
			ArrayList selectNode = new ArrayList();

			// A null or empty category ID, or a disabled handler, yields an empty list.
			if ((theCategoryID != null)
                            && isEnabled)
			{
				if (theCategoryID.Length > 0)
				{
                    // A null list means all producers found in the database directory.
                    if (producerList == null)
                        producerList = this.GetProducerAscending();

                    foreach (CatalogTreeNodeProducerInfo producer in producerList)
                    {
                        if (this.SupportProducerCategory(producer, theCategoryID))
                            selectNode.Add(producer);
                    }
                }
			}

			//return new nodes for tree view (empty if no producer has this category)
			return selectNode;
		}

		/// <summary>
		/// Determine if a producer supports a given category
		/// </summary>
		/// <param name="theCTNP">the producer</param>
		/// <param name="sCategoryID">the category to test</param>
		/// <returns><value>true</value> if producer supports the given category, else <value>false</value> </returns>
		public bool SupportProducerCategory(CatalogTreeNodeProducerInfo theCTNP, string sCategoryID)
		{
			bool result = false;

			if (theCTNP != null)
			{
                try
                {
					//load bublication
                    XPathDocument document = new XPathDocument(Path.Combine(theCTNP.RootDirectory,m_FileNameCategories));
                    
					XPathNavigator navigator = document.CreateNavigator();
					// True when the producer's categories.xml has at least one Caption under a
					// Category whose categoryID equals the given ID.
					if (navigator.Select(m_BublicationSearchQuery.Replace("$",sCategoryID)).Count > 0)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (Exception ex)
                {
                    Brivelin.CyUtil.Logging.Log(this, "SupportProducerCategory", ex.ToString(), LoggingType.Error);
                    result = false;
                }
			}
			return result;
		}

		/// <summary>
		/// retruns a list of all producers in ascending order 
		/// </summary>
		/// <returns>list of producers</returns>
        public ArrayList GetProducerAscending() 
        { 
            return this.GetProducerAscending(false); 
        }

		/// <summary>
		/// retruns a list of all producers in ascending order 
		/// </summary>
		/// <param name="preferredOnly">filter only preferred companies, else all companies will be returned</param>
        public ArrayList GetProducerAscending(bool preferredOnly)
		{
			ArrayList al = new ArrayList();

			// connection is active
			if (isEnabled)
			{
				try
				{
					// prepare producer database access
					if (Directory.Exists(dataBaseDirectory) && isEnabled)
					{
						string[] producerDirectories  = Directory.GetDirectories(dataBaseDirectory);

						// DataBase is empty
						if ( producerDirectories.Length > 0 )
						{
							//get all producers 
							foreach(string s in producerDirectories)
							{
								DirectoryInfo producerDirectory = new DirectoryInfo(s);

								if (producerDirectory.Exists)
								{
									FileInfo producerGroupFile = new FileInfo(Path.Combine(s, m_FileNameCategories));
									FileInfo producerProductFile = new FileInfo(Path.Combine(s, m_FileNameProducts));

                                    FileInfo productInfoZip = new FileInfo(Path.Combine(s, m_FileNameProductsZip));
                                    DirectoryInfo mediaDirectory = new DirectoryInfo(Path.Combine(s, m_MediaFolder));
                                    FileInfo imageFile = new FileInfo(Path.Combine(Path.Combine(s, m_MediaFolder), m_PictureLogo));

									if (producerGroupFile.Exists && producerProductFile.Exists && mediaDirectory.Exists)
									{
										CatalogTreeNodeProducerInfo ctnp = new CatalogTreeNodeProducerInfo();
										// The folder name serves as both display name and the key
										// stored in the preferred list.
										ctnp.PreviewDescription = producerDirectory.Name;
										ctnp.RootDirectory = producerDirectory.FullName;

										if (productInfoZip.Exists)
                                            ctnp.PathToHTMLInfo = productInfoZip.FullName;

                                        if (imageFile.Exists)
                                            ctnp.PreviewImagePath = imageFile.FullName;

                                        if (preferredOnly)
                                        {
                                            if (isProducerPreferred(Path.GetFileName(ctnp.RootDirectory)))
                                                al.Add(ctnp);
                                        }
                                        else
                                            al.Add(ctnp);
									}
								}
							}
						}
					}
				}
				catch(Exception ex)
				{
                    // An error while scanning still returns the producers collected up to that
                    // point, sorted.
                    Logging.Log(this, "GetProducerAscending", ex.ToString(), LoggingType.Error);
				}

				// sort all producers
				al.Sort( new CatalogTreeNodeSorter() );
			}
			return al;
		}

        /// <summary>
        /// Determines if a producer with a given id is on the preferred list
        /// </summary>
        /// <param name="sID">the id to determine if it is in the preferred list</param>
        private bool isProducerPreferred(string sID)
        {
            string preferedCompaniesFileName = Path.Combine(Brivelin.CyUtil.GlobalConfig.DatabasePath, "PreferredCompanies.xml");
            
            // do not filter preferred companies
            if (!File.Exists(preferedCompaniesFileName))
                return true;

            XPathDocument doc = new XPathDocument(preferedCompaniesFileName);
			XPathNavigator nav = doc.CreateNavigator();
			// Entries are matched by their Name attribute on the children of PreferredProducer,
			// whatever their element name.
			nav.MoveToChild("PreferredProducer", "");
			nav.MoveToFirstChild();
			// The first child is tested separately because MoveToNext starts from it; if there are
			// no children, the root itself is tested, which has no Name attribute.
			if (nav.GetAttribute("Name", "") == sID)
				return true;

			while(nav.MoveToNext())
				if (nav.GetAttribute("Name", "") == sID)
					return true;

			return false;
        }

		/// <summary>
		/// Returns a hitlist for producer childs
		/// </summary>
		/// <param name="theCTNP">Producer, for which the product list should generated</param>
		/// <param name="theFilter">Filter</param>
		/// <returns>the child nodes for he producer</returns>
		public ArrayList GetItemsForProducer(CatalogTreeNodeProducerInfo theCTNP, ProducerCatalogFilterProduct theFilter)
		{
			//new array list as root for the client applications tree view
			ArrayList selectNode = new ArrayList();

			bool useFilter = false;
			if (theCTNP != null)
			{
				if (theFilter != null)
				{
					useFilter = true;
				}

				try
				{
					string s = Path.Combine(theCTNP.RootDirectory, m_FileNameProducts);

					//create reader to determine categories in database
					XPathDocument document = new XPathDocument(s);
                    XPathNavigator navigator = document.CreateNavigator();
					XPathNodeIterator hits = navigator.Select(m_BaseSearchQuery);

					//generate hit list electronic catalog
					while(hits.MoveNext())
					{
						CatalogTreeNode productOrCategory = null;
						if(hits.Current.LocalName.Equals(this.m_TypeNameCategory))
						{
							//test categories
							if (useFilter && theFilter.ID.Length > 0)
							{
								if (theFilter.Type == CatalogFilterEnum.Category)
								{
									// Plain substring test without the trailing ';' used in the
									// XPath queries, so an ID that is a prefix of another ID also
									// matches here.
									if (hits.Current.GetAttribute(this.m_AttributeSynonyms, "").Contains(theFilter.ID))
									{
										productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
									}
									else
									{
										// Category is kept if any descendant, at any depth, lists
										// the filter ID followed by ';' in its synonyms attribute.
										if (hits.Current.Select(m_ProductRefSynonymSearchQuery.Replace("$",hits.Current.GetAttribute(this.m_AttributeId, "")).Replace("§", theFilter.ID)).Count > 0)
										{
											productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
										}
									}
								}
							}
							else
							{
								productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
							}
						}
						else if(hits.Current.LocalName.Equals(this.m_TypeNameProduct))
						{
							//test products
							if (useFilter && theFilter.ID.Length > 0)
							{
								if (theFilter.Type == CatalogFilterEnum.Category)
								{
									if (hits.Current.GetAttribute(this.m_AttributeSynonyms, "").Contains(theFilter.ID))
									{
										productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
									}
									else
									{
										// Product is kept if any descendant of this ASSEMBLY
										// carries the filter ID plus ';' in its synonyms.
										if (hits.Current.Select(m_ProductChildSynonymSearchQuery.Replace("$",hits.Current.GetAttribute(this.m_AttributeId, "")).Replace("§", theFilter.ID)).Count > 0)
										{
											productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
										}
									}
								}
							}
							else
							{
								//all products
								productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
							}
						}

						//add node to hit list
						if( productOrCategory != null )
						{
							// For a text phrase only nodes whose name contains the search string,
							// ignoring case, are kept; all nodes are kept when theFilter is null.
							if ( (theFilter == null) || (theFilter.Type != CatalogFilterEnum.Textphrase) || (productOrCategory.PreviewDescription.ToLower().Contains(theFilter.SearchString.ToLower())) )
							{
								selectNode.Add(productOrCategory);
							}
						}
					}

					//sort category childs
					selectNode.Sort(new CatalogTreeNodeSorter());
				}
				catch(Exception ex)
				{
                    Logging.Log(this, "GetItemsForProducer", ex.ToString(), LoggingType.Error);
					// On error the partly filled, unsorted list is returned.
					return selectNode;
				}

				//hand back list for tree view
				return selectNode;
			}
			else
			{
				return selectNode;
			}
		}


		/// <summary>
		/// Returns a hitlist for category childs
		/// </summary>
		/// <param name="theCTNP">Category, for which the product list should generated</param>
		/// <param name="theFilter">Filter</param>
		/// <returns>the child nodes for he category</returns>
		public ArrayList GetItemsForCategory(CatalogTreeNodeCategory theCTNP, ProducerCatalogFilterProduct theFilter)
		{
			//new array list as root for the client applications tree view
			ArrayList selectNode = new ArrayList();

			//if filter is set
			bool useFilter = false;
			if (theCTNP != null)
			{
				if (theFilter != null)
				{
					useFilter = true;
				}

				try
				{
					string productCatalogFile = Path.Combine(theCTNP.RootDirectory, m_FileNameProducts);
					// Direct children of the category with this id only; a category or product
					// deeper down shows up when its parent is opened.
					string xpathQuery = m_CategoryChildSearchQuery.Replace("$", theCTNP.CategoryDBID);

					//create reader to determine categories in database
					XPathDocument document = new XPathDocument(productCatalogFile);
					XPathNavigator navigator = document.CreateNavigator();

					XPathNodeIterator hits = navigator.Select(xpathQuery);

					//generate hit list electronic catalog
					while(hits.MoveNext())
					{
						CatalogTreeNode productOrCategory = null;
						if(hits.Current.LocalName.Equals(this.m_TypeNameCategory))
						{
							//test categories
							if (useFilter && theFilter.ID.Length > 0)
							{
								if (theFilter.Type == CatalogFilterEnum.Category)
								{
									if (hits.Current.GetAttribute(this.m_AttributeSynonyms, "").Contains(theFilter.ID))
									{
										productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
									}
									else
									{
										if (hits.Current.Select(this.m_ProductRefSynonymSearchQuery.Replace("$",hits.Current.GetAttribute(this.m_AttributeId, "")).Replace("§", theFilter.ID)).Count > 0)
										{
											productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
										}
									}
								}
							}
							else
							{
								productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
							}
						}
						else if(hits.Current.LocalName.Equals(this.m_TypeNameProduct))
						{
							//test products
							if (useFilter && theFilter.ID.Length > 0)
							{
								if (theFilter.Type == CatalogFilterEnum.Category)
								{
									if (hits.Current.GetAttribute(this.m_AttributeSynonyms, "").Contains(theFilter.ID))
									{
										productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
									}
									else
									{
										if (hits.Current.Select(this.m_ProductChildSynonymSearchQuery.Replace("$",hits.Current.GetAttribute(this.m_AttributeId, "")).Replace("§", theFilter.ID)).Count > 0)
										{
											productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
										}
									}
								}
							}
							else
							{
								//all products
								productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
							}
						}

						//add node to hit list
						if( productOrCategory != null )
						{
							if ( (theFilter == null) || (theFilter.Type != CatalogFilterEnum.Textphrase) || (productOrCategory.PreviewDescription.ToLower().Contains(theFilter.SearchString.ToLower())) )
							{
								selectNode.Add(productOrCategory);
							}
						}
					}

					//sort category childs
					selectNode.Sort(new CatalogTreeNodeSorter());
				}
				catch(Exception ex)
				{
                    Logging.Log(this, "GetItemsForCategory", ex.ToString(), LoggingType.Error);
					return selectNode;
				}

				//hand back list for tree view
				return selectNode;
			}
			else
			{
				return selectNode;
			}
		}

		/// <summary>
		/// Returns a hitlist for product childs
		/// </summary>
		/// <param name="theCTNP">Product, for which the product list should generated</param>
		/// <param name="theFilter">Filter</param>
		/// <returns>the child nodes for he product</returns>
		public ArrayList GetItemsForProduct(CatalogTreeNodeProduct theCTNP, ProducerCatalogFilterProduct theFilter)
		{
			//new array list as root for the client applications tree view
			ArrayList selectNode = new ArrayList();

			//if filter is set
			bool useFilter = false;
			if (theCTNP != null)
			{
				if (theFilter != null)
				{
					useFilter = true;
				}

				try
				{
					string productCatalogFile = Path.Combine(theCTNP.RootDirectory, m_FileNameProducts);
					// Direct children of the ASSEMBLY with this id.
					string xpathQuery = this.m_ProductChildSearchQuery.Replace("$", theCTNP.AssemblyDBID);

					//create reader to determine categories in database
					XPathDocument document = new XPathDocument(productCatalogFile);
					XPathNavigator navigator = document.CreateNavigator();

					XPathNodeIterator hits = navigator.Select(xpathQuery);

					//generate hit list electronic catalog
					while(hits.MoveNext())
					{
						CatalogTreeNode productOrCategory = null;
						if(hits.Current.LocalName.Equals(this.m_TypeNameCategory))
						{
							//test categories
							if (useFilter && theFilter.ID.Length > 0)
							{
								if (theFilter.Type == CatalogFilterEnum.Category)
								{
									if (hits.Current.GetAttribute(this.m_AttributeSynonyms, "").Contains(theFilter.ID))
									{
										productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
									}
									else
									{
										if (hits.Current.Select(this.m_ProductRefSynonymSearchQuery.Replace("$",hits.Current.GetAttribute(this.m_AttributeId, "")).Replace("§", theFilter.ID)).Count > 0)
										{
											productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
										}
									}
								}
							}
							else
							{
								productOrCategory = generateCategoryNode(hits, theCTNP.RootDirectory);
							}
						}
						else if(hits.Current.LocalName.Equals(this.m_TypeNameProduct))
						{
							//test products
							if (useFilter && theFilter.ID.Length > 0)
							{
								if (theFilter.Type == CatalogFilterEnum.Category)
								{
									if (hits.Current.GetAttribute(this.m_AttributeSynonyms, "").Contains(theFilter.ID))
									{
										productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
									}
									else
									{
										if (hits.Current.Select(this.m_ProductChildSynonymSearchQuery.Replace("$",hits.Current.GetAttribute(this.m_AttributeId, "")).Replace("§", theFilter.ID)).Count > 0)
										{
											productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
										}
									}
								}
							}
							else
							{
								//all products
								productOrCategory = generateProductNode(hits, theCTNP.RootDirectory);
							}
						}

						//add node to hit list
						if( productOrCategory != null )
						{
							selectNode.Add(productOrCategory);
						}
					}

					//sort category childs
					selectNode.Sort(new CatalogTreeNodeSorter());
				}
				catch(Exception ex)
				{
                    Logging.Log(this, "GetItemsForProduct", ex.ToString(), LoggingType.Error);
					return selectNode;
				}
				//hand back list for tree view
				return selectNode;
			}
			else
			{
				return selectNode;
			}
		}

		/// <summary>
        /// Returns a  hitlist for producer search.
		/// </summary>
        /// <param name="theFilter">filter for the company name to search</param>
		/// <returns>the ArrayList with the hitlist</returns>
        public ArrayList GetHitlistforProducerSearch(ProducerCatalogFilterProduct theFilter)
		{
            // Compares case-sensitively, unlike the other name searches; a null filter throws
            // here.
            ArrayList tempResult = GetProducerAscending();
            ArrayList result = new ArrayList();

			foreach (CatalogTreeNodeProducerInfo ctnpCompany in tempResult)
		    {
		        if (ctnpCompany.PreviewDescription.Contains(theFilter.SearchString))
		            result.Add(ctnpCompany);
		    }
		    return result;
        }

        /// <summary>
        /// save the producer data to the producer directory
        /// </summary>
        /// <param name="producer">producer to save</param>
        public void SaveProducerData(CatalogTreeNodeProducer producer)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlRootElement = xmlDoc.CreateElement("ProducerData");
            xmlDoc.AppendChild(xmlRootElement);

            XmlElement xmlProducerData = xmlDoc.CreateElement("AddressData");
            
            // The declaration goes before the root element so it becomes the first node of the
            // file.
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
            xmlDoc.InsertBefore(xmldecl, xmlRootElement);

            xmlProducerData.SetAttribute("Name", producer.Name);                            //name
            xmlProducerData.SetAttribute("Address1", producer.Address1);                    //Address 1
            xmlProducerData.SetAttribute("Address2", producer.Address2);                    //Address 2
            // Writes Address2 again; setting the same attribute twice just keeps the value.
            xmlProducerData.SetAttribute("Address2", producer.Address2);                    //Address 2
            xmlProducerData.SetAttribute("PostalCode", producer.PostalCode);                //Postal code
            xmlProducerData.SetAttribute("Town", producer.Town);                            //Town
            xmlProducerData.SetAttribute("Country", producer.Country);                      //Country
            xmlProducerData.SetAttribute("Url", producer.Url);                              //Internet URL
            xmlProducerData.SetAttribute("Phone", producer.Phone);                          //Phone
            xmlProducerData.SetAttribute("MailAddress", producer.MailAddress);              //Email
            xmlProducerData.SetAttribute("Fax", producer.Fax);                              //Fax

            xmlRootElement.AppendChild(xmlProducerData);

            MemoryStream mStr = new MemoryStream();
            // The small icon is written as a Picture attribute on a SmallIcon element, the logo as
            // the text of a value child; GetProducerData reads them back in this order.
            if (producer.SmallIcon != null)
            {
                producer.SmallIcon.Save(mStr, System.Drawing.Imaging.ImageFormat.Png);
                string data = System.Convert.ToBase64String(mStr.ToArray());
                xmlProducerData = xmlDoc.CreateElement("SmallIcon");
                xmlProducerData.SetAttribute("Picture", data);
                xmlRootElement.AppendChild(xmlProducerData);
                // The stream is only closed when an icon was written; otherwise it is left open.
                mStr.Close();
            }

            if (producer.Logo != null)
            {
                mStr = new MemoryStream();
                producer.Logo.Save(mStr, System.Drawing.Imaging.ImageFormat.Png);
                string data = System.Convert.ToBase64String(mStr.ToArray());
                xmlProducerData = xmlDoc.CreateElement("Logo");
                XmlNode childNode = xmlDoc.CreateElement("value");
                childNode.InnerText = data;
                xmlProducerData.AppendChild(childNode);
                xmlProducerData.SetAttribute("PictureName", "Logo");
                // Stores the runtime type name of the image object, e.g. "System.Drawing.Bitmap".
                xmlProducerData.SetAttribute("type", producer.Logo.GetType().ToString());
                xmlRootElement.AppendChild(xmlProducerData);
                mStr.Close();
            }

            // The file is named after the producer folder, e.g. folder "Acme" gives
            // "Acme\Acme.xml".
            string xmlFileName = Path.GetFileName(producer.RootDirectory) + ".xml";
            xmlDoc.Save(Path.Combine(producer.RootDirectory, xmlFileName));
        }

        /// <summary>
        /// get the producer data for the given directory
        /// </summary>
        /// <param name="directory">directory for producer</param>
        public static CatalogTreeNodeProducer GetProducerData(string directory)
        {
            CatalogTreeNodeProducer nordenorCompany = new CatalogTreeNodeProducer();
            nordenorCompany.PreviewDescription = ResourceHelper.GetString("strInformation");
            nordenorCompany.RootDirectory = directory;
            string file = Path.Combine(directory, Path.GetFileName(directory) + ".xml");
            if (File.Exists(file))
            {
                //open xml document
                XPathDocument document = new XPathDocument(Path.Combine(directory, file));
                XPathNavigator navigator = document.CreateNavigator();

                //get address data root node
                navigator.MoveToFirstChild();   //root node
                navigator.MoveToFirstChild();   //address root node

                //set data
                nordenorCompany.Name = navigator.GetAttribute("Name", "");                           //name
                nordenorCompany.Address1 = navigator.GetAttribute("Address1", "");                   //Address 1
                nordenorCompany.Address2 = navigator.GetAttribute("Address2", "");                   //Address 2
                nordenorCompany.PostalCode = navigator.GetAttribute("PostalCode", "");               //Postal code
                nordenorCompany.Town = navigator.GetAttribute("Town", "");                           //Town
                nordenorCompany.Country = navigator.GetAttribute("Country", "");                     //Country
                nordenorCompany.Url = navigator.GetAttribute("Url", "");                             //Internet URL
                nordenorCompany.Phone = navigator.GetAttribute("Phone", "");                         //Phone
                nordenorCompany.MailAddress = navigator.GetAttribute("MailAddress", "");            //Email
                nordenorCompany.Fax = navigator.GetAttribute("Fax", "");                             //Fax

                //get images
                MemoryStream mStr = null;
                // The small-icon element goes into LargeIcon.
                navigator.MoveToNext();
                string picString = navigator.GetAttribute("Picture", "");
                try
                {
                    mStr = new MemoryStream(Convert.FromBase64String(picString));
                    // An empty or missing Picture attribute gives a zero-length stream and no
                    // image is set.
                    if (mStr.Length > 0)
                        nordenorCompany.LargeIcon = Image.FromStream(mStr);
                }
                catch (Exception ex)
                {
                    Brivelin.CyUtil.Logging.Log("ProducerCatalogHandler", "GetProducerData", ex, LoggingType.Error);
                }
                finally
                {
                    if (mStr != null && nordenorCompany.LargeIcon == null)
                        mStr.Close();
                }


                //logo
                navigator.MoveToNext();
                navigator.MoveToFirstChild();
                string logoString = navigator.Value;
                // The icon's stream may still be open for LargeIcon; it must not be closed below.
                mStr = null;
                try
                {
                    mStr = new MemoryStream(Convert.FromBase64String(logoString));
                    if (mStr.Length > 0)
                        nordenorCompany.Logo = Image.FromStream(mStr);
                }
                catch (Exception ex)
                {
                    Brivelin.CyUtil.Logging.Log("ProducerCatalogHandler", "GetProducerData", ex, LoggingType.Error);
                }
                finally
                {
                    if (mStr != null && nordenorCompany.Logo == null)
                        mStr.Close();
                }
            }
            return nordenorCompany;
        }

		/// <summary>
		/// get product information from the image description file of a catalog
		/// </summary>
		/// <param name="directory">directory of catalog containing the product info files</param>
        public static ProductDetails GetImageData(string directory)
        {
            ProductDetails ctnpi = new ProductDetails();
            string fileName = Path.Combine(directory, "Images.xml");
            if (File.Exists(fileName))
            {
                string language = System.Windows.Forms.Application.CurrentCulture.Name;
                //open xml document
                XPathDocument document = new XPathDocument(Path.Combine(directory, fileName));
                XPathNavigator navigator = document.CreateNavigator();
                // Looks up the element named after the current UI culture, e.g. "de-DE", and falls
                // back to en-GB.
                XPathNodeIterator iterator = navigator.Select("ProductData/" + language);
                if (iterator.Count == 0)
                    iterator = navigator.Select("ProductData/en-GB");
                // If neither element exists, Current is the root and all fields become empty
                // strings.
                iterator.MoveNext();

                ctnpi.Company = iterator.Current.GetAttribute("CompanyName", "");
                ctnpi.CompanyLink = iterator.Current.GetAttribute("Url", "");
                ctnpi.ProductLink = iterator.Current.GetAttribute("ProductUrl", "");
                ctnpi.Product = iterator.Current.GetAttribute("ProductName", "");
            }
            return ctnpi;
        }
        #endregion

        #region private methods

        /// <summary>
		/// generate a category node
		/// </summary>
		/// <param name="currentRecordSet">xml for the category</param>
		/// <param name="rootDirectory">directory where the xml record set is stored</param>
		/// <returns>the new category node</returns>
        private CatalogTreeNodeCategory generateCategoryNode(XPathNodeIterator currentRecordSet, string rootDirectory)
		{
			if (currentRecordSet != null)
			{
				CatalogTreeNodeCategory newCategory = new CatalogTreeNodeCategory();
				newCategory.NodeType = CatalogTreeNodeType.Category;
				// A missing name or id attribute yields an empty string rather than null.
				newCategory.PreviewDescription = currentRecordSet.Current.GetAttribute(this.m_AttributeName, "");
				newCategory.RootDirectory = rootDirectory;

				//get xml record for current category
				newCategory.CategoryDBID = currentRecordSet.Current.GetAttribute(this.m_AttributeId, "");

                newCategory.CategoryType = CatalogTreeNodeCategoryType.Chapter;

				return newCategory;
			}
			return null;
		}

		/// <summary>
		/// Generate product node for catalog
		/// </summary>
		/// <param name="currentRecordSet">the record set</param>
		/// <param name="rootDirectory">Directory of the database</param>
		/// <returns>the new product node</returns>
        private CatalogTreeNodeProduct generateProductNode(XPathNodeIterator currentRecordSet, string rootDirectory)
		{
			if (currentRecordSet != null)
			{
				CatalogTreeNodeProduct newProduct = new CatalogTreeNodeProduct();
				newProduct.NodeType = CatalogTreeNodeType.Product;
				newProduct.PreviewDescription = currentRecordSet.Current.GetAttribute(this.m_AttributeName, "");
				newProduct.RootDirectory = rootDirectory;

				//get xml record set for current product
				newProduct.AssemblyDBID = currentRecordSet.Current.GetAttribute(this.m_AttributeId, "");
				
				//get drawing file path
				newProduct.AssemblyDrawingPath = Path.Combine(rootDirectory, currentRecordSet.Current.GetAttribute(this.m_AttributeProductReference, "").Replace("/" , "\\"));

				XPathNavigator tempNavigator = currentRecordSet.Current.Clone();
                // Each pass handles one PRODUCT_INFO child of the product and, if present, its
                // MEDIA child.
                bool hasProductInfo = tempNavigator.MoveToChild("PRODUCT_INFO", "");
                while (hasProductInfo)
                {
					if (tempNavigator.MoveToChild("MEDIA", ""))
					{
						string absoluteMediaPath = Path.Combine(rootDirectory, tempNavigator.GetAttribute("src", ""));
						// Path.Combine leaves the separators inside src as written; only the
						// "media/" prefix is turned into a backslash here, deeper forward slashes
						// stay.
						absoluteMediaPath = absoluteMediaPath.Replace("media/","media\\");

						//set binary files in product
						if ( (File.Exists(absoluteMediaPath)) && (Path.GetExtension(absoluteMediaPath).EndsWith("pdf")) )
						{
							FileInfo fInfo = new FileInfo(absoluteMediaPath);
							Stream memStr = fInfo.OpenRead();
							BinaryReader binReader = new BinaryReader(memStr);
							newProduct.PdfData = new byte[memStr.Length];
							// The whole file is read into memory; the cast to int limits this to
							// files below 2 GB, and a single Read call is taken as filling the
							// buffer.
							binReader.Read(newProduct.PdfData, 0, (int) memStr.Length);
							memStr.Close();
						}
						tempNavigator.MoveToParent();
					}

					// Moves the clone on to the next PRODUCT_INFO sibling.
					hasProductInfo = tempNavigator.MoveToNext("PRODUCT_INFO", "");
                }

                //Add Producer Data
                CatalogTreeNodeProducer producer = GetProducerData(rootDirectory);
                // GetProducerData always returns an object, so this branch always runs; fields
                // stay empty strings or null when the producer file is missing.
                if (producer != null)
                {
                    newProduct.Company = producer.Name;
                    newProduct.CompanyLink = producer.Url;
                    newProduct.CompanyLinkText = producer.Url;
                }

				return newProduct;
			}
			
			return null;
		}
		#endregion

		#region preferred companies

        /// <summary>
        /// Save a list of preferred companies
        /// </summary>
        /// <param name="al">List of companies represented by TreeNodeProducerInfo</param>
        internal static void SavePreferredCompanies(ArrayList al)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("PreferredProducer");
            doc.AppendChild(root);
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
            doc.InsertBefore(xmldecl, root);

            for (int counter = 0; counter < al.Count; counter++)
            {
                // Items that are not CatalogTreeNodeProducerInfo are skipped; the folder name
                // becomes the stored key.
                CatalogTreeNodeProducerInfo nordenorCompanyInfo = al[counter] as CatalogTreeNodeProducerInfo;
                if (nordenorCompanyInfo != null)
                {
                    string preferedCompaniyDirectoryName = Path.GetFileName(nordenorCompanyInfo.RootDirectory);

                    XmlElement xmlElement = doc.CreateElement("Company");
                    xmlElement.SetAttribute("Name", preferedCompaniyDirectoryName);
                    root.AppendChild(xmlElement);
                }
            }
            string preferenceDoc = Path.Combine(Brivelin.CyUtil.GlobalConfig.DatabasePath, "PreferredCompanies.xml");
            // Overwrites any existing preferred list; an empty list writes a file with no entries,
            // which then hides every producer when filtering by preferred.
            doc.Save(preferenceDoc);
        }

        /// <summary>
        /// Get list of Preferred companies
        /// </summary>
        public ArrayList GetPreferredCompanies()
        {
			string preferedCompaniesFile = Path.Combine(Brivelin.CyUtil.GlobalConfig.DatabasePath, "PreferredCompanies.xml");

			ArrayList list = new ArrayList();
            if (!File.Exists(preferedCompaniesFile))
                return new ArrayList();

			XPathDocument doc = new XPathDocument(preferedCompaniesFile);
            XPathNavigator navi = doc.CreateNavigator();
            navi.MoveToChild("PreferredProducer", "");
            navi.MoveToFirstChild();
            // Entries without a Name attribute are skipped; duplicates are kept.
            if (navi.GetAttribute("Name", "") != string.Empty)
                list.Add(navi.GetAttribute("Name", ""));
            while (navi.MoveToNext())
            {
                if (navi.GetAttribute("Name", "") != string.Empty)
                    list.Add(navi.GetAttribute("Name", ""));
            }
            return list;
        }
        #endregion

		/// <summary>
		/// Get list of producers filtered by a filter
		/// </summary>
		/// <param name="filter">Filter for the request</param>
		/// <returns>List of companies filtered</returns>
        public ArrayList GetProducerFiltered(ProducerCatalogFilterProducer filter)
        {
            ArrayList preResults = this.GetProducerAscending();

            ArrayList results = new ArrayList();
            foreach (CatalogTreeNodeProducerInfo ctnp in preResults)
            {
                bool addProducer = true;
                //load producer info
                string producerProducerFile = Path.Combine(ctnp.RootDirectory, Path.ChangeExtension(Path.GetFileName(ctnp.RootDirectory), ".xml"));
                CatalogTreeNodeProducer nordenorCompany = new CatalogTreeNodeProducer();
                nordenorCompany.PreviewDescription = ResourceHelper.GetString("strInformation");
                nordenorCompany.RootDirectory = ctnp.RootDirectory;
                // Producers without their own data file are never returned by this filter.
                if (File.Exists(producerProducerFile))
                {
                    XPathDocument document = new XPathDocument(producerProducerFile);
                    XPathNavigator navigator = document.CreateNavigator();
                    navigator.MoveToFirstChild();   //root node
                    navigator.MoveToFirstChild();   //address root node

                    // Only the producer name is lower-cased; the search string is compared as
                    // given, so it must already be lower case to match.
                    if (ctnp.PreviewDescription.ToLower().Contains(filter.SearchString))
                    {
                        nordenorCompany.PostalCode = navigator.GetAttribute("PostalCode", "");               //Postal code

                        // Compares character by character as a string, e.g. lower "40000" against
                        // "39999": '4' > '3' drops the producer. The first differing character
                        // decides, and equal prefixes pass.
                        if (filter.Type == ProducerCatalogFilterEnum.LowerPostalCode || filter.Type == ProducerCatalogFilterEnum.PostalCodeRange)
                        {
                            //to lower postal codes
                            for (int i = 0; i < nordenorCompany.PostalCode.Length; i++)
                            {
                                // Only positions present in both codes are compared, so a shorter
                                // bound leaves the rest open: "4" passes "40000" through "49999".
                                if (filter.LowerPostalCode.Length > i)
                                {
                                    if (filter.LowerPostalCode[i] < nordenorCompany.PostalCode[i])
                                    {
                                        break;
                                    }
                                    else if (filter.LowerPostalCode[i] > nordenorCompany.PostalCode[i])
                                    {
                                        addProducer = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (filter.Type == ProducerCatalogFilterEnum.UpperPostalCode || filter.Type == ProducerCatalogFilterEnum.PostalCodeRange)
                        {
                            //to upper postal codes
                            for (int i = 0; i < nordenorCompany.PostalCode.Length; i++)
                            {
                                // A null UpperPostalCode switches the upper bound off; the lower
                                // bound has no such guard and throws on null.
                                if (filter.UpperPostalCode != null && filter.UpperPostalCode.Length > i)
                                {
                                    if (filter.UpperPostalCode[i] > nordenorCompany.PostalCode[i])
                                    {
                                        break;
                                    }
                                    else if (filter.UpperPostalCode[i] < nordenorCompany.PostalCode[i])
                                    {
                                        addProducer = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (addProducer)
                            results.Add(ctnp);
                    }
                }
            }
            return results;
        }
	}
}
