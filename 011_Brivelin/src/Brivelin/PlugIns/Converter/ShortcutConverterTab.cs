using System;

namespace Brivelin.PlugIns.Converter {
/// <summary>
/// Keep is zero, so an unset value keeps existing files.
/// </summary>
internal enum FileHandling {
	Keep,
	Replace,
	Ask
}

/// <summary>
/// Desktop is zero, so an unset value selects Desktop.
/// </summary>
public enum RootNodes {
	Desktop,
	ObjectCatalog,
	UserObjects,
	Root
}
}
