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
    }
}
