// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public enum BaseObjectEventDescription
	{
		NULL,
		CHANGE,
		Applied,
		Modified,
		Removed,
		GeometricModified,
		GeometricHoleModified,
		ContentModified,
		AttributeModified,
		ReferenceInserted,
		ReferenceRemoved,
		ClipZoneChanged,
		SubJointChanged,
		DetailsChanged,
		Moved,
		MovedHandleOnly,
		eDialog,
		eUpdate,
		eChangedObject
	}
}
