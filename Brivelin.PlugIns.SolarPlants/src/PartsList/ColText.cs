namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// The columns of the article lists (Strings.filArticles, Strings.filModuleArticles): up to
    /// four catalogue paths, the article's name, number (column 5, by which the mounting list is
    /// searched), description, unit amount and unit, and its size.
    /// </summary>
    internal enum PlantBaseArticleColText
    {
        Path1,
        Path2,
        Path3,
        Path4,
        ArticleName,
        ArticleNumber,
        Description,
        UnitAmount,
        UnitText,
        Depth,
        Length,
        Height
    }

    /// <summary>
    /// The further columns of the module list: the module's nominal power and the mid and end
    /// clamps that fit it ('|' between clamps).
    /// </summary>
    internal enum ModuleArticleColText
    {
        NominalPower = PlantBaseArticleColText.Height + 1,
        MidClampsText,
        EndClampsText
    }
}
