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
