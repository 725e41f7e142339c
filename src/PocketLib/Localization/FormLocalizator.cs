using System.Reflection;
using System.Windows.Forms;

namespace PocketLib.Localization
{
	public static class FormLocalizator
	{
		/// <summary>
		/// Gives each menu item held in a field of the form the string that the locale keeps
		/// under that field's name; an item whose name is no key keeps its text.
		/// </summary>
		public static void LocalizeForm(Form form, Locale locale)
		{
			foreach(FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				MenuItem item = field.GetValue(form) as MenuItem;
				string text = (item != null) ? locale[field.Name] : null;
				if(text != null)
				{
					item.Text = text;
				}
			}
		}
	}
}
