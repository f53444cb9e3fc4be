#region Includes
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

/// <summary>
/// Static class the represents a helper to load a <see cref="IRhinoCommunication"/>
/// implementation from a given assembly (.dll) file.
/// </summary>
public static class PrinterCommunicationLoader
{
    #region Methods

    /// <summary>
    /// Loads an object of type T from the given assembly name.
    /// </summary>
    [RequiresUnreferencedCode("Dynamically load assembly and type")]
    public static T LoadLibrary<T>(string assemblyName)
    {
        // Only the first concrete type assignable to T is created, in the order GetTypes returns
        // them; if none matches, the result is default(T). Each candidate needs a public
        // parameterless constructor, or Activator throws.
        return GetTypes(Assembly.LoadFrom(GetAssemblyPath(assemblyName)))
            .Where(type => typeof(T).IsAssignableFrom(type))
            .Where(type => type is { IsAbstract: false, IsInterface: false })
            .Select(type => (T)Activator.CreateInstance(type))
            .FirstOrDefault();
    }

    /// <summary>
    /// Helper method to centralize appending .dll or empty string from the assembly file name
    /// </summary>
    private static string GetAssemblyPath(string assemblyName)
    {
        // Rejects empty names, names with path or invalid characters, and names made only of dots,
        // so the file is always looked up directly under the application folder.
        if (string.IsNullOrWhiteSpace(assemblyName) ||
            assemblyName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ||
            assemblyName.Trim('.').Length == 0)
        {
            throw new ArgumentException($"'{assemblyName}' is not a plain assembly name.", nameof(assemblyName));
        }

        // The extension test ignores case, so "Driver.DLL" is kept as given rather than becoming
        // "Driver.DLL.dll".
        var fileName = assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)
            ? assemblyName
            : $"{assemblyName}.dll";

        return Path.Combine(AppContext.BaseDirectory, fileName);
    }

    /// <summary>
    /// Helper method to centralize type loading for all assemblies
    /// </summary>
    [RequiresUnreferencedCode("Calls System.Reflection.Assembly.GetTypes()")]
    private static Type[] GetTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            // When some types fail to load, the array holds nulls in their slots; OfType drops
            // them so the loadable types can still be searched.
            return ex.Types.OfType<Type>().ToArray();
        }
    }

    #endregion
}
