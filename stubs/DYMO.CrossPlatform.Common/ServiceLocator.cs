// Stand-in for the maker's DYMO.CrossPlatform.Common service locator: it hands on to MEF
// (System.ComponentModel.Composition), one container over the assemblies added to it. It is also the
// IServiceLocator that Microsoft.Practices.ServiceLocation's provider can hand out.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DYMO.CrossPlatform.Common.ServiceLocator
{
    /// <summary>Exports a service under the contract of its interface.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DYMOServiceExportAttribute : ExportAttribute
    {
        public DYMOServiceExportAttribute(Type contractType) : base(contractType)
        {
        }
    }

    /// <summary>
    /// Exports a plug-in part under the contract of its interface; several parts may export the
    /// same contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DYMOExportAttribute : ExportAttribute
    {
        public DYMOExportAttribute(Type contractType, bool isMultiMEF = false, bool canBeReassigned = false) : base(contractType)
        {
            IsMultiMEF = isMultiMEF;
            CanBeReassigned = canBeReassigned;
        }

        public bool IsMultiMEF { get; }

        public bool CanBeReassigned { get; }
    }

    public class ServiceLocator : Microsoft.Practices.ServiceLocation.IServiceLocator
    {
        private readonly AggregateCatalog _catalog = new AggregateCatalog();
        private readonly HashSet<Assembly> _assemblies = new HashSet<Assembly>();

        public static ServiceLocator Instance { get; } = new ServiceLocator();

        public CompositionContainer Container { get; }

        private ServiceLocator()
        {
            Container = new CompositionContainer(_catalog, true);
        }

        public void AddAssemblyToLocator(Assembly assembly)
        {
            lock (_assemblies)
            {
                if (_assemblies.Add(assembly))
                    _catalog.Catalogs.Add(new TypeCatalog(GetTypes(assembly)));
            }
        }

        /// <summary>Loads the assembly by name; one that is not there is skipped.</summary>
        public void AddAssemblyToLocator(string assemblyName)
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is FileLoadException || ex is BadImageFormatException)
            {
                return;
            }
            AddAssemblyToLocator(assembly);
        }

        /// <summary>The types that load; those whose own references are missing are left out.</summary>
        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(type => type != null).ToArray();
            }
        }

        public Lazy<T> CreateServiceFromInterface<T>()
        {
            return Container.GetExport<T>();
        }

        public IEnumerable<Lazy<T>> CreateMany<T>()
        {
            return Container.GetExports<T>();
        }

        public T GetInstance<T>()
        {
            return Container.GetExportedValue<T>();
        }
    }
}
