// Stand-in for the maker's DYMO.DLS.Runtime label engine: callers only use this type to find the engine's assembly.
namespace DYMO.DLS.Runtime
{
    /// <summary>
    /// Callers look the engine assembly up through this type (typeof); none of its work is used.
    /// </summary>
    public static class AddressParser
    {
    }
}
