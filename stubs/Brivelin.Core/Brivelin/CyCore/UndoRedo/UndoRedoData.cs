// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.UndoRedo
{
    /// <summary>The data of an undo or redo step handed to the active tool.</summary>
    public class UndoRedoData : EventArgs
    {

    public virtual UndoEntry UndoRedoEntry { get; set; }
    }
}
