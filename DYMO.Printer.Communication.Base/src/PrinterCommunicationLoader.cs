/*
 * Creates a plugin by reflection. It loads the named assembly, scans the types that load, and
 * instantiates the first concrete class or struct that can be assigned to T. If no type matches,
 * it returns default(T).
 */
namespace DYMO.Printer.Communication.Base
{
    using System;
    using System.Linq;
    using System.Reflection;

    public static class PrinterCommunicationLoader
    {
        public static T LoadLibrary<T>(string fullPath)
        {
            var result = default(T);

            // create the plugin...
            Type baseType = typeof(T);

            // load the assembly and get its types
            Assembly pluginAssembly = Assembly.Load(fullPath);
            Type[] assemblyTypes;

            try
            {
                assemblyTypes = pluginAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // If some types fail to load, the search still runs over the ones that did load;
                // the failed entries come back as null and are dropped here.
                assemblyTypes = e.Types.Where(t => t != null).ToArray();
            }

            // find the correct type (the one with the base type defined above ...)
            foreach (Type assemblyType in assemblyTypes)
            {
                if (baseType.IsAssignableFrom(assemblyType) && !assemblyType.IsAbstract && !assemblyType.IsInterface)
                {
                    // CreateInstance uses the full type name and the parameterless constructor.
                    result = (T)pluginAssembly.CreateInstance(assemblyType.ToString());
                    break;
                }
            }

            return result;
        }
    }
}
