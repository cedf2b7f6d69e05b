using System.Runtime.CompilerServices;

// The tests read the plug-in's message key and the alignment names, which are internal.
[assembly: InternalsVisibleTo("Brivelin.PlugIns.StartWizard.Tests")]
