/*
 * Kinds of state an undo memento can record for UnDoService and its strategies.
 */
namespace DYMO.Rhino.Services.UndoService
{
    public enum EMementoType
    {
        Layout,
        Data,
        Mapping,
        State,
        Cassette
    }
}
