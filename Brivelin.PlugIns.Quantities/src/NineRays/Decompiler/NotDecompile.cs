/*
 * Declares an empty attribute type with no members, visible only inside this assembly.
 */
namespace NineRays.Decompiler
{
    internal class NotDecompile : System.Attribute
    {
    }
}
