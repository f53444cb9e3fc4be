#if NETFRAMEWORK
namespace System.Diagnostics.CodeAnalysis;

/// <summary>
/// .NET Framework 4.8, which the launcher's build for Mono targets, has no such attribute; this
/// internal copy lets the loader keep its note.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Class, Inherited = false)]
internal sealed class RequiresUnreferencedCodeAttribute : Attribute
{
    public RequiresUnreferencedCodeAttribute(string message) => Message = message;

    public string Message { get; }
}
#endif
