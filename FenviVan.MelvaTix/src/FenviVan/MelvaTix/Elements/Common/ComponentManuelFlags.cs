/*
 * Bit flags for component states; each value is a distinct power of two, so several can combine in
 * one value and each is tested on its own bit.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Common
{
	[Flags]
	public enum ComponentManuelFlags
	{
		geometrical = 1,
		roofAutoPlaced = 64,
		NoCalcChildren = 4,
		CalcChildsOfArea = 8,
		IsManual = 16,
		material = 32,
		copied = 2,
		transformed = 128,
		rotated = 256,
		removed_CNC = 512,
		NODE_CALCULATION = 1024,
		POINTS = 2048,
		Line = 4096,
		AxisView = 8192,
		Position = 16384,
	}
}
