// Stand-in for the maker's DYMO.Common library: namespaces the suite imports but takes no type from.
namespace DYMO.Common.Exceptions
{
    /// <summary>
    /// Keeps the namespace present for callers that import it; it holds nothing they use.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DYMO.Common.ObjectModel
{
    /// <summary>
    /// Keeps the namespace present for callers that import it; it holds nothing they use.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
