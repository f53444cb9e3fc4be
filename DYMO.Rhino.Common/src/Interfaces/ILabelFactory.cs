using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// Builds the labels of one label type from an editor state and a cassette, and brings existing
    /// labels in line with them.
    /// </summary>
    public interface ILabelFactory
    {
        /// <summary>
        /// The area of the label that is printed, in DIPs.
        /// </summary>
        Rect PrintableArea { get; }

        Label Create();

        void Update(Label label);

        /// <summary>
        /// Makes the factory build from the given state and cassette instead of the current ones.
        /// </summary>
        void SetLabelFactory(EditorState editorState, IConsumable sku);
    }
}
