using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DYMO.Common;
using DYMO.Common.PrinterSupport;
using DYMO.Common.PrinterSupport.Interfaces;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Prism.Common.Services;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.Prism.Events;
using LauncherLoc = RhinoLauncher.Resources.LauncherLoc;

namespace RhinoLauncher {
	public class TrayApp : Form {
		private readonly NotifyIcon _trayIcon;
		private readonly ContextMenuStrip _trayMenu;
		private ISpoolerMonitorGateway _spoolerMonitor;
		private SyncWithPrinter _syncWithPrinter;
		private EventWaitHandle _languageChangedEvent;
		private RegisteredWaitHandle _languageChangeWait;

		// Entry point
		[STAThread]
		public static void Main() {
			ComposeServices();
			Application.Run(new TrayApp());
		}

		/// <summary>
		/// The printer sync takes its logger, settings and events from the service locator: the MEF
		/// container holds just these three, as the rest of their assembly needs WPF, which Mono lacks.
		/// </summary>
		private static void ComposeServices() {
			var locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator.Instance;
			locator.Container.ComposeExportedValue<IDYMOLogging>(new LoggingService());
			locator.Container.ComposeExportedValue<IApplicationSettings>(new ApplicationSettings());
			locator.Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
			Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => locator);
		}

		private SyncWithPrinter SyncPrinter => _syncWithPrinter ?? (_syncWithPrinter = new SyncWithPrinter());

		private TrayApp() {
			// The culture must be set before the menu and icon text are read from resources, or
			// they keep the default language.
			ApplySavedCulture();
			// Create context menu
			_trayMenu = new ContextMenuStrip();
			_trayMenu.Items.Add(LauncherLoc.Launch, null, OnLaunch);
			_trayMenu.Items.Add(LauncherLoc.Exit, null, OnExit);

			// Create tray icon
			_trayIcon = new NotifyIcon {
				Text = LauncherLoc.Name,
				ContextMenuStrip = _trayMenu,
				Visible = true,
			};

			// Load icon from embedded resources
			using var stream = Assembly.GetExecutingAssembly()
				.GetManifestResourceStream("RhinoLauncher.Resources.RobotoIcon.ico");
			if (stream != null) {
				_trayIcon.Icon = new Icon(stream);
			}
		}

		protected override void OnLoad(EventArgs e) {
			Visible = false;
			ShowInTaskbar = false;

			var printers = new DZPrinters();
			_spoolerMonitor = printers.CreateSpoolerMonitor();
			_spoolerMonitor.OnSpoolerStatusChanged += HandleSpoolerStatusChanged;
			_spoolerMonitor.Start();
			_languageChangedEvent = LauncherLanguageSync.OpenOrCreateChangedEvent();
			// Not execute-once, so every signal of the event triggers a refresh.
			_languageChangeWait = ThreadPool.RegisterWaitForSingleObject(
				_languageChangedEvent,
				(_, _) => OnLanguageChanged(),
				null,
				Timeout.Infinite,
				false);

			base.OnLoad(e);
		}

		private bool ValidatePrinter(InstalledPrinter printer) {
			DZPrinters printers = new DZPrinters();
			return printers.DoesPrinterMatchCategories(printer);
		}

		private void HandleSpoolerStatusChanged(object sender, SpoolerStatusEventArgs args) {
			if (args.Status == EPrinterStatusChanged.printerRemoved ||
			    args.Status == EPrinterStatusChanged.printerAvailable) {
				// Filter out printers
				if (ValidatePrinter(args.Printer)) {
					switch (args.Status) {
						case EPrinterStatusChanged.printerAvailable:
							_spoolerMonitor_PrinterHandler(args.Printer.Name);
							// Only added printers get a per-printer monitor.
							_spoolerMonitor.AddPrinterMonitor(args.Printer);
							break;

						case EPrinterStatusChanged.printerRemoved:
							_spoolerMonitor_PrinterHandler(args.Printer.Name);
							break;
					}
				}
			}
		}


		private void _spoolerMonitor_PrinterHandler(string printerName) {
			// Sync failures are ignored so the application still launches.
			try {
				SyncPrinter.SycToPrinter(printerName, false);
			}
			catch { }

			LaunchDymoId();
		}

		protected override void Dispose(bool isDisposing) {
			if (isDisposing) {
				_trayIcon.Dispose();
				// Unregistered before the event it waits on is disposed.
				_languageChangeWait?.Unregister(null);
				_languageChangedEvent?.Dispose();
				(_spoolerMonitor as IDisposable)?.Dispose();
			}

			base.Dispose(isDisposing);
		}

		private static void OnExit(object sender, EventArgs e) => Application.Exit();

		private static void OnLaunch(object sender, EventArgs e) {
			LaunchDymoId();
		}

		private static string GetInstallDirectory() {
#if NETFRAMEWORK
			// Under Mono the process is mono itself, so the launcher's own file gives the folder.
			var processPath = Assembly.GetEntryAssembly()?.Location;
#else
			var processPath = Environment.ProcessPath;
#endif
			return !string.IsNullOrEmpty(processPath)
				? Path.GetDirectoryName(processPath)
				: null;
		}

		private static void LaunchDymoId() {
			var installDir = GetInstallDirectory();
			// Without a known install directory or executable, nothing is launched.
			if (string.IsNullOrEmpty(installDir))
				return;

			var appExe = Path.Combine(installDir, "DYMOID.exe");
			if (!File.Exists(appExe))
				return;

			using var process = new Process();
			process.StartInfo.FileName = appExe;
			process.StartInfo.WorkingDirectory = installDir;
			process.StartInfo.UseShellExecute = false;
			process.Start();
		}

		private void ApplySavedCulture()
		{
			try
			{
				// A saved language takes precedence; the installer language is only the fallback.
				// If neither is found, the current culture stays.
				if (LauncherLanguageSync.TryRead(out var lcid) ||
				    LauncherLanguageSync.TryReadInstallerLanguage(ref lcid))
				{
					Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(lcid);
				}
			}
			catch
			{
			}
		}

		private void OnLanguageChanged()
		{
			if (InvokeRequired)
			{
				// The wait callback runs on a thread-pool thread, so the refresh is marshalled to
				// the UI thread, which owns the tray controls and whose UI culture the resources
				// read.
				BeginInvoke(new Action(RefreshLocalizedText));
				return;
			}

			RefreshLocalizedText();
		}

		private void RefreshLocalizedText()
		{
			ApplySavedCulture();
			_trayIcon.Text = LauncherLoc.Name;
			// Indexes 0 and 1 rely on Launch and Exit being added in that order in the
			// constructor.
			_trayMenu.Items[0].Text = LauncherLoc.Launch;
			_trayMenu.Items[1].Text = LauncherLoc.Exit;
		}

	}
}
