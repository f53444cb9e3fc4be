// Stand-in for the maker's DYMO.CrossPlatform.Common service locator: it hands on to MEF
// (System.ComponentModel.Composition), one container over the assemblies added to it. A service that
// several added assemblies offer is taken from the one added first, so a program can put its own in
// front. It is also the IServiceLocator that Microsoft.Practices.ServiceLocation's provider can hand out.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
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
        private readonly List<Assembly> _assemblies = new List<Assembly>();

        public static ServiceLocator Instance { get; } = new ServiceLocator();

        public CompositionContainer Container { get; }

        private ServiceLocator()
        {
            var parts = new CatalogExportProvider(_catalog, true);
            Container = new CompositionContainer(CompositionOptions.IsThreadSafe, new FirstAddedExportProvider(parts, AddedOrder));
            parts.SourceProvider = Container;
        }

        public void AddAssemblyToLocator(Assembly assembly)
        {
            lock (_assemblies)
            {
                if (!_assemblies.Contains(assembly))
                {
                    _assemblies.Add(assembly);
                    _catalog.Catalogs.Add(new TypeCatalog(GetTypes(assembly)));
                }
            }
        }

        /// <summary>
        /// The place of the assembly of the exporting part in the order the assemblies were added.
        /// </summary>
        private int AddedOrder(Export export)
        {
            MemberInfo member = ReflectionModelServices.GetExportingMember(export.Definition).GetAccessors().FirstOrDefault();
            Assembly assembly = (member as Type ?? member?.DeclaringType)?.Assembly;
            lock (_assemblies)
            {
                int index = _assemblies.IndexOf(assembly);
                return index < 0 ? int.MaxValue : index;
            }
        }

        /// <summary>
        /// Answers an import of one export with the exports of the assembly added first among those
        /// that offer it; imports of many get them all.
        /// </summary>
        private sealed class FirstAddedExportProvider : ExportProvider
        {
            private readonly ExportProvider _parts;
            private readonly Func<Export, int> _order;

            public FirstAddedExportProvider(ExportProvider parts, Func<Export, int> order)
            {
                _parts = parts;
                _order = order;
                _parts.ExportsChanging += (sender, e) => OnExportsChanging(e);
                _parts.ExportsChanged += (sender, e) => OnExportsChanged(e);
            }

            protected override IEnumerable<Export> GetExportsCore(ImportDefinition definition, AtomicComposition atomicComposition)
            {
                if (definition.Cardinality == ImportCardinality.ZeroOrMore)
                {
                    return _parts.GetExports(definition, atomicComposition);
                }
                var all = _parts.GetExports(AnyNumberOf(definition), atomicComposition).ToList();
                if (all.Count <= 1)
                {
                    return all;
                }
                int first = all.Min(_order);
                return all.Where(export => _order(export) == first).ToList();
            }

            private static ImportDefinition AnyNumberOf(ImportDefinition definition)
            {
                return definition is ContractBasedImportDefinition contract
                    ? new ContractBasedImportDefinition(contract.ContractName, contract.RequiredTypeIdentity, contract.RequiredMetadata,
                        ImportCardinality.ZeroOrMore, contract.IsRecomposable, contract.IsPrerequisite, contract.RequiredCreationPolicy, contract.Metadata)
                    : new ImportDefinition(definition.Constraint, definition.ContractName, ImportCardinality.ZeroOrMore,
                        definition.IsRecomposable, definition.IsPrerequisite, definition.Metadata);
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
