namespace Brivelin.DalbeNia.DocTypes
{
    /// <summary>
    /// Marks the namespace of the document tree's document types, which the program imports without naming one of them.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
