using System.Linq;
using System.Windows;
using DYMO.Rhino.Common.Interfaces.Services;

namespace DYMOID
{
    /// <summary>
    /// The label designer: composes the services and the label plug-ins, chooses a printer and
    /// shows the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var locator = Bootstrapper.Compose(Bootstrapper.Assemblies);

            // A connected printer is preferred; otherwise the first one listed.
            var printerService = locator.GetInstance<IPrinterService>();
            printerService.CurrentPrinter = printerService.Printers.FirstOrDefault(p => p.IsConnected)
                ?? printerService.Printers.FirstOrDefault();

            MainWindow = new MainWindow(locator);
            MainWindow.Show();
        }
    }
}
