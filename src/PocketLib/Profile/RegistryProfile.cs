using System;
using System.Reflection;
using Microsoft.Win32;

namespace PocketLib.Profile
{
	/// <summary>
	/// Keeps the public read/write properties of an options object as values in the registry,
	/// under the subkey SaveKeyName of Root.
	/// </summary>
	public class RegistryProfile<T>
	{
		public RegistryProfile(RegistryKey parent, string path, T options)
		{
			this.root = parent.CreateSubKey(path);
			this.options = options;
		}

		public T Options
		{
			get { return options; }
		}

		public RegistryKey Root
		{
			get { return root; }
		}

		public string SaveKeyName
		{
			get { return typeof(T).Name; }
		}

		/// <summary>
		/// Sets each property from its stored value; one with none stored is set to its current
		/// value, so the setter's own fallback applies.
		/// </summary>
		public void Load()
		{
			using(RegistryKey key = root.OpenSubKey(SaveKeyName))
			{
				foreach(PropertyInfo property in Properties)
				{
					object value = property.GetValue(options, null);
					if(key != null)
					{
						value = key.GetValue(property.Name, value);
					}
					if(value != null)
					{
						value = property.PropertyType.IsEnum
							? Enum.Parse(property.PropertyType, value.ToString())
							: Convert.ChangeType(value, property.PropertyType);
					}
					property.SetValue(options, value, null);
				}
			}
		}

		public void Save()
		{
			using(RegistryKey key = root.CreateSubKey(SaveKeyName))
			{
				foreach(PropertyInfo property in Properties)
				{
					object value = property.GetValue(options, null);
					if(value != null)
					{
						key.SetValue(property.Name, (value is Enum) ? value.ToString() : value);
					}
				}
			}
		}

		private PropertyInfo[] Properties
		{
			get
			{
				return Array.FindAll(typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public),
					delegate(PropertyInfo p) { return p.CanRead && p.CanWrite; });
			}
		}

		protected T options;
		private readonly RegistryKey root;
	}
}
