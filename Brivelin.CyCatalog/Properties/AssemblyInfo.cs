using System.Runtime.CompilerServices;

// The tests reach the catalogue handlers, which are internal to this assembly.
[assembly: InternalsVisibleTo("Brivelin.CyCatalog.Tests")]
