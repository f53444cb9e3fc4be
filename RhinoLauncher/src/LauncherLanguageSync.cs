using System;
using System.Threading;
using Microsoft.Win32;

namespace RhinoLauncher
{
	/// <summary>
	/// The user interface language that the launcher shares with the application: the language
	/// saved for the application (HKEY_CURRENT_USER\Software\DYMO\DYMO ID, "Language"), the language
	/// the installer ran in (HKEY_LOCAL_MACHINE\Software\DYMO\DYMO ID, "InstallerLanguage"), both as
	/// a Windows locale id, and the named event that is signalled when the saved language changes.
	/// </summary>
	public static class LauncherLanguageSync
	{
		public const string KeyPath = @"Software\DYMO\DYMO ID";
		public const string LanguageValue = "Language";
		public const string InstallerLanguageValue = "InstallerLanguage";
		public const string ChangedEventName = @"Local\DYMOIDLanguageChanged";

		/// <summary>
		/// The language saved for the application; false when none is saved or it can't be read.
		/// </summary>
		public static bool TryRead(out int lcid)
		{
			lcid = 0;
			return TryReadValue(Registry.CurrentUser, LanguageValue, ref lcid);
		}

		/// <summary>
		/// The installer's language; lcid is left as it is when none is found.
		/// </summary>
		public static bool TryReadInstallerLanguage(ref int lcid)
		{
			return TryReadValue(Registry.LocalMachine, InstallerLanguageValue, ref lcid);
		}

		/// <summary>
		/// The auto-reset event that the application signals after it saves a new language.
		/// </summary>
		public static EventWaitHandle OpenOrCreateChangedEvent()
		{
			return new EventWaitHandle(false, EventResetMode.AutoReset, ChangedEventName);
		}

		private static bool TryReadValue(RegistryKey root, string valueName, ref int lcid)
		{
			try
			{
				using (RegistryKey key = root?.OpenSubKey(KeyPath))
				{
					if (key?.GetValue(valueName) is int value && value > 0)
					{
						lcid = value;
						return true;
					}
				}
			}
			catch (Exception ex) when (ex is PlatformNotSupportedException || ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
			{
			}
			return false;
		}
	}
}
