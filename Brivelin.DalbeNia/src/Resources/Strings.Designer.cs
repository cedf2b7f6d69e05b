using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Brivelin.DalbeNia.Resources
{
  /// <summary>
  /// A strongly-typed resource class, for looking up localized strings.
  /// </summary>
  [DebuggerNonUserCode]
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  public class Strings
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Strings() {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager {
      get {
        if (resourceMan == null)
          resourceMan = new ResourceManager("Brivelin.DalbeNia.Resources.Strings", typeof(Strings).Assembly);
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo Culture {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    public static string strApartments {
      get { return ResourceManager.GetString("strApartments", resourceCulture); }
    }

    public static string strBuilding {
      get { return ResourceManager.GetString("strBuilding", resourceCulture); }
    }

    public static string strDifferentStories {
      get { return ResourceManager.GetString("strDifferentStories", resourceCulture); }
    }

    public static string strFoils {
      get { return ResourceManager.GetString("strFoils", resourceCulture); }
    }

    public static string strMoveObjectToFoil {
      get { return ResourceManager.GetString("strMoveObjectToFoil", resourceCulture); }
    }

    public static string strMoveTo {
      get { return ResourceManager.GetString("strMoveTo", resourceCulture); }
    }

    public static string strNewApartmentView {
      get { return ResourceManager.GetString("strNewApartmentView", resourceCulture); }
    }

    public static string strNewStoryAbove {
      get { return ResourceManager.GetString("strNewStoryAbove", resourceCulture); }
    }

    public static string strNewStoryBelow {
      get { return ResourceManager.GetString("strNewStoryBelow", resourceCulture); }
    }

    public static string strNewViewCategory {
      get { return ResourceManager.GetString("strNewViewCategory", resourceCulture); }
    }

    public static string strNoFoilChosen {
      get { return ResourceManager.GetString("strNoFoilChosen", resourceCulture); }
    }

    public static string strRemoveViewFromCategory {
      get { return ResourceManager.GetString("strRemoveViewFromCategory", resourceCulture); }
    }

    public static string strStory {
      get { return ResourceManager.GetString("strStory", resourceCulture); }
    }

    public static string strViewCategorieNameExists {
      get { return ResourceManager.GetString("strViewCategorieNameExists", resourceCulture); }
    }

    public static string strViewCategories {
      get { return ResourceManager.GetString("strViewCategories", resourceCulture); }
    }

    public static string strViews {
      get { return ResourceManager.GetString("strViews", resourceCulture); }
    }
  }
}
