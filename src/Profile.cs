/*
 * Stores Options under a current-user registry key through RegistryProfile, and turns the saved
 * language id into a Locale through LocaleFactory.
 */
using Microsoft.Win32;
using PocketLib.Profile;
using PocketLib.Localization;
using PocketRackO.Locales;
using PocketRackO.Engine;

namespace PocketRackO
{
	public class Profile : RegistryProfile<Options>
	{
		public Profile()
			: base(Registry.CurrentUser, @"Software\ZenbeRo\PocketRackO", new Options())
		{
		}

		public Locale Locale
		{
			get { return LocaleFactory.Get(options.Language); }
		}
	}
}
