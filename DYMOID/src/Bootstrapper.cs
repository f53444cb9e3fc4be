using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Reflection;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using Microsoft.Practices.Prism.Events;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMOID
{
    /// <summary>
    /// Composes the application: one MEF container over the services and every label plug-in, with
    /// the event aggregator in it and the Prism service locator answering from it.
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>
        /// The assemblies added to the container, as the converter (AlreRex) adds them.
        /// </summary>
        public static readonly string[] Assemblies =
        {
            "DYMO.CrossPlatform.Services", "DYMO.Rhino.Services", "DYMO.Rhino.Common", "DYMO.Prism.Common",
            "DYMO.Rhino.QuickLabel", "DYMO.Rhino.General", "DYMO.Rhino.ArcFlash", "DYMO.Rhino.AssetTracking",
            "DYMO.Rhino.MaterialsManagement", "DYMO.Rhino.RightToKnow", "DYMO.Rhino.PatchPanel", "DYMO.Rhino.CableWrap",
            "DYMO.Rhino.ContinuousSelfLam", "DYMO.Rhino.DistributionPanel", "DYMO.Rhino.Flag", "DYMO.Rhino.HeatShrink",
            "DYMO.Rhino.PipeMarking", "DYMO.Rhino.RhinoQuickLabel", "DYMO.Rhino.SelfLam", "DYMO.Rhino.VerticalBreaker"
        };

        private static readonly object _sync = new object();
        private static bool _composed;

        /// <summary>
        /// Composes over this assembly and the named ones (the program passes Assemblies). Only the
        /// first call composes; later calls return the same locator.
        /// </summary>
        public static Locator Compose(params string[] assemblies)
        {
            lock (_sync)
            {
                Locator locator = Locator.Instance;
                if (_composed)
                {
                    return locator;
                }
                locator.AddAssemblyToLocator(Assembly.GetExecutingAssembly());
                foreach (string assembly in assemblies)
                {
                    locator.AddAssemblyToLocator(assembly);
                }
                locator.Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => locator);

                // A changed setting is announced to the editors by its name.
                var aggregator = locator.GetInstance<IEventAggregator>();
                ((INotifyPropertyChanged)locator.GetInstance<IApplicationSettings>()).PropertyChanged +=
                    (sender, e) => aggregator.GetEvent<ApplicationSettingChangedEvent>().Publish(e.PropertyName);
                _composed = true;
                return locator;
            }
        }
    }
}
