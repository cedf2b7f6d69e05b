using System.Runtime.CompilerServices;

// The section tables are internal; their tests sit in their own assembly.
[assembly: InternalsVisibleTo("FenviVan.MelvaTix.Tests")]
