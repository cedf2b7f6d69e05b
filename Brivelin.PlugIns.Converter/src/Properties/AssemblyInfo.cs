using System.Runtime.CompilerServices;

// The tests drive the image export and the scene tree's document, which are internal.
[assembly: InternalsVisibleTo("Brivelin.PlugIns.Converter.Tests")]
