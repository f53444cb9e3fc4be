using System;
using System.ComponentModel.Composition;
using System.Security.Principal;
using System.Windows;
using DYMO.Prism.Common.Interfaces;
using DYMO.Prism.Common.Services;
using Microsoft.Practices.Prism.Events;
using TelnoTia.Resources;


namespace TelnoTia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The printer simulator behind the XTL library reads its events and settings from the
            // service locator, so it is set before any printer's logs are gathered.
            var locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator.Instance;
            locator.Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            locator.Container.ComposeExportedValue<IApplicationSettings>(new ApplicationSettings());
            Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => locator);

            // The shutdown is only requested here, after the message is dismissed, so startup
            // finishes before the application closes.
            if (!IsUserAdministrator())
            {
                MessageBox.Show(TelnoTia.Resources.Resources.Admin);
                // Close the application
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Any failure while reading the current Windows identity counts as not administrator, so
        /// this check never throws.
        /// </summary>
        public bool IsUserAdministrator()
        {
            //bool value to hold our return value
            bool isAdmin;
            try
            {
                //get the currently logged in user
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                isAdmin = false;
            }
            catch (Exception)
            {
                isAdmin = false;
            }
            return isAdmin;
        }
    }
}
