/*
 * Two flag sets for 3D selection cursors. Each member is a single bit, so values combine with
 * bitwise OR, as in crosswire | edgeAndPlumbEdge. Both enums declare surfaceUnderCursor but with
 * different bits (0x100 and 0x001), so a value from one enum must not be used as the other.
 */
using System;

namespace DortaRo.Elements.BarTools
{
    [Flags]
    public enum Cursor3dSelectBarFlags
    {
        boxed = 0x00000001,
        boxArrow = 0x00000002,
        boxPlane = 0x00000004,
        line = 0x00000008,
        plane = 0x00000010,
        cross = 0x00000020,
        systemAxis = 0x00000040,
        systemNodes = 0x00000080,
        surfaceUnderCursor = 0x00000100
    }
}

namespace DortaRo.Common.Tools
{
    [Flags]
    public enum Cursor3dUniversalFlags
    {
        surfaceUnderCursor = 0x00000001,
        barEle = 0x00000002,
        crosswire = 0x00000004,
        polygon = 0x00000008,
        rect = 0x00000010,
        barEleWireframe = 0x00000020,
        barEleArrowOnEnd = 0x00000040,
        edgeUnderCursor = 0x00000080,
        edgeAndParaEdge = 0x00000100,
        edgeAndPlumbEdge = 0x00000200,
        barEleTwoPoints = 0x00000400,
        noRubberBand = 0x00000800,
        roofUnderCursor = 0x00001000,
        crossWireBox = 0x00002000,
    }
}
