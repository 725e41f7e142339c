using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PocketRackO.Engine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PocketRackO.Tests
{
	/// <summary>
	/// Drives the main window as a user would: menu clicks, taps on the table, and the options
	/// and saved game that it keeps in the registry.
	/// </summary>
	internal static class FormDriver
	{
		public const string ProfilePath = @"Software\ZenbeRo\PocketRackO";

		public static void ClearRegistry()
		{
			Registry.CurrentUser.DeleteSubKeyTree(ProfilePath, false);
		}

		public static RegistryKey OptionsKey()
		{
			return Registry.CurrentUser.CreateSubKey(ProfilePath + @"\Options");
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		public static MenuItem Item(RackOMainForm form, string name)
		{
			return Field<MenuItem>(form, name);
		}

		public static void Click(RackOMainForm form, string name)
		{
			Item(form, name).PerformClick();
		}

		public static Game Game(RackOMainForm form)
		{
			return Field<Game>(form, "game");
		}

		public static void Tap(RackOMainForm form, int x, int y)
		{
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>
		/// Disposes a form that the test is done with, so that its finalizer does not save its game
		/// into a later test's registry.
		/// </summary>
		public static void Done(RackOMainForm form)
		{
			form.Dispose();
			System.GC.SuppressFinalize(form);
		}
	}
}
