// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): namespaces the callers import but
// take no type from. Each holds one empty marker class so the callers' using lines resolve.
namespace DYMO.WPFCommon.Balloons
{
    internal static class BalloonsNamespace
    {
    }
}

namespace DYMO.WPFCommon.Helpers
{
    internal static class HelpersNamespace
    {
    }
}

namespace DYMO.WPFCommon.Utils
{
    internal static class UtilsNamespace
    {
    }
}

namespace DYMO.WPFCommon.Services
{
    internal static class ServicesNamespace
    {
    }
}
