namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// EditorState takes the orientation from the current editor state, not a fixed choice.
    /// </summary>
    public enum EOrientationMethod
    {
        EditorState,
        Portrait,
        Landscape,
        /// <summary>
        /// Orientation from the editor state; the printable area stays in the printer's output
        /// frame and is not turned with it.
        /// </summary>
        RotatedPrinterOutput,
        /// <summary>
        /// Portrait: the label runs down, its text centred across it.
        /// </summary>
        CenteredRightInTextOrientation,
        /// <summary>
        /// Portrait: the label runs along the feed of the tape.
        /// </summary>
        FitSignFeed,
    }
}
