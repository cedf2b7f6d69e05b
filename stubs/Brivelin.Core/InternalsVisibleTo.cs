// Stand-in for the program's missing core framework: lets the core's tests reach the internal
// constructors and members of the framework parts (017, 021) as the core itself does.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Brivelin.Core.Tests")]
