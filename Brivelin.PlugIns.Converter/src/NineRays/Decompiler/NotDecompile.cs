/*
 * An empty attribute type: it has no members, so it carries no data.
 */
using System;
namespace NineRays.Decompiler {
internal class NotDecompile : Attribute {
}
}
