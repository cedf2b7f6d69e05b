namespace Brivelin.PlugIns.AcpLoader
{
  /// <summary>
  /// Item that may be missing and can be replaced by the user.
  /// </summary>
  public interface IReplaceableItem
  {
    string Text
    {
      get;
    }

    bool IsMissing
    {
      get;
    }

    /// <summary>
    /// Returns true only when the user chose a replacement; the item then reflects the new choice.
    /// </summary>
    bool ReplaceItem(object parent, int index);
  }
}
