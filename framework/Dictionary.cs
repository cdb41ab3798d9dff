/*
 * Looks up interface text by key in the first .resources stream of an assembly, for the culture
 * named by a language tag. When nothing is found, the key itself is returned.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SystemFramework.Dictionary
{
	/// <summary>
	/// 界面文字字典：按关键字从资源程序集中读取当前语言的文字。
	/// </summary>
	public class Dictionary
	{
		private ResourceManager rm;
		private CultureInfo culture = CultureInfo.InvariantCulture;

		public Dictionary(Assembly resourceAssembly, string languageTag)
		{
			foreach(string name in resourceAssembly.GetManifestResourceNames())
			{
				if(name.EndsWith(".resources"))
				{
					// Removes the 10-character ".resources" suffix to get the base name that
					// ResourceManager expects.
					rm = new ResourceManager(name.Substring(0, name.Length - 10), resourceAssembly);
					break;
				}
			}
			try
			{
				// An unknown tag keeps the invariant culture.
				culture = CultureInfo.GetCultureInfo(languageTag);
			}
			catch
			{
			}
		}

		public string this[string key]
		{
			get
			{
				string text = rm == null ? null : rm.GetString(key, culture);
				return text == null ? key : text;
			}
		}
	}
}
