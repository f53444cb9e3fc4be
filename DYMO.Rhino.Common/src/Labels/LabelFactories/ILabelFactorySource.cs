using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Labels.LabelFactories
{
    /// <summary>
    /// Where a label factory takes its editor state and cassette from.
    /// </summary>
    public interface ILabelFactorySource<T> where T : EditorState
    {
        T EditorState { get; }

        IConsumable CurrentDZSKU { get; }
    }
}
