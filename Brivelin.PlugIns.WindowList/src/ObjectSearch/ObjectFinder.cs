/*
 * Collects document objects whose runtime type is in a given type list, from a scope chosen by
 * ItemListSearchOptions. The building scopes first gather the foils of the relevant stories into a
 * list and then scan every object on those foils. The terrain and selection scopes test objects
 * directly. The result list is created anew on each GetObjectList call.
 */
using System;
using System.Collections;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PlugIns.WindowList.Export;

namespace ObjectSearch
{
    class ObjectFinder
    {
        private Document document;
        private TypeList includedObjects = new TypeList();
        private BaseObjectCollList objectCollList = new BaseObjectCollList();

        public ObjectFinder(TypeList includedObjects, Document doc)
        {
            this.document = doc;
            this.includedObjects = includedObjects;

        }

        /// <summary>
        /// Matching is exact: an object whose type only derives from a listed type is not included.
        /// The casts throw if a selected or foil object is not a BaseObject, or if a story foil
        /// entry is not a BFoil.
        /// </summary>
        public BaseObjectCollList GetObjectList(ItemListSearchOptions searchOptions)
        {
            objectCollList = new BaseObjectCollList();
            ArrayList foilList = new ArrayList();
            BEnvironment model = AECManager.GetEnvironment(document);
            switch (searchOptions)
            {
                // Buildings covers every story of every building. CurrentBuilding and CurrentStory
                // narrow this to the model's current building or current story.
                case ItemListSearchOptions.Buildings:
                    foreach (BBuilding building in model.Buildings)
                    {
                        foreach (BStory story in building.Stories)
                        {
                            foreach (IBaseObject io in story.Foils.BaseObjectList)
                            {
                                BFoil foil = (BFoil) io;
                                foilList.Add(foil);
                            }
                        }
                    }
                    break;
                case ItemListSearchOptions.CurrentBuilding:
                    foreach (BStory story in model.CurrentBuilding.Stories)
                    {
                        foreach (IBaseObject io in story.Foils.BaseObjectList)
                        {
                            BFoil foil = (BFoil)io;
                            foilList.Add(foil);
                        }
                    }
                    break;
                case ItemListSearchOptions.CurrentStory:
                    foreach (IBaseObject io in model.CurrentBuilding.CurrentStory.Foils.BaseObjectList)
                    {
                        BFoil foil = (BFoil)io;
                        foilList.Add(foil);
                    }
                    break;
                // Selected objects are filtered and returned at once, without going through the
                // foil scan below.
                case ItemListSearchOptions.SelectedObjects:
                    foreach (IBaseObject io in document.SelectedObjects)
                    {
                        BaseObject element = (BaseObject)io;
                        foreach (Type type in includedObjects)
                        {
                            if (type == element.GetType())
                            {
                                objectCollList.Add(element);
                            }
                        }
                    }
                    return objectCollList;
                case ItemListSearchOptions.Terrain:
                // All gathers terrain matches first and then jumps into the Buildings case, so
                // terrain objects come before building objects in the result. Terrain alone
                // returns right after the terrain foil.
                case ItemListSearchOptions.All:
                    foreach (IBaseObject io in model.Terrain.Foil.BaseObjectList)
                    {
                        BaseObject element = (BaseObject)io;
                        foreach (Type type in includedObjects)
                        {
                            if (type == element.GetType())
                            {
                                objectCollList.Add(element);
                            }
                        }
                    }
                    if (searchOptions == ItemListSearchOptions.Terrain)
                    {
                        return objectCollList;
                    }
                    goto case ItemListSearchOptions.Buildings;
            }

            // Only the building scopes reach this point with foils. An option that has no case,
            // such as User, arrives with an empty foilList and returns an empty list.
            foreach (object foilObj in foilList)
            {
                foreach (IBaseObject io in ((BFoil)foilObj).BaseObjectList)
                {
                    BaseObject element = (BaseObject)io;
                    foreach (Type type in includedObjects)
                    {
                        if (type == element.GetType())
                        {
                            objectCollList.Add(element);
                            // The break stops at the first matching type, so an element is added
                            // once even if a type appears twice in the list.
                            break;
                        }
                    }
                }
            }
            return objectCollList;
        }
    }
}
