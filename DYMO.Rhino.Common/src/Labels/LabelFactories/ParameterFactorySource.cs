/*
 * Gives a label factory an editor state and cassette that are fixed at construction, instead of
 * looking them up from services. Neither value is checked for null, and neither can be changed
 * afterwards.
 */
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Labels.LabelFactories
{
    public class ParameterFactorySource<T> : ILabelFactorySource<T> where T : EditorState
    {
        public ParameterFactorySource(T editorState, IConsumable cassette)
        {
            EditorState = editorState;
            CurrentDZSKU = cassette;
        }

        public T EditorState
        {
            get;
            private set;
        }

        public IConsumable CurrentDZSKU
        {
            get;
            private set;
        }
    }
}
