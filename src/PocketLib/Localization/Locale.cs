using System.Resources;

namespace PocketLib.Localization
{
	/// <summary>
	/// The strings of one language, looked up by key in its resource set.
	/// </summary>
	public class Locale
	{
		public Locale(string id, ResourceManager resourceManager)
		{
			this.resourceManager = resourceManager;
		}

		/// <summary>
		/// The string stored under the key, or null where the resource set has none.
		/// </summary>
		public string this[string key]
		{
			get { return resourceManager.GetString(key); }
		}

		private readonly ResourceManager resourceManager;
	}
}
