/*
 * Builds a Locale for a language id: exact "ru" or "en" gets its own resources, and any other id,
 * null included, gets "eo".
 */
using System;
using PocketLib.Localization;

namespace PocketRackO {
	public class LocaleFactory {
		public static Locale Get(string id) {
			if("ru".Equals(id)) {
				return new Locale(id, Locales.ru.ResourceManager);
			} else if("en".Equals(id)) {
				return new Locale(id, Locales.EnglishStrings.ResourceManager);
			}
			//eo default
			return new Locale("eo", Locales.EsperantoStrings.ResourceManager);
		}
	}
}
