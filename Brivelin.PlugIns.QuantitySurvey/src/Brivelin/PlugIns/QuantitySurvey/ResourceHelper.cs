/*
 * Loads strings, bitmaps and guids from three resource sets embedded in this assembly. The static
 * constructor creates one ResourceManager per set before the first use of any method, and each
 * method then looks up a name in its own set. A name that is missing from the string set gives
 * null, while the bitmap and guid methods throw when their lookup fails.
 */
using System;
using System.Resources;
using System.Drawing;

namespace Brivelin.PlugIns.QuantitySurvey
  {
  /// <summary>
  /// Provides an easy way to retreive objects from the resource file.
  /// </summary>
  public sealed class ResourceHelper
    {
    #region Private Data Members

    private static readonly ResourceManager mStringResourceManager;
    private static readonly ResourceManager mImageResourceManager;
    private static readonly ResourceManager mGuidResourceManager;
    #endregion

    #region Constructors
    /// <summary>
    /// Each manager is bound to this assembly and a fixed base name, so resources in other
    /// assemblies are never searched.
    /// </summary>
    static ResourceHelper()
      {
      mStringResourceManager = new ResourceManager("Brivelin.PlugIns.QuantitySurvey.Resources.Strings", typeof(ResourceHelper).Assembly);
      mImageResourceManager  = new ResourceManager("Brivelin.PlugIns.QuantitySurvey.Resources.Images", typeof(ResourceHelper).Assembly);
      mGuidResourceManager   = new ResourceManager("Brivelin.PlugIns.QuantitySurvey.Resources.Guids", typeof(ResourceHelper).Assembly);
      }
    #endregion
    
    #region Public Methods

    //***********************************************************************************************************************************
    //* Loads the bitmap from the resource file.
    //***********************************************************************************************************************************
    public static Bitmap LoadBitmap(string name)
      {
      // Wraps the resource image in a new Bitmap; when the name is missing, GetObject returns null
      // and the constructor fails.
      return new Bitmap((Image)mImageResourceManager.GetObject(name));
      }

    //***********************************************************************************************************************************
    //* Loads the string from the resource file.
    //***********************************************************************************************************************************
    public static string GetString(string name)
      {
      return mStringResourceManager.GetString(name);
      }

    //***********************************************************************************************************************************
    //* Loads the guid from the resource file.
    //***********************************************************************************************************************************
    public static Guid GetGuid(string guidName)
      {
      // A missing name passes null to the Guid constructor, which throws, and a string in a wrong
      // format raises FormatException.
      return new Guid(mGuidResourceManager.GetString(guidName));
      }

    #endregion
    }
  }
