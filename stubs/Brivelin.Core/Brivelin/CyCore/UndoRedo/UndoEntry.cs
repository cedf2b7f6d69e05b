// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.UndoRedo
{
    /// <summary>One undoable model change: its steps in the order they were made.</summary>
    public class UndoEntry
    {
        public UndoEntry(UndoManager.UndoType type, string text)
        {
            Type = type;
            Text = text;
        }

        public UndoManager.UndoType Type { get; }
        public string Text { get; set; }
        public List<UndoStep> Steps { get; } = new List<UndoStep>();

        public UndoManager.UndoType TheType
        {
            get { return Type; }
        }

        /// <summary>The elements of the steps.</summary>
        public IEnumerable<IBaseObject> ObjStack
        {
            get { return Steps.ConvertAll(s => s.Element); }
        }

        /// <summary>The other states of the steps' elements, in the order of <see cref="ObjStack"/>.</summary>
        public IEnumerable<IBaseObject> ClonedObjStack
        {
            get { return Steps.ConvertAll(s => s.Other); }
        }

        internal void AddChanged(IBaseObject element)
        {
            foreach (UndoStep step in Steps)
            {
                if (step.Kind == UndoStep.StepKind.Changed && step.Element == element)
                {
                    return;
                }
            }
            Steps.Add(UndoStep.Changed(element));
        }
    }
}
