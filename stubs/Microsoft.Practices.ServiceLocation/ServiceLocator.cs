// Stand-in for the Common Service Locator 1.x (Microsoft.Practices.ServiceLocation); the registry serves
// only 2.0.5, in another namespace. ServiceLocator.Current answers from the provider that the start sets.
using System;

namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator
    {
        TService GetInstance<TService>();
    }

    public delegate IServiceLocator ServiceLocatorProvider();

    public static class ServiceLocator
    {
        private static ServiceLocatorProvider _currentProvider;

        public static IServiceLocator Current
        {
            get
            {
                if (_currentProvider == null)
                    throw new InvalidOperationException("ServiceLocationProvider must be set.");
                return _currentProvider();
            }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            _currentProvider = newProvider;
        }
    }
}
